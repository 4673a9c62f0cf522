// Plain stand-ins for Unity's UI event system types (event data, raycast result, EventTrigger and the pointer and drag
// handler interfaces), written from the game's calls (not the vendor's code). The host sends the events.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public enum EventTriggerType { PointerClick = 4 }

    // Runs the callbacks of its entries for the event the host (or a script) sends to it.
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public class TriggerEvent
        {
            readonly List<Action<BaseEventData>> listeners = new List<Action<BaseEventData>>();
            public void AddListener(Action<BaseEventData> call) { listeners.Add(call); }
            public void Invoke(BaseEventData data) { foreach (var l in listeners.ToArray()) l(data); }
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in triggers.ToArray())
            {
                if (e.eventID == id) e.callback.Invoke(data);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }
}
