/*
 * Declares two unique app-state components, the Firebase user and the player name, plus a system
 * that sets up Firebase sign-in. Initialization checks Firebase dependencies, trying an
 * asynchronous fix if needed, then listens for auth changes and signs in anonymously when no user
 * is present. Auth changes store the user in FirebaseUserInfo and copy a non-empty display name
 * into PlayerName. A PlayerName that differs from the stored profile is pushed back with
 * UpdateUserProfile. Game-saved events are passed to SaveGame.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Code.Features.LoadSave;
using Entitas;
using Entitas.CodeGenerator.Api;
using Firebase;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Unity.Editor;
using UnityEngine;

[AppState]
[Unique]
public class FirebaseUserInfo : IComponent
{
    public IUserInfo UserInfo;
}

[AppState]
[Unique]
public class PlayerName : IComponent
{
    public string Name;
}

public class FirebaseSystem : IInitializeSystem, ITearDownSystem
{
    public class All
    {
        public string name;
        public string save;
        public string time;
        public string appversion;
        public int land;
    }

    private Contexts contexts;
    private FirebaseAuth auth;
    private FirebaseUser user;
    int lastLand;
    float lastSave = float.MinValue;

    /// <summary>
    /// Stays UnavailableOther until Initialize has checked the dependencies.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    public FirebaseSystem(Contexts _contexts)
    {
        contexts = _contexts;
    }

    public void Initialize()
    {
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available)
        {
            // Firebase is set up only if the fix attempt leaves the dependencies available;
            // otherwise an error is logged and sign-in never starts.
            FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
        }

        // These subscriptions are made whether or not Firebase initialized.
        contexts.gameEvents.GetGroup(GameEventsMatcher.GameSavedEvent).OnEntityAdded += (_group, _entity, _index, _component) =>
        {
            SaveGame(_entity.gameSavedEvent);
        };

        contexts.appState.GetGroup(AppStateMatcher.PlayerName).OnEntityAdded += (_group, _entity, _index, _component) =>
        {
            // Replacing PlayerName also reaches this handler. The name comparison stops a name
            // just copied from the profile from being written back to it.
            if (contexts.appState.hasFirebaseUserInfo && contexts.appState.firebaseUserInfo.UserInfo != null &&
                contexts.appState.firebaseUserInfo.UserInfo.DisplayName != _entity.playerName.Name)
            {
                UpdateUserProfile();
            }
        };
    }

    private void InitializeFirebase()
    {
        auth = FirebaseAuth.DefaultInstance;
        auth.StateChanged += AuthStateChanged;
        // Runs the handler once by hand so a user who is already signed in is picked up before any
        // state change fires.
        AuthStateChanged(this, null);

        FirebaseApp app = FirebaseApp.DefaultInstance;

        // NOTE: You'll need to replace this url with your Firebase App's database
        // path in order for the database connection to work correctly in editor.
        app.SetEditorDatabaseUrl("https://your-project-id.firebaseio.example/");
        // The configured database URL, when present, replaces the one set just above.
        if (app.Options.DatabaseUrl != null)
        {
            app.SetEditorDatabaseUrl(app.Options.DatabaseUrl);
        }

        // The direct AuthStateChanged call above sets user, so anonymous sign-in starts only when
        // no user is current.
        if (user == null)
        {
            SigninAnonymously();
        }
    }

    private void DebugLog(string _d)
    {
        Debug.Log(_d);
    }

    public void TearDown()
    {
        if (auth != null)
        {
            auth.StateChanged -= AuthStateChanged;
            auth = null;
        }
    }

    void AuthStateChanged(object sender, System.EventArgs eventArgs)
    {
        if (auth.CurrentUser != user)
        {
            // signedIn is true only for a change to a non-null user; a change to null just logs
            // the sign-out and clears user.
            bool signedIn = user != auth.CurrentUser && auth.CurrentUser != null;
            if (!signedIn && user != null)
            {
                DebugLog("Signed out " + user.UserId);
            }

            user = auth.CurrentUser;
            if (signedIn)
            {
                DebugLog("Signed in " + user.UserId);
                DebugLog("  Anonymous: " + user.IsAnonymous);
                DebugLog("  Email Verified: " + user.IsEmailVerified);
                List<IUserInfo> providerData = new List<IUserInfo>(user.ProviderData);
                if (providerData.Count > 0)
                {
                    DebugLog("  Provider Data:");
                    foreach (var profile in user.ProviderData)
                    {
                    }
                }

                contexts.appState.ReplaceFirebaseUserInfo(user);

                // Reads playerName, so PlayerName must already exist. The display name is adopted
                // only when it is non-empty and different.
                if (!string.IsNullOrEmpty(user.DisplayName) &&
                    user.DisplayName != contexts.appState.playerName.Name)
                {
                    contexts.appState.ReplacePlayerName(user.DisplayName);
                }

                FirebaseDatabase.DefaultInstance.GoOffline();
            }
        }
    }

    bool LogTaskCompletion(Task task, string operation)
    {
        bool complete = false;
        // Canceled and faulted are tested first because a Task also reports IsCompleted for those
        // outcomes, so a true result means success only.
        if (task.IsCanceled)
        {
            DebugLog(operation + " canceled.");
        }
        else if (task.IsFaulted)
        {
            DebugLog(operation + " encounted an error.");
            DebugLog(task.Exception.ToString());
        }
        else if (task.IsCompleted)
        {
            DebugLog(operation + " completed");
            complete = true;
        }

        return complete;
    }

    public void UpdateUserProfile()
    {
        if (user == null)
        {
            DebugLog("Not signed in, unable to update user profile");
            return;
        }

        DebugLog("Updating user profile");
        // Sends the current PlayerName as the display name and keeps the existing photo URL. On
        // success, FirebaseUserInfo is replaced with the user.
        user.UpdateUserProfileAsync(new UserProfile
        {
            DisplayName = contexts.appState.playerName.Name,
            PhotoUrl = user.PhotoUrl,
        }).ContinueWith(HandleUpdateUserProfile);
    }

    void HandleUpdateUserProfile(Task authTask)
    {
        if (LogTaskCompletion(authTask, "User profile"))
        {
            contexts.appState.ReplaceFirebaseUserInfo(user);
        }
    }

    void SigninAnonymously()
    {
        DebugLog("Attempting to sign anonymously...");

        auth.SignInAnonymouslyAsync().ContinueWith(HandleSigninResult);
    }

    void HandleSigninResult(Task<FirebaseUser> authTask)
    {
        LogTaskCompletion(authTask, "Sign-in");

        // Called whatever the sign-in outcome; without a user, UpdateUserProfile only logs and
        // returns.
        UpdateUserProfile();
    }


    void SaveGame(GameSavedEvent _gameSavedEvent)
    {
        if (user == null)
        {
            DebugLog("no user");
            return;
        }
    }
}
