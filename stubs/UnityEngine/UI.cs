// Stand-in for UnityEngine.UI and UnityEngine.CanvasGroup (plain; renders nothing): graphics keep their values;
// a Button invokes onClick when clicked while interactable; an InputField keeps its text (the host types with
// Host.Type); a ScrollRect moves its content when dragged, clamped to its own rect, and gives normalized positions.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public partial class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        Material m_Material;
        public Color color = Color.white;
        public virtual Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }

    public partial class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        float m_FillAmount = 1f;
        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = value < 0 ? 0 : value > 1 ? 1 : value; } }
    }

    public partial class Text : Graphic
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public float fadeDuration;
    }

    public partial class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { fadeDuration = 0.1f };
        public Graphic targetGraphic;
        // the scene sets targetGraphic; as Unity's editor does, it defaults to the object's own graphic
        public Image image { get { return (targetGraphic ?? GetComponent<Graphic>()) as Image; } set { targetGraphic = value; } }
        public virtual bool IsInteractable() { return interactable; }
    }

    public partial class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public partial class Slider : Selectable
    {
        public float minValue = 0f, maxValue = 1f;
        float m_Value;
        public float value { get { return m_Value; } set { m_Value = value < minValue ? minValue : value > maxValue ? maxValue : value; } }
    }

    public partial class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        string m_Text = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set { var v = value ?? ""; if (v == m_Text) return; m_Text = v; onValueChanged.Invoke(v); }
        }

        // the keyboard comes up: the host types with Host.Type
        public void ActivateInputField() { Host.Report("input field active: " + name); }
    }

    [RequireComponent(typeof(RectTransform))]
    public partial class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        Vector2 m_PointerStart;
        Vector3 m_ContentStart;

        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(0, value); } }
        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(1, value); } }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            m_PointerStart = eventData.position;
            m_ContentStart = content.position;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            var d = eventData.position - m_PointerStart;
            bool h = horizontal && Hidden(0) > 0, v = vertical && Hidden(1) > 0;
            content.position = m_ContentStart + new Vector3(h ? d.x : 0, v ? d.y : 0, 0);
            for (int a = 0; a < 2; a++)   // the content stays over the view
            {
                float n = GetNormalized(a);
                if (Hidden(a) > 0 && (n < 0 || n > 1)) SetNormalized(a, n < 0 ? 0 : 1);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData) { }

        // along axis a (0 x, 1 y): the view's and the content's lowest screen point, and how much content is hidden
        void Bounds(int a, out float viewMin, out float contentMin, out float hidden)
        {
            Host.ScreenRect((RectTransform)transform, out var vm, out var vs);
            Host.ScreenRect(content, out var cm, out var cs);
            viewMin = a == 0 ? vm.x : vm.y;
            contentMin = a == 0 ? cm.x : cm.y;
            hidden = a == 0 ? cs.x - vs.x : cs.y - vs.y;
        }

        float Hidden(int a) { Bounds(a, out _, out _, out var hidden); return hidden; }

        float GetNormalized(int a)
        {
            Bounds(a, out var viewMin, out var contentMin, out var hidden);
            if (System.Math.Abs(hidden) < 1e-5f) return viewMin > contentMin ? 1 : 0;
            return (viewMin - contentMin) / hidden;
        }

        void SetNormalized(int a, float value)
        {
            Bounds(a, out var viewMin, out var contentMin, out var hidden);
            float shift = viewMin - value * hidden - contentMin;
            content.position += a == 0 ? new Vector3(shift, 0, 0) : new Vector3(0, shift, 0);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract partial class LayoutGroup : UIBehaviour
    {
        public RectOffset padding;
        public TextAnchor childAlignment;
    }

    public partial class GridLayoutGroup : LayoutGroup
    {
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount }

        public Axis startAxis;
        public Constraint constraint;
        public int constraintCount = 2;
        public Vector2 spacing;
    }
}
