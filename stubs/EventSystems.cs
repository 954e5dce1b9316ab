// Plain stand-in for Unity (not Unity's code): UnityEngine.EventSystems and the UnityEngine.Events types it uses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added at run time, plus persistent calls (target + method name) that the host wires the way
    /// the Inspector does; Instantiate copies persistent calls (pointing at the copies) but not run-time listeners.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<PersistentCall> calls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() => listeners.Clear();

        internal void Fire(object arg, bool hasArg, Action<Delegate> runListener)
        {
            foreach (var call in calls.ToArray()) call.Invoke(arg, hasArg);
            foreach (var d in listeners.ToArray()) runListener(d);
        }
    }

    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
        public bool hasArgument;

        internal void Invoke(object eventArg, bool eventHasArg)
        {
            if (target == null) return;
            bool withArg = hasArgument || eventHasArg;
            foreach (var m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                if (m.Name == method && m.GetParameters().Length == (withArg ? 1 : 0))
                {
                    m.Invoke(target, withArg ? new[] { hasArgument ? argument : eventArg } : null);
                    return;
                }
            throw new MissingMethodException(target.GetType().Name, method);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => Fire(null, false, d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) => Fire(arg0, true, d => ((UnityAction<T0>)d)(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    /// <summary>EventSystem.current is the first live active EventSystem; whether the pointer is over UI is the host's flag.</summary>
    public class EventSystem : MonoBehaviour
    {
        internal static bool pointerOverUI;

        public static EventSystem current
        {
            get
            {
                foreach (var c in Engine.components)
                    if (c is EventSystem es && !es.destroyed && es.gameObject.activeInHierarchy && es.gameObject.IsLive) return es;
                return null;
            }
        }

        /// <summary>
        /// Returns a flag the host sets, whereas Unity asks the current input module whether the
        /// pointer is over a UI object.
        /// </summary>
        public bool IsPointerOverGameObject() => pointerOverUI;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped, and the data carry no pointer position or button,
        /// unlike Unity's event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerClick = 4, Drag = 5, BeginDrag = 13, EndDrag = 14 }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        /// <summary>
        /// Entries are only stored and nothing here calls their callbacks, whereas Unity's
        /// EventTrigger runs each entry whose eventID matches a pointer event it receives.
        /// </summary>
        List<Entry> entries = new List<Entry>();
        public List<Entry> triggers => entries;
    }
}
