// Stand-in for the analytics service (hits in the Measurement Protocol's key/value form): hits
// are kept in memory instead of sent. No network.
using System.Collections.Generic;
using System.Globalization;

namespace Renrebex.Analytics.Google {
    public class Tracker {
        public readonly List<Dictionary<string, string>> Hits = new List<Dictionary<string, string>>();

        public bool IsTrackAll { get; set; }

        public Tracker() {
            IsTrackAll = true;
        }

        public void PostHit(Dictionary<string, string> hitParams) {
            Hits.Add(hitParams);
        }
    }
}

namespace Renrebex.Analytics.Google.HitBuilders {
    public class EventBuilder {
        public readonly Dictionary<string, string> Params = new Dictionary<string, string> { { "t", "event" } };

        public EventBuilder() {
        }

        public EventBuilder(string category, string action) {
            SetCategory(category).SetAction(action);
        }

        public EventBuilder SetCategory(string category) { return Set("ec", category); }
        public EventBuilder SetAction(string action) { return Set("ea", action); }
        public EventBuilder SetLabel(string label) { return Set("el", label); }
        public EventBuilder SetCustomDimension(int index, string value) { return Set("cd" + index, value); }
        public EventBuilder SetCustomDimension(int index, long value) { return Set("cd" + index, value.ToString(CultureInfo.InvariantCulture)); }
        public EventBuilder SetCustomMetric(int index, float value) { return Set("cm" + index, value.ToString(CultureInfo.InvariantCulture)); }

        private EventBuilder Set(string key, string value) {
            Params[key] = value;
            return this;
        }
    }
}
