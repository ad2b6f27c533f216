/// <summary>
/// Typed accessors for the app-state components; every index comes from AppStateComponentsLookup.
/// </summary>
public sealed partial class AppStateEntity : Entitas.Entity {

    /// <summary>
    /// One static instance is shared by every entity that gets this flag, so turning the flag on
    /// allocates nothing; the component is only ever checked for presence.
    /// </summary>
    static readonly Code.Features.AppSuspended appSuspendedComponent = new Code.Features.AppSuspended();

    public bool isAppSuspended {
        get { return HasComponent(AppStateComponentsLookup.AppSuspended); }
        set {
            // Comparing with the current state makes the setter a no-op when nothing changes:
            // setting true on an entity that already has the flag skips AddComponent, and setting
            // false on one without it skips RemoveComponent, so neither call sees a state it would
            // reject.
            if (value != isAppSuspended) {
                if (value) {
                    AddComponent(AppStateComponentsLookup.AppSuspended, appSuspendedComponent);
                } else {
                    RemoveComponent(AppStateComponentsLookup.AppSuspended);
                }
            }
        }
    }

    /// <summary>
    /// Shared marker instance like the one above; the context's isDungeonMaster setter puts it on a
    /// newly created entity of its own.
    /// </summary>
    static readonly Code.Features.LoadSave.DungeonMaster dungeonMasterComponent = new Code.Features.LoadSave.DungeonMaster();

    public bool isDungeonMaster {
        get { return HasComponent(AppStateComponentsLookup.DungeonMaster); }
        set {
            // Same guard as isAppSuspended: AddComponent or RemoveComponent runs only when the
            // requested value differs from HasComponent.
            if (value != isDungeonMaster) {
                if (value) {
                    AddComponent(AppStateComponentsLookup.DungeonMaster, dungeonMasterComponent);
                } else {
                    RemoveComponent(AppStateComponentsLookup.DungeonMaster);
                }
            }
        }
    }

    static readonly Code.Features.LoadSave.FreezeSimForSaving freezeSimForSavingComponent = new Code.Features.LoadSave.FreezeSimForSaving();

    public bool isFreezeSimForSaving {
        get { return HasComponent(AppStateComponentsLookup.FreezeSimForSaving); }
        set {
            if (value != isFreezeSimForSaving) {
                if (value) {
                    AddComponent(AppStateComponentsLookup.FreezeSimForSaving, freezeSimForSavingComponent);
                } else {
                    RemoveComponent(AppStateComponentsLookup.FreezeSimForSaving);
                }
            }
        }
    }

    static readonly Code.Features.LoadSave.GameIsSettingUp gameIsSettingUpComponent = new Code.Features.LoadSave.GameIsSettingUp();

    public bool isGameIsSettingUp {
        get { return HasComponent(AppStateComponentsLookup.GameIsSettingUp); }
        set {
            // For example, going from false to true adds gameIsSettingUpComponent, while setting
            // true again when it is already true does nothing.
            if (value != isGameIsSettingUp) {
                if (value) {
                    AddComponent(AppStateComponentsLookup.GameIsSettingUp, gameIsSettingUpComponent);
                } else {
                    RemoveComponent(AppStateComponentsLookup.GameIsSettingUp);
                }
            }
        }
    }

    /// <summary>
    /// The cast assumes the slot holds a SaveSuppressed; read hasSaveSuppressed first, because this
    /// getter does not check for presence itself.
    /// </summary>
    public Code.Features.LoadSave.SaveSuppressed saveSuppressed { get { return (Code.Features.LoadSave.SaveSuppressed)GetComponent(AppStateComponentsLookup.SaveSuppressed); } }
    public bool hasSaveSuppressed { get { return HasComponent(AppStateComponentsLookup.SaveSuppressed); } }

    /// <summary>
    /// Builds the component through CreateComponent, fills Reason, then adds it; AddComponent
    /// expects the index to be empty, so when the entity may already carry SaveSuppressed,
    /// ReplaceSaveSuppressed is the call that works in both cases.
    /// </summary>
    public void AddSaveSuppressed(string newReason) {
        var index = AppStateComponentsLookup.SaveSuppressed;
        var component = CreateComponent<Code.Features.LoadSave.SaveSuppressed>(index);
        component.Reason = newReason;
        AddComponent(index, component);
    }

    /// <summary>
    /// Reason is set before ReplaceComponent, so the component is complete when it is swapped in
    /// rather than being edited after it is attached.
    /// </summary>
    public void ReplaceSaveSuppressed(string newReason) {
        var index = AppStateComponentsLookup.SaveSuppressed;
        var component = CreateComponent<Code.Features.LoadSave.SaveSuppressed>(index);
        component.Reason = newReason;
        ReplaceComponent(index, component);
    }

    public void RemoveSaveSuppressed() {
        RemoveComponent(AppStateComponentsLookup.SaveSuppressed);
    }

    /// <summary>
    /// Returns a component not yet on the entity; the caller fills its fields and passes it to the
    /// AddSaveSuppressed or ReplaceSaveSuppressed overload that takes a component.
    /// </summary>
    public Code.Features.LoadSave.SaveSuppressed CreateSaveSuppressed() {
        return CreateComponent<Code.Features.LoadSave.SaveSuppressed>(AppStateComponentsLookup.SaveSuppressed);
    }

    public void AddSaveSuppressed(Code.Features.LoadSave.SaveSuppressed _component) {
        AddComponent(AppStateComponentsLookup.SaveSuppressed, _component);
    }

