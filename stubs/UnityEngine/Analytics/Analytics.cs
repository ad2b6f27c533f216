// Stand-in for Unity's UnityEngine.Analytics.Analytics (custom events), written from the game's callers.
// Nothing is sent anywhere.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        AnalyticsDisabled
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return AnalyticsResult.AnalyticsDisabled;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return AnalyticsResult.AnalyticsDisabled;
        }

        public static bool FlushEvents()
        {
            return false;
        }
    }
}
