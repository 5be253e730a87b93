using System.Collections.Generic;

namespace Renrebex.Event {
    /// <summary>Hands each fired event's data to the listeners of its id, in the order they were added.</summary>
    public class EventBus {
        private readonly Dictionary<int, List<OnEvent>> Listeners = new Dictionary<int, List<OnEvent>>();

        public void AddListener(int eventId, OnEvent listener) {
            List<OnEvent> listeners;
            if (!Listeners.TryGetValue(eventId, out listeners)) {
                Listeners[eventId] = listeners = new List<OnEvent>();
            }
            listeners.Add(listener);
        }

        public void FireEvent(int eventId, object eventData) {
            List<OnEvent> listeners;
            if (Listeners.TryGetValue(eventId, out listeners)) {
                foreach (OnEvent listener in listeners.ToArray()) {
                    listener(eventData);
                }
            }
        }
    }
}
