// Stand-in for Unity's UnityEngine.UI (uGUI): graphics, selectables and layout components that keep their state; nothing is drawn or laid out.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();
    }

    public abstract class MaskableGraphic : Graphic
    {
        /// <summary>
        /// This stub returns the material unchanged. Unity's MaskableGraphic swaps in a stencil
        /// material when the graphic sits under a mask.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [NonSerialized] private Sprite m_OverrideSprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Clamp(value, 0f, 1f); }
        /// <summary>
        /// This stub's body is empty. Unity resizes the RectTransform to the sprite's native pixel
        /// size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
    }

    [Serializable]
    public struct SpriteState
    {
        [SerializeField] private Sprite m_HighlightedSprite;
        [SerializeField] private Sprite m_PressedSprite;
        [SerializeField] private Sprite m_SelectedSprite;
        [SerializeField] private Sprite m_DisabledSprite;
        public Sprite highlightedSprite { get => m_HighlightedSprite; set => m_HighlightedSprite = value; }
        public Sprite pressedSprite { get => m_PressedSprite; set => m_PressedSprite = value; }
        public Sprite selectedSprite { get => m_SelectedSprite; set => m_SelectedSprite = value; }
        public Sprite disabledSprite { get => m_DisabledSprite; set => m_DisabledSprite = value; }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private SpriteState m_SpriteState;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public Transition transition { get => m_Transition; set => m_Transition = value; }
        public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }
        // The editor points the target at the object's own graphic when the component is added; done here on first use.
        public Graphic targetGraphic
        {
            get { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
            set => m_TargetGraphic = value;
        }
        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }
        public bool interactable
        {
            get => m_Interactable;
            set { if (m_Interactable == value) return; m_Interactable = value; DoStateTransition(currentSelectionState, false); }
        }
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
        /// <summary>
        /// This stub only ever gives Normal or Disabled. Unity also reports Highlighted, Pressed
        /// and Selected from pointer and selection events, so here the highlighted, pressed and
        /// selected sprites are never reached through this property.
        /// </summary>
        protected SelectionState currentSelectionState => IsInteractable() ? SelectionState.Normal : SelectionState.Disabled;

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            // Only SpriteSwap has an effect in this stub. Unity also tints the target graphic for
            // ColorTint and sets animator triggers for Animation.
            if (m_Transition != Transition.SpriteSwap || image == null) return;
            switch (state)
            {
                case SelectionState.Highlighted: image.overrideSprite = m_SpriteState.highlightedSprite; break;
                case SelectionState.Pressed: image.overrideSprite = m_SpriteState.pressedSprite; break;
                case SelectionState.Selected: image.overrideSprite = m_SpriteState.selectedSprite; break;
                case SelectionState.Disabled: image.overrideSprite = m_SpriteState.disabledSprite; break;
                default: image.overrideSprite = null; break;
            }
        }
    }

    // Unity's Button presses on pointer click; here the player invokes onClick directly.
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, false); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, false); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, false); } }
        public virtual float value { get => m_Value; set => Set(value, true); }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Math.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = MathF.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public string text
        {
            get => m_Text;
            set { value ??= string.Empty; if (m_Text == value) return; m_Text = value; m_OnValueChanged.Invoke(value); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        public RectTransform content { get => m_Content; set => m_Content = value; }
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField] protected float m_MatchWidthOrHeight;
        public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
        public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] private float m_PreferredWidth = -1;
        [SerializeField] private float m_PreferredHeight = -1;
        public virtual float preferredWidth { get => m_PreferredWidth; set => m_PreferredWidth = value; }
        public virtual float preferredHeight { get => m_PreferredHeight; set => m_PreferredHeight = value; }
    }

    public class LayoutRebuilder
    {
        // Nothing is laid out.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
