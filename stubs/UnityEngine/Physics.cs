// Stand-in for Unity's Camera and 3D physics (plain; renders nothing, simulates no forces): the camera maps
// screen (x,y) straight onto world (x,y); Physics.Raycast hits the nearest collider box under the ray's x,y;
// a Rigidbody moves by its velocity each Host.Tick; the host raises a collision with Physics.Collide(a, b).
using System;
using System.Linq;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        // the first enabled camera
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward);
        public Vector3 WorldToScreenPoint(Vector3 pos) => new Vector3(pos.x, pos.y, pos.z - transform.position.z);
        public Vector3 ScreenToViewportPoint(Vector3 pos) => new Vector3(pos.x / Screen.width, pos.y / Screen.height, pos.z);
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public struct LayerMask
    {
        public int value { get; set; }
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Vector3 Size => Vector3.one;   // unscaled box (x,y used)
        public Vector3 center;

        internal bool Under(Vector3 p)
        {
            var s = Size; var l = transform.lossyScale; var c = transform.position + center;
            return Math.Abs(p.x - c.x) <= Math.Abs(s.x * l.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y * l.y) / 2;
        }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Vector3 Size => size;
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic;

        public Rigidbody() { Host.Tick += Step; }

        void Step(float dt)
        {
            if (this == null) { Host.Tick -= Step; return; }
            if (!isKinematic && gameObject.activeInHierarchy) transform.position += velocity * dt;
        }
    }

    public partial class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var hit = Object.FindObjectsOfType<Collider>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && c.Under(ray.origin))
                .Select(c => (c, d: c.transform.position.z - ray.origin.z)).Where(h => h.d >= 0)
                .OrderBy(h => h.d).FirstOrDefault();
            if (hit.c == null) return false;
            hitInfo = new RaycastHit { collider = hit.c, distance = hit.d, point = ray.origin + Vector3.forward * hit.d };
            return true;
        }

        // for the host: a and b collide; the scripts of each get OnCollisionEnter(Collision) naming the other
        public static void Collide(GameObject a, GameObject b)
        {
            Host.SendMessage(a, "OnCollisionEnter", new Collision(b));
            Host.SendMessage(b, "OnCollisionEnter", new Collision(a));
        }
    }
}
