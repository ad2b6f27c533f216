/// <summary>
/// Application-level state (loading, suspension, save suppression, services). All components but SaveSuppressed live on at most one entity each.
/// </summary>
public sealed partial class AppStateContext : Entitas.Context<AppStateEntity> {

    public AppStateContext()
        : base(
            AppStateComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "AppState",
                AppStateComponentsLookup.componentNames,
                AppStateComponentsLookup.componentTypes
            )
        ) {
    }

    /// <summary>
    /// Null when no entity has AppSuspended; throws when more than one has.
    /// </summary>
    public AppStateEntity appSuspendedEntity { get { return GetGroup(AppStateMatcher.AppSuspended).GetSingleEntity(); } }

    public bool isAppSuspended {
        get { return appSuspendedEntity != null; }
        set {
            var entity = appSuspendedEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isAppSuspended = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has DungeonMaster; throws when more than one has.
    /// </summary>
    public AppStateEntity dungeonMasterEntity { get { return GetGroup(AppStateMatcher.DungeonMaster).GetSingleEntity(); } }

    public bool isDungeonMaster {
        get { return dungeonMasterEntity != null; }
        set {
            var entity = dungeonMasterEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isDungeonMaster = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has FreezeSimForSaving; throws when more than one has.
    /// </summary>
    public AppStateEntity freezeSimForSavingEntity { get { return GetGroup(AppStateMatcher.FreezeSimForSaving).GetSingleEntity(); } }

    public bool isFreezeSimForSaving {
        get { return freezeSimForSavingEntity != null; }
        set {
            var entity = freezeSimForSavingEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFreezeSimForSaving = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has GameIsSettingUp; throws when more than one has.
    /// </summary>
    public AppStateEntity gameIsSettingUpEntity { get { return GetGroup(AppStateMatcher.GameIsSettingUp).GetSingleEntity(); } }

    public bool isGameIsSettingUp {
        get { return gameIsSettingUpEntity != null; }
        set {
            var entity = gameIsSettingUpEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isGameIsSettingUp = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has RewardedVideoAvailable; throws when more than one has.
    /// </summary>
    public AppStateEntity rewardedVideoAvailableEntity { get { return GetGroup(AppStateMatcher.RewardedVideoAvailable).GetSingleEntity(); } }

    public bool isRewardedVideoAvailable {
        get { return rewardedVideoAvailableEntity != null; }
        set {
            var entity = rewardedVideoAvailableEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isRewardedVideoAvailable = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has Loading; throws when more than one has.
    /// </summary>
    public AppStateEntity loadingEntity { get { return GetGroup(AppStateMatcher.Loading).GetSingleEntity(); } }

    public bool isLoading {
        get { return loadingEntity != null; }
        set {
            var entity = loadingEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isLoading = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has FirebaseUserInfo; throws when more than one has.
    /// </summary>
    public AppStateEntity firebaseUserInfoEntity { get { return GetGroup(AppStateMatcher.FirebaseUserInfo).GetSingleEntity(); } }
    public FirebaseUserInfo firebaseUserInfo { get { return firebaseUserInfoEntity.firebaseUserInfo; } }
    public bool hasFirebaseUserInfo { get { return firebaseUserInfoEntity != null; } }

    public AppStateEntity SetFirebaseUserInfo(Firebase.Auth.IUserInfo newUserInfo) {
        if (hasFirebaseUserInfo) {
            throw new Entitas.EntitasException("Could not set FirebaseUserInfo!\n" + this + " already has an entity with FirebaseUserInfo!",
                "You should check if the context already has a firebaseUserInfoEntity before setting it or use context.ReplaceFirebaseUserInfo().");
        }
        var entity = CreateEntity();
        entity.AddFirebaseUserInfo(newUserInfo);
        return entity;
    }

    public void ReplaceFirebaseUserInfo(Firebase.Auth.IUserInfo newUserInfo) {
        var entity = firebaseUserInfoEntity;
        if (entity == null) {
            entity = SetFirebaseUserInfo(newUserInfo);
        } else {
            entity.ReplaceFirebaseUserInfo(newUserInfo);
        }
    }

    public void RemoveFirebaseUserInfo() {
        DestroyEntity(firebaseUserInfoEntity);
    }

    /// <summary>
    /// Null when no entity has PlayerName; throws when more than one has.
    /// </summary>
    public AppStateEntity playerNameEntity { get { return GetGroup(AppStateMatcher.PlayerName).GetSingleEntity(); } }
    public PlayerName playerName { get { return playerNameEntity.playerName; } }
    public bool hasPlayerName { get { return playerNameEntity != null; } }

    public AppStateEntity SetPlayerName(string newName) {
        if (hasPlayerName) {
            throw new Entitas.EntitasException("Could not set PlayerName!\n" + this + " already has an entity with PlayerName!",
                "You should check if the context already has a playerNameEntity before setting it or use context.ReplacePlayerName().");
        }
        var entity = CreateEntity();
        entity.AddPlayerName(newName);
        return entity;
    }

    public void ReplacePlayerName(string newName) {
        var entity = playerNameEntity;
        if (entity == null) {
            entity = SetPlayerName(newName);
        } else {
            entity.ReplacePlayerName(newName);
        }
    }

    public void RemovePlayerName() {
        DestroyEntity(playerNameEntity);
    }
}
