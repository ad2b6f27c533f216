// Stand-in for Fabric's Fabric.Crashlytics.Crashlytics and Fabric.Answers.Answers (crash reports and events; they print one line per call), written from the game's callers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        public static void SetUserIdentifier(string _identifier)
        {
            Debug.Log("[Crashlytics] user " + _identifier);
        }

        /// <summary>
        /// The stack trace argument is ignored here, while Crashlytics attaches it to the recorded
        /// report.
        /// </summary>
        public static void RecordCustomException(string _name, string _reason, string _stackTraceString)
        {
            Debug.Log("[Crashlytics] exception " + _name + ": " + _reason);
        }
    }
}

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogCustom(string _eventName, Dictionary<string, object> _customAttributes = null)
        {
            Debug.Log("[Answers] " + _eventName + Format(_customAttributes));
        }

        public static void LogLevelEnd(string _levelName = null, double? _score = null, bool? _success = null,
            Dictionary<string, object> _customAttributes = null)
        {
            Debug.Log("[Answers] level end " + _levelName + " score=" + _score + " success=" + _success +
                      Format(_customAttributes));
        }

        private static string Format(Dictionary<string, object> _attributes)
        {
            return _attributes == null ? string.Empty : " " + string.Join(",", _attributes.Select(_p => _p.Key + "=" + _p.Value));
        }
    }
}
