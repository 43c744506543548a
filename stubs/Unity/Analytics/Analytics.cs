// Stand-in for Unity Analytics (UnityEngine.Analytics): events are printed and kept in Analytics.Events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string Name, IDictionary<string, object> Data)> Events = new List<(string Name, IDictionary<string, object> Data)>();

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, new Dictionary<string, object>());
        }

        /// <summary>
        /// Always returns Ok, whereas Unity Analytics can return an error result such as
        /// TooManyItems or SizeLimitReached.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = new Dictionary<string, object>(eventData);
            Events.Add((customEventName, data));
            Console.WriteLine("Analytics: " + customEventName + string.Concat(data.Select(p => " " + p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }

    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }
}
