// Stand-in for Unity UI event system (UnityEngine.EventSystems: UIBehaviour, EventSystem,
// StandaloneInputModule, BaseEventData, PointerEventData and the pointer handler interfaces).
// There is no input raycasting: the host or a test calls the handler interfaces with
// PointerEventData, as the EventSystem would.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
    }

    [RequireComponent(typeof(EventSystem))]
    public class StandaloneInputModule : UIBehaviour
    {
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is ignored here, while Unity's BaseEventData keeps it for its
        /// input module and selection lookups.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public bool dragging { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
