// Stand-in for the player's pointer input through the UI event system (plain): the host presses, releases, clicks
// and drags on a named object; the events go to the handlers on it or its nearest ancestor, in the order and with
// the PointerEventData that Unity's input module gives; Input's mouse follows (Host.SetMouse). Host.Type types
// into an InputField.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        const int DragSteps = 5;
        const float DragThreshold = 10f;   // EventSystem.pixelDragThreshold
        static PointerEventData s_Pointer;   // the press in progress
        static GameObject s_LastPress;
        static float s_ClickTime;
        static int s_ClickCount;

        // press and, a frame later, release on go
        public static void Click(GameObject go)
        {
            PointerDown(go);
            Frame();
            PointerUp(go);
        }

        public static void PointerDown(GameObject go)
        {
            if (!Reachable(go)) { Report("pointer: " + (go == null ? "null" : go.name) + " is not reachable"); return; }
            var p = ScreenPoint(go);
            SetMouse(new Vector3(p.x, p.y, 0), true);
            var hit = new RaycastResult { gameObject = go, screenPosition = p };
            var e = s_Pointer = new PointerEventData(EventSystem.current)
            {
                position = p, pressPosition = p, pointerEnter = go, pointerCurrentRaycast = hit, pointerPressRaycast = hit,
                button = PointerEventData.InputButton.Left, eligibleForClick = true
            };
            var pressed = Send<IPointerDownHandler>(Handler<IPointerDownHandler>(go), h => h.OnPointerDown(e))
                ?? Handler<IPointerClickHandler>(go);
            float now = Time.realtimeSinceStartup;
            s_ClickCount = pressed != null && pressed == s_LastPress && now - s_ClickTime < 0.3f ? s_ClickCount + 1 : 1;
            s_ClickTime = now;
            s_LastPress = pressed;
            e.clickCount = s_ClickCount;
            e.clickTime = now;
            e.pointerPress = pressed;
            e.rawPointerPress = go;
            e.pointerDrag = Handler<IDragHandler>(go);
        }

        // release over go: pointer up to the pressed object, a click if go leads to the same click handler
        public static void PointerUp(GameObject go)
        {
            var e = s_Pointer;
            if (e == null) return;
            var p = ScreenPoint(go);
            e.delta = p - e.position;
            e.position = p;
            e.pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = p };
            Release(Reachable(go) ? go : null);
        }

        // press on go, move by delta in a few frames (begin drag past the threshold, drag), release where it ends
        public static void Drag(GameObject go, Vector2 delta)
        {
            PointerDown(go);
            var e = s_Pointer;
            if (e == null) return;
            Frame();
            var results = new List<RaycastResult>();
            for (int i = 0; i < DragSteps; i++)
            {
                e.delta = delta / DragSteps;
                e.position += e.delta;
                SetMouse(new Vector3(e.position.x, e.position.y, 0), true);
                EventSystem.Raycast(e.position, results);
                e.pointerCurrentRaycast = results.FirstOrDefault();
                e.pointerEnter = e.pointerCurrentRaycast.gameObject;
                if (e.pointerDrag != null)
                {
                    var moved = e.position - e.pressPosition;
                    if (!e.dragging && moved.x * moved.x + moved.y * moved.y >= DragThreshold * DragThreshold)
                    {
                        Send<IBeginDragHandler>(e.pointerDrag, h => h.OnBeginDrag(e));
                        e.dragging = true;
                    }
                    if (e.dragging)
                    {
                        if (e.pointerPress != e.pointerDrag)
                        {
                            Send<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                            e.eligibleForClick = false;
                            e.pointerPress = null;
                            e.rawPointerPress = null;
                        }
                        Send<IDragHandler>(e.pointerDrag, h => h.OnDrag(e));
                    }
                }
                Frame();
            }
            e.delta = Vector2.zero;
            Release(e.pointerCurrentRaycast.gameObject);
        }

        // the host types text into go's InputField and ends the edit
        public static void Type(GameObject go, string text)
        {
            var field = go.GetComponent<InputField>();
            field.text = text;
            field.onEndEdit.Invoke(field.text);
        }

        static void Release(GameObject over)
        {
            var e = s_Pointer;
            s_Pointer = null;
            SetMouse(new Vector3(e.position.x, e.position.y, 0), false);
            Send<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
            if (e.pointerPress == Handler<IPointerClickHandler>(over) && e.eligibleForClick)
                Send<IPointerClickHandler>(e.pointerPress, h => h.OnPointerClick(e));
            if (e.pointerDrag != null && e.dragging)
                Send<IEndDragHandler>(e.pointerDrag, h => h.OnEndDrag(e));
            e.eligibleForClick = false;
            e.pointerPress = null;
            e.rawPointerPress = null;
            e.pointerDrag = null;
            e.dragging = false;
        }

        // active, and no CanvasGroup above it blocks raycasts
        internal static bool Reachable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) return false;
            return true;
        }

        // a RectTransform's rect on the screen: sizeDelta scaled, placed by its pivot (rotation ignored)
        internal static void ScreenRect(RectTransform rt, out Vector2 min, out Vector2 size)
        {
            var s = rt.lossyScale;
            size = new Vector2(rt.sizeDelta.x * s.x, rt.sizeDelta.y * s.y);
            min = new Vector2(rt.position.x - size.x * rt.pivot.x, rt.position.y - size.y * rt.pivot.y);
        }

        // where the pointer touches go: its rect's centre, else its position (the camera maps x,y straight)
        static Vector2 ScreenPoint(GameObject go)
        {
            if (go.transform is RectTransform rt)
            {
                ScreenRect(rt, out var min, out var size);
                return new Vector2(min.x + size.x / 2, min.y + size.y / 2);
            }
            return new Vector2(go.transform.position.x, go.transform.position.y);
        }

        // the object itself or its nearest ancestor with an enabled T handler (ExecuteEvents.GetEventHandler)
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go == null ? null : go.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Any()) return t.gameObject;
            return null;
        }

        static IEnumerable<T> Handlers<T>(GameObject go)
        {
            return go.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>();
        }

        // runs f on go's T handlers (ExecuteEvents.Execute); an exception is logged as Unity does
        static GameObject Send<T>(GameObject go, Action<T> f)
        {
            if (go == null) return null;
            foreach (var h in Handlers<T>(go).ToList())
            {
                try { f(h); } catch (Exception x) { Fail(x); }
            }
            return go;
        }
    }
}
