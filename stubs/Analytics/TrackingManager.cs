// Stand-in for the tracking backend: events wait in a queue until they are sent, and sending
// moves them to the list of sent events. No network.
using System.Collections.Generic;

namespace Renrebex.Analytics.Tracking {
    public class TrackedEvent {
        public string Category;
        public string Action;
        public string Label;
        public string Currency;
        public long? Amount;
        public long? Balance;
    }

    public class TrackingManager {
        public void AddEvent(string category, string action, string label, string currency, string item, long? amount, long? balance, string extra1, string extra2, bool sendNow) {
            TrackingPlugin.Queued.Add(new TrackedEvent { Category = category, Action = action, Label = label, Currency = currency, Amount = amount, Balance = balance });
            if (sendNow) {
                TrackingPlugin.SendEventsToBackend(true);
            }
        }
    }

    public static class TrackingPlugin {
        public static readonly List<TrackedEvent> Queued = new List<TrackedEvent>();
        public static readonly List<TrackedEvent> Sent = new List<TrackedEvent>();

        public static void SendEventsToBackend(bool force) {
            Sent.AddRange(Queued);
            Queued.Clear();
        }
    }
}