    public void ReplaceSaveSuppressed(Code.Features.LoadSave.SaveSuppressed _component) {
        ReplaceComponent(AppStateComponentsLookup.SaveSuppressed, _component);
    }

    static readonly Code.Features.RewardedVideoAvailable rewardedVideoAvailableComponent = new Code.Features.RewardedVideoAvailable();

    public bool isRewardedVideoAvailable {
        get { return HasComponent(AppStateComponentsLookup.RewardedVideoAvailable); }
        set {
            if (value != isRewardedVideoAvailable) {
                if (value) {
                    AddComponent(AppStateComponentsLookup.RewardedVideoAvailable, rewardedVideoAvailableComponent);
                } else {
                    RemoveComponent(AppStateComponentsLookup.RewardedVideoAvailable);
                }
            }
        }
    }

    /// <summary>
    /// Shared marker; the context's isLoading setter creates a separate entity for it, so on that
    /// path Loading sits on its own entity.
    /// </summary>
    static readonly Code.Loading loadingComponent = new Code.Loading();

    public bool isLoading {
        get { return HasComponent(AppStateComponentsLookup.Loading); }
        set {
            if (value != isLoading) {
                if (value) {
                    AddComponent(AppStateComponentsLookup.Loading, loadingComponent);
                } else {
                    RemoveComponent(AppStateComponentsLookup.Loading);
                }
            }
        }
    }

    /// <summary>
    /// As with saveSuppressed, check hasFirebaseUserInfo before reading, since the cast runs on
    /// whatever GetComponent returns.
    /// </summary>
    public FirebaseUserInfo firebaseUserInfo { get { return (FirebaseUserInfo)GetComponent(AppStateComponentsLookup.FirebaseUserInfo); } }
    public bool hasFirebaseUserInfo { get { return HasComponent(AppStateComponentsLookup.FirebaseUserInfo); } }

    /// <summary>
    /// The context's SetFirebaseUserInfo calls this on a newly created entity only after confirming
    /// no entity has FirebaseUserInfo, which keeps the component on at most one entity.
    /// </summary>
    public void AddFirebaseUserInfo(Firebase.Auth.IUserInfo newUserInfo) {
        var index = AppStateComponentsLookup.FirebaseUserInfo;
        var component = CreateComponent<FirebaseUserInfo>(index);
        component.UserInfo = newUserInfo;
        AddComponent(index, component);
    }

    /// <summary>
    /// The context's ReplaceFirebaseUserInfo calls this when an entity with the component already
    /// exists, and SetFirebaseUserInfo otherwise.
    /// </summary>
    public void ReplaceFirebaseUserInfo(Firebase.Auth.IUserInfo newUserInfo) {
        var index = AppStateComponentsLookup.FirebaseUserInfo;
        var component = CreateComponent<FirebaseUserInfo>(index);
        component.UserInfo = newUserInfo;
        ReplaceComponent(index, component);
    }

    public void RemoveFirebaseUserInfo() {
        RemoveComponent(AppStateComponentsLookup.FirebaseUserInfo);
    }

    /// <summary>
    /// Two-step form: fill the returned component, then hand it to the AddFirebaseUserInfo or
    /// ReplaceFirebaseUserInfo overload that takes a component.
    /// </summary>
    public FirebaseUserInfo CreateFirebaseUserInfo() {
        return CreateComponent<FirebaseUserInfo>(AppStateComponentsLookup.FirebaseUserInfo);
    }

    public void AddFirebaseUserInfo(FirebaseUserInfo _component) {
        AddComponent(AppStateComponentsLookup.FirebaseUserInfo, _component);
    }

    public void ReplaceFirebaseUserInfo(FirebaseUserInfo _component) {
        ReplaceComponent(AppStateComponentsLookup.FirebaseUserInfo, _component);
    }

    public PlayerName playerName { get { return (PlayerName)GetComponent(AppStateComponentsLookup.PlayerName); } }
    public bool hasPlayerName { get { return HasComponent(AppStateComponentsLookup.PlayerName); } }

    /// <summary>
    /// The context's SetPlayerName calls this on a fresh entity; called directly on an entity that
    /// already has PlayerName, AddComponent would be given an occupied index.
    /// </summary>
    public void AddPlayerName(string newName) {
        var index = AppStateComponentsLookup.PlayerName;
        var component = CreateComponent<PlayerName>(index);
        component.Name = newName;
        AddComponent(index, component);
    }

    /// <summary>
    /// Name is assigned before the swap, so ReplaceComponent receives a finished component; the
    /// context's ReplacePlayerName routes here when a PlayerName entity exists.
    /// </summary>
    public void ReplacePlayerName(string newName) {
        var index = AppStateComponentsLookup.PlayerName;
        var component = CreateComponent<PlayerName>(index);
        component.Name = newName;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerName() {
        RemoveComponent(AppStateComponentsLookup.PlayerName);
    }

    public PlayerName CreatePlayerName() {
        return CreateComponent<PlayerName>(AppStateComponentsLookup.PlayerName);
    }

    public void AddPlayerName(PlayerName _component) {
        AddComponent(AppStateComponentsLookup.PlayerName, _component);
    }

    /// <summary>
    /// Passes a caller-built component, such as one from CreatePlayerName, straight to
    /// ReplaceComponent without touching its Name.
    /// </summary>
    public void ReplacePlayerName(PlayerName _component) {
        ReplaceComponent(AppStateComponentsLookup.PlayerName, _component);
    }
}
