// Stand-in for Firebase's Firebase.FirebaseApp, AppOptions and DependencyStatus, and Firebase.Unity.Editor's FirebaseEditorExtensions (app setup), written from the game's callers.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public sealed class AppOptions
    {
        /// <summary>
        /// No database is configured here.
        /// </summary>
        public Uri DatabaseUrl { get; internal set; }
    }

    /// <summary>
    /// The local app: its dependencies are always available.
    /// </summary>
    public sealed class FirebaseApp
    {
        private static readonly FirebaseApp defaultInstance = new FirebaseApp();

        public static FirebaseApp DefaultInstance
        {
            get { return defaultInstance; }
        }

        public AppOptions Options { get; } = new AppOptions();

        public static DependencyStatus CheckDependencies()
        {
            Debug.Log("[Firebase] CheckDependencies: Available");
            return DependencyStatus.Available;
        }

        public static Task FixDependenciesAsync()
        {
            Debug.Log("[Firebase] FixDependenciesAsync");
            return Task.CompletedTask;
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp _app, string _databaseUrl)
        {
            Debug.Log("[Firebase] SetEditorDatabaseUrl " + _databaseUrl);
        }

        public static void SetEditorDatabaseUrl(this FirebaseApp _app, Uri _databaseUrl)
        {
            Debug.Log("[Firebase] SetEditorDatabaseUrl " + _databaseUrl);
        }
    }
}
