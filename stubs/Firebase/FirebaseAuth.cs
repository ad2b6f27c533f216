// Stand-in for Firebase's Firebase.Auth (FirebaseAuth, FirebaseUser, IUserInfo, UserProfile: anonymous sign-in and the profile), written from the game's callers.
//
// Anonymous sign-in gives a local user at once: CurrentUser is set, StateChanged is raised on the
// calling thread, and the returned task has already completed. Nothing leaves the process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Auth
{
    public interface IUserInfo
    {
        string DisplayName { get; }
        string UserId { get; }
    }

    public sealed class UserProfile
    {
        public string DisplayName { get; set; }
        public Uri PhotoUrl { get; set; }
    }

    public sealed class FirebaseUser : IUserInfo
    {
        internal FirebaseUser(string _userId)
        {
            UserId = _userId;
        }

        public string DisplayName { get; private set; } = string.Empty;
        public string UserId { get; }
        public Uri PhotoUrl { get; private set; }
        public bool IsAnonymous
        {
            get { return true; }
        }

        public bool IsEmailVerified
        {
            get { return false; }
        }

        public IEnumerable<IUserInfo> ProviderData
        {
            get { return new IUserInfo[0]; }
        }

        public Task UpdateUserProfileAsync(UserProfile _profile)
        {
            Debug.Log("[Firebase.Auth] UpdateUserProfileAsync " + _profile.DisplayName);
            DisplayName = _profile.DisplayName ?? string.Empty;
            PhotoUrl = _profile.PhotoUrl;
            return Task.CompletedTask;
        }
    }

    public sealed class FirebaseAuth
    {
        private const string LocalUserId = "local-anonymous-user";

        private static readonly FirebaseAuth defaultInstance = new FirebaseAuth();

        public static FirebaseAuth DefaultInstance
        {
            get { return defaultInstance; }
        }

        public event EventHandler StateChanged;

        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> SignInAnonymouslyAsync()
        {
            Debug.Log("[Firebase.Auth] SignInAnonymouslyAsync");
            if (CurrentUser == null)
            {
                CurrentUser = new FirebaseUser(LocalUserId);
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
            return Task.FromResult(CurrentUser);
        }
    }
}
