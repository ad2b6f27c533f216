/// <summary>
/// One cached single-component matcher per app-state component.
/// </summary>
public sealed class AppStateMatcher {

    /// <summary>
    /// Cache slot for the AppSuspended matcher; it stays null until the getter below first runs.
    /// </summary>
    static Entitas.IMatcher<AppStateEntity> _matcherAppSuspended;

    /// <summary>
    /// Built lazily on first read and returned unchanged afterwards, so every GetGroup call in the
    /// context for AppSuspended receives the same matcher object.
    /// </summary>
    public static Entitas.IMatcher<AppStateEntity> AppSuspended {
        get {
            if (_matcherAppSuspended == null) {
                // AllOf returns an interface, so the result is cast to the concrete Matcher to
                // reach componentNames, which lets the matcher print component names rather than
                // bare indices.
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.AppSuspended);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherAppSuspended = matcher;
            }

            return _matcherAppSuspended;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherDungeonMaster;

    public static Entitas.IMatcher<AppStateEntity> DungeonMaster {
        get {
            if (_matcherDungeonMaster == null) {
                // Single-index AllOf: an entity matches when it has DungeonMaster, whatever other
                // components it carries.
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.DungeonMaster);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherDungeonMaster = matcher;
            }

            return _matcherDungeonMaster;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherFreezeSimForSaving;

    public static Entitas.IMatcher<AppStateEntity> FreezeSimForSaving {
        get {
            // The null check is the only guard, so the first read pays the build cost and later
            // reads only load the field.
            if (_matcherFreezeSimForSaving == null) {
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.FreezeSimForSaving);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherFreezeSimForSaving = matcher;
            }

            return _matcherFreezeSimForSaving;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherGameIsSettingUp;

    public static Entitas.IMatcher<AppStateEntity> GameIsSettingUp {
        get {
            if (_matcherGameIsSettingUp == null) {
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.GameIsSettingUp);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherGameIsSettingUp = matcher;
            }

            return _matcherGameIsSettingUp;
        }
    }

    /// <summary>
    /// Cache for the one matcher here whose component may sit on several entities, as the context's
    /// summary allows.
    /// </summary>
    static Entitas.IMatcher<AppStateEntity> _matcherSaveSuppressed;

    /// <summary>
    /// The context has no single-entity accessor for SaveSuppressed, so a group from this matcher
    /// can hold more than one entity and is meant to be iterated instead of read with
    /// GetSingleEntity, which throws on more than one.
    /// </summary>
    public static Entitas.IMatcher<AppStateEntity> SaveSuppressed {
        get {
            if (_matcherSaveSuppressed == null) {
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.SaveSuppressed);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherSaveSuppressed = matcher;
            }

            return _matcherSaveSuppressed;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherRewardedVideoAvailable;

    public static Entitas.IMatcher<AppStateEntity> RewardedVideoAvailable {
        get {
            if (_matcherRewardedVideoAvailable == null) {
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.RewardedVideoAvailable);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherRewardedVideoAvailable = matcher;
            }

            return _matcherRewardedVideoAvailable;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherLoading;

    public static Entitas.IMatcher<AppStateEntity> Loading {
        get {
            if (_matcherLoading == null) {
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.Loading);
                // Every matcher takes the same componentNames array from AppStateComponentsLookup,
                // so the printed names stay aligned with the indices each matcher uses.
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherLoading = matcher;
            }

            return _matcherLoading;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherFirebaseUserInfo;

    public static Entitas.IMatcher<AppStateEntity> FirebaseUserInfo {
        get {
            if (_matcherFirebaseUserInfo == null) {
                // The index matched here is the one AppStateEntity uses in its FirebaseUserInfo
                // add, replace and remove methods, so groups built from it follow those calls.
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.FirebaseUserInfo);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherFirebaseUserInfo = matcher;
            }

            return _matcherFirebaseUserInfo;
        }
    }

    static Entitas.IMatcher<AppStateEntity> _matcherPlayerName;

    public static Entitas.IMatcher<AppStateEntity> PlayerName {
        get {
            if (_matcherPlayerName == null) {
                // Like the others, built once and kept in a static field for the rest of the run.
                var matcher = (Entitas.Matcher<AppStateEntity>)Entitas.Matcher<AppStateEntity>.AllOf(AppStateComponentsLookup.PlayerName);
                matcher.componentNames = AppStateComponentsLookup.componentNames;
                _matcherPlayerName = matcher;
            }

            return _matcherPlayerName;
        }
    }
}
