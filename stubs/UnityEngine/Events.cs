// Stand-in for the Unity engine's events (UnityEngine.Events) and pointer events (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // A copy for a cloned object: listeners on objects inside the original point at their clones.
        internal abstract UnityEventBase Clone(Func<object, object> remap);

        internal static List<D> Remap<D>(List<D> calls, Func<object, object> remap) where D : Delegate
        {
            return calls.Select(d => d.Target is Object && remap(d.Target) != d.Target
                ? (D)Delegate.CreateDelegate(typeof(D), remap(d.Target), d.Method) : d).ToList();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }

        public void RemoveListener(UnityAction call) { _calls.Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction call in _calls.ToList())
                call();
        }

        /// <summary>
        /// Every listener is copied, including those added at run time with AddListener, whereas
        /// Unity's Instantiate copies only the persistent listeners set in the Inspector.
        /// </summary>
        internal override UnityEventBase Clone(Func<object, object> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            copy._calls = Remap(_calls, remap);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToList())
                call(arg0);
        }

        internal override UnityEventBase Clone(Func<object, object> remap)
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            copy._calls = Remap(_calls, remap);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    /// <summary>
    /// This one is empty; Unity's version takes an EventSystem in its constructor and carries
    /// pointer position and button data.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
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

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerUp = 3
    }

    /// <summary>Calls the entries' callbacks for the pointer events it receives.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.Where(e => e.eventID == id))
                e.callback.Invoke(eventData);
        }
    }
}
