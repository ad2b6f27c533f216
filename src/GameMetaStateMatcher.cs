/// <summary>
/// Builds and caches one Entitas matcher per GameMetaState component so that groups and systems can
/// select entities holding that component. Each static property creates its matcher on first read
/// with AllOf over a single lookup index. It then attaches the shared componentNames array and
/// stores the result in its private static field. Later reads return that same instance, and AllOf
/// combines these single-component matchers.
/// </summary>
public sealed class GameMetaStateMatcher {
    /// <summary>
    /// Example: AllOf(GameMetaStateMatcher.Prestige, GameMetaStateMatcher.Resets) matches only
    /// entities holding both slot 4 and slot 8; an entity with just one of them is left out.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameMetaStateEntity> AllOf(params Entitas.IMatcher<GameMetaStateEntity>[] _matchers) { return Entitas.Matcher<GameMetaStateEntity>.AllOf(_matchers); }
    /// <summary>
    /// Each field stays null until its property is first read, then keeps the built matcher;
    /// nothing here clears it.
    /// </summary>
    static Entitas.IMatcher<GameMetaStateEntity> _matcherContentLockState;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherContentNotYetSeenState;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherMaxLand;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherPrestige;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherQuestActiveStepState;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherQuestCompletedState;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherQuestVersion;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherResets;
    static Entitas.IMatcher<GameMetaStateEntity> _matcherSaveGameInfo;

    public static Entitas.IMatcher<GameMetaStateEntity> ContentLockState {
        get {
            if (_matcherContentLockState == null) {
                // The cast to the concrete Matcher type is needed because componentNames is set on
                // that class, not on the interface AllOf returns.
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.ContentLockState);
                // With the names attached, the matcher describes itself as ContentLockState
                // instead of by the bare index 0.
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherContentLockState = matcher;
            }

            return _matcherContentLockState;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> ContentNotYetSeenState {
        get {
            if (_matcherContentNotYetSeenState == null) {
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.ContentNotYetSeenState);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherContentNotYetSeenState = matcher;
            }

            return _matcherContentNotYetSeenState;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> MaxLand {
        get {
            if (_matcherMaxLand == null) {
                // Matches entities holding slot 3, whatever other slots they also hold.
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.MaxLand);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherMaxLand = matcher;
            }

            return _matcherMaxLand;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> Prestige {
        get {
            if (_matcherPrestige == null) {
                // The name follows the lookup constant Prestige, not the stored type
                // PrestigeComponent.
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.Prestige);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherPrestige = matcher;
            }

            return _matcherPrestige;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> QuestActiveStepState {
        get {
            if (_matcherQuestActiveStepState == null) {
                // Active steps and completed quests are separate slots, so these matchers select
                // independently; combine them with AllOf to require both.
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.QuestActiveStepState);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherQuestActiveStepState = matcher;
            }

            return _matcherQuestActiveStepState;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> QuestCompletedState {
        get {
            if (_matcherQuestCompletedState == null) {
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.QuestCompletedState);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherQuestCompletedState = matcher;
            }

            return _matcherQuestCompletedState;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> QuestVersion {
        get {
            if (_matcherQuestVersion == null) {
                // A group built from this matcher gains and loses entities as QuestVersion is
                // added to or removed from them.
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.QuestVersion);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherQuestVersion = matcher;
            }

            return _matcherQuestVersion;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> Resets {
        get {
            if (_matcherResets == null) {
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.Resets);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherResets = matcher;
            }

            return _matcherResets;
        }
    }

    public static Entitas.IMatcher<GameMetaStateEntity> SaveGameInfo {
        get {
            if (_matcherSaveGameInfo == null) {
                // Index 2 is used although this property is declared last; the index, not
                // declaration order, decides what is matched.
                var matcher = (Entitas.Matcher<GameMetaStateEntity>)Entitas.Matcher<GameMetaStateEntity>.AllOf(GameMetaStateComponentsLookup.SaveGameInfo);
                matcher.componentNames = GameMetaStateComponentsLookup.componentNames;
                _matcherSaveGameInfo = matcher;
            }

            // Returns the cached instance, so repeated reads yield the same object reference.
            return _matcherSaveGameInfo;
        }
    }
}
