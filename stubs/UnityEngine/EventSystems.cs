// Stand-in for UnityEngine.EventSystems (plain; renders nothing): UIBehaviour, EventSystem (RaycastAll from the
// objects' rects: UI graphics by their RectTransform, topmost first, then 3D colliders, nearest first), the
// pointer event data, the handler interfaces and EventTrigger. The host's pointer input is in HostPointer.cs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public partial class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current { get { return s_Current ? s_Current : null; } set { s_Current = value; } }

        protected override void OnEnable() { if (current == null) current = this; }
        protected override void OnDisable() { if (s_Current == this) s_Current = null; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { Raycast(eventData.position, raycastResults); }

        internal static void Raycast(Vector2 p, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var all = new List<GameObject>();
            foreach (var g in Host.AllObjects.Where(g => g.transform.parent == null).ToList()) Walk(g.transform, all);
            // UI drawn later lies on top
            for (int i = all.Count - 1; i >= 0; i--)
            {
                var g = all[i];
                if (!(g.transform is RectTransform rt) || !g.GetComponents<Graphic>().Any(x => x.enabled) || !Host.Reachable(g)) continue;
                Host.ScreenRect(rt, out var min, out var size);
                if (p.x >= min.x && p.x <= min.x + size.x && p.y >= min.y && p.y <= min.y + size.y)
                    raycastResults.Add(new RaycastResult { gameObject = g, screenPosition = p });
            }
            var point = new Vector3(p.x, p.y, 0);
            foreach (var c in all.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && c.Under(point)).OrderBy(c => c.transform.position.z))
                raycastResults.Add(new RaycastResult { gameObject = c.gameObject, screenPosition = p });
        }

        static void Walk(Transform t, List<GameObject> all)
        {
            if (!t.gameObject.activeInHierarchy) return;
            all.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), all);
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector2 screenPosition;
    }

    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position, pressPosition, delta;
        public GameObject pointerEnter, pointerPress, rawPointerPress, pointerDrag;
        public RaycastResult pointerCurrentRaycast, pointerPressRaycast;
        public InputButton button;
        public int clickCount;
        public float clickTime;
        public bool eligibleForClick, dragging;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public partial class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
        IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
