using System.Collections.Generic;

namespace Events
{
    /// <summary>
    /// Events keyed by an event type; the event for a key is made the first time it is asked for.
    /// </summary>
    public class EventGroup<TEventType, TEvent> where TEvent : new()
    {
        private Dictionary<TEventType, TEvent> events = new Dictionary<TEventType, TEvent>();

        public TEvent this[TEventType eventType]
        {
            get
            {
                TEvent result;
                if (!events.TryGetValue(eventType, out result))
                {
                    result = new TEvent();
                    events[eventType] = result;
                }
                return result;
            }
            set
            {
                events[eventType] = value;
            }
        }
    }
}
