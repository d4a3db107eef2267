// Stand-in for Unity's UnityEngine.EventSystems (uGUI): UIBehaviour, EventSystem, pointer event data and the handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        // Unity sets this from the scene's EventSystem; a scene without one gets one on first use.
        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set => s_Current = value;
        }

        protected override void Awake()
        {
            if (s_Current == null) s_Current = this;
        }

        // Nothing is laid out: the player's last tap or drag target is under the pointer, and counts when it lies on a Canvas.
        internal static GameObject s_PointerOver;
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // The event data, and so the pointer position, is ignored in this stub, and at most
            // one hit comes back, while Unity returns every hit under eventData.position, sorted.
            raycastResults.Clear();
            var go = s_PointerOver;
            if (go != null && go.activeInHierarchy && go.GetComponentInParent<Canvas>() != null) raycastResults.Add(new RaycastResult { gameObject = go });
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub; Unity's class keeps it for its
        /// current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }
        public bool dragging { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
