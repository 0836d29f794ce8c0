// Stand-in for Unity's Camera and 3D physics (plain; renders nothing, simulates no forces): the camera maps
// screen (x,y) straight onto world (x,y); Physics.Raycast hits the nearest collider box under the ray's x,y;
// a Rigidbody moves by its velocity each Host.Tick, and when its collider comes to overlap another (boxes in x,y;
// no triggers) both get OnCollisionEnter once per contact, with a report line; no other physics.
using System;
using System.Collections.Generic;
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
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Vector3 Size => Vector3.one;   // unscaled box (x,y used)
        public Vector3 center;
        public bool isTrigger;

        internal bool Under(Vector3 p)
        {
            var c = transform.position + center;
            return Math.Abs(p.x - c.x) <= Half.x && Math.Abs(p.y - c.y) <= Half.y;
        }

        internal Vector3 Half { get { var s = Size; var l = transform.lossyScale; return new Vector3(Math.Abs(s.x * l.x) / 2, Math.Abs(s.y * l.y) / 2, 0); } }

        internal bool Overlaps(Collider o)
        {
            var d = transform.position + center - o.transform.position - o.center;
            return Math.Abs(d.x) <= Half.x + o.Half.x && Math.Abs(d.y) <= Half.y + o.Half.y;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float d = transform.position.z - ray.origin.z;
            if (!enabled || !gameObject.activeInHierarchy || !Under(ray.origin) || d < 0 || d > maxDistance) return false;
            hitInfo = new RaycastHit { collider = this, distance = d, point = ray.origin + Vector3.forward * d };
            return true;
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

        readonly HashSet<Collider> contacts = new HashSet<Collider>();

        public Rigidbody() { Host.Tick += Step; }

        void Step(float dt)
        {
            if (this == null) { Host.Tick -= Step; return; }
            if (isKinematic || !gameObject.activeInHierarchy || velocity == Vector3.zero) return;
            transform.position += velocity * dt;
            var own = GetComponent<Collider>();
            if (own == null || !own.enabled || own.isTrigger) return;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c == own || !c.enabled || c.isTrigger || !c.gameObject.activeInHierarchy || !own.Overlaps(c)) contacts.Remove(c);
                else if (contacts.Add(c))
                {
                    Host.Report("collision: " + name + " at " + transform.position + " with " + c.name);
                    Physics.Collide(gameObject, c.gameObject);
                }
            }
        }
    }

    public partial class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, ~0);

        // the nearest collider on a layer of the mask
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if ((1 << c.gameObject.layer & layerMask) != 0 && c.Raycast(ray, out var h, maxDistance) && (!found || h.distance < hitInfo.distance))
                { hitInfo = h; found = true; }
            return found;
        }

        // a and b collide; the scripts of each get OnCollisionEnter(Collision) naming the other
        public static void Collide(GameObject a, GameObject b)
        {
            Host.SendMessage(a, "OnCollisionEnter", new Collision(b));
            Host.SendMessage(b, "OnCollisionEnter", new Collision(a));
        }
    }
}
