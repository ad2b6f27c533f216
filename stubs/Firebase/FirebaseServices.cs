// Stand-in for Firebase's Firebase.Database.FirebaseDatabase and Firebase.Analytics.FirebaseAnalytics (they take the calls and print one line each), written from the game's callers.
using UnityEngine;

namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        private static readonly FirebaseDatabase defaultInstance = new FirebaseDatabase();

        public static FirebaseDatabase DefaultInstance
        {
            get { return defaultInstance; }
        }

        public void GoOffline()
        {
            // Only logs here, unlike the real FirebaseDatabase.GoOffline, which closes the
            // connection to the Realtime Database server until GoOnline is called.
            Debug.Log("[Firebase.Database] GoOffline");
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string _name)
        {
            Debug.Log("[Firebase.Analytics] " + _name);
        }

        public static void LogEvent(string _name, string _parameterName, double _parameterValue)
        {
            Debug.Log("[Firebase.Analytics] " + _name + " " + _parameterName + "=" + _parameterValue);
        }

        public static void LogEvent(string _name, string _parameterName, int _parameterValue)
        {
            Debug.Log("[Firebase.Analytics] " + _name + " " + _parameterName + "=" + _parameterValue);
        }

        public static void LogEvent(string _name, string _parameterName, string _parameterValue)
        {
            Debug.Log("[Firebase.Analytics] " + _name + " " + _parameterName + "=" + _parameterValue);
        }

        public static void SetUserProperty(string _name, string _property)
        {
            Debug.Log("[Firebase.Analytics] user property " + _name + "=" + _property);
        }
    }
}
