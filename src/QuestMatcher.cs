/// <summary>
/// Supplies one cached Entitas matcher per quest component, plus a helper that joins matchers with
/// all-of rules. Each property first checks its own static field. On the first read it builds an
/// all-of matcher over the single component index taken from QuestComponentsLookup, attaches that
/// lookup's name table, stores the matcher and returns it. Later reads return the stored object.
/// Callers can pass these single-component matchers to AllOf to select entities that carry several
/// quest components at once. The only state is the static fields, which start null and are never
/// cleared by this class.
/// </summary>
public sealed class QuestMatcher {
    /// <summary>
    /// Passes the given matchers to Matcher.AllOf, so the result accepts an entity only when it has
    /// every component named by every argument. For example, AllOf(Quest, Step) matches entities
    /// that hold both the Quest component and the Step component. The returned IAllOfMatcher can
    /// then be narrowed further with the library's chained conditions.
    /// </summary>
    public static Entitas.IAllOfMatcher<QuestEntity> AllOf(params Entitas.IMatcher<QuestEntity>[] _matchers) { return Entitas.Matcher<QuestEntity>.AllOf(_matchers); }

    /// <summary>
    /// This is the first of one cache slot per property below. Each slot stays null until its
    /// getter first runs, and after that it holds the matcher the getter hands out.
    /// </summary>
    static Entitas.IMatcher<QuestEntity> _matcherActionId;
    static Entitas.IMatcher<QuestEntity> _matcherAndCondition;
    static Entitas.IMatcher<QuestEntity> _matcherAnyTileHasBuildingCondition;
    static Entitas.IMatcher<QuestEntity> _matcherBuildingStorageFullCondition;
    static Entitas.IMatcher<QuestEntity> _matcherComplete;
    static Entitas.IMatcher<QuestEntity> _matcherConditionFulfilled;
    static Entitas.IMatcher<QuestEntity> _matcherConditionId;
    static Entitas.IMatcher<QuestEntity> _matcherDescription;
    static Entitas.IMatcher<QuestEntity> _matcherExecute;
    static Entitas.IMatcher<QuestEntity> _matcherForbidBuildOnHexAction;
    static Entitas.IMatcher<QuestEntity> _matcherGuideQuest;
    static Entitas.IMatcher<QuestEntity> _matcherHasAmountBuildingsWithLevelCondition;
    static Entitas.IMatcher<QuestEntity> _matcherHideUiAction;
    static Entitas.IMatcher<QuestEntity> _matcherHighlightHexAction;
    static Entitas.IMatcher<QuestEntity> _matcherHighlightOffAction;
    static Entitas.IMatcher<QuestEntity> _matcherHighlightUiAction;
    static Entitas.IMatcher<QuestEntity> _matcherIcon;
    static Entitas.IMatcher<QuestEntity> _matcherListening;
    static Entitas.IMatcher<QuestEntity> _matcherOnceCondition;
    static Entitas.IMatcher<QuestEntity> _matcherOrCondition;
    static Entitas.IMatcher<QuestEntity> _matcherParentCondition;
    static Entitas.IMatcher<QuestEntity> _matcherPlayerIsGainingPrestigeCondition;
    static Entitas.IMatcher<QuestEntity> _matcherProgress;
    static Entitas.IMatcher<QuestEntity> _matcherQuestCompleteAction;
    static Entitas.IMatcher<QuestEntity> _matcherQuestCompleteCondition;
    static Entitas.IMatcher<QuestEntity> _matcherQuest;
    static Entitas.IMatcher<QuestEntity> _matcherQuestHasStateCondition;
    static Entitas.IMatcher<QuestEntity> _matcherQuestId;
    static Entitas.IMatcher<QuestEntity> _matcherQuestIdRef;
    static Entitas.IMatcher<QuestEntity> _matcherResourceAmountReachedCondition;
    static Entitas.IMatcher<QuestEntity> _matcherRestrictCellInputAction;
    static Entitas.IMatcher<QuestEntity> _matcherReward;
    static Entitas.IMatcher<QuestEntity> _matcherSetStateAction;
    static Entitas.IMatcher<QuestEntity> _matcherSetUiModeAction;
    static Entitas.IMatcher<QuestEntity> _matcherShowMessageAction;
    static Entitas.IMatcher<QuestEntity> _matcherState;
    static Entitas.IMatcher<QuestEntity> _matcherStepAction;
    static Entitas.IMatcher<QuestEntity> _matcherStepActivationActions;
    static Entitas.IMatcher<QuestEntity> _matcherStep;
    static Entitas.IMatcher<QuestEntity> _matcherStepId;
    static Entitas.IMatcher<QuestEntity> _matcherStepIdRef;
    static Entitas.IMatcher<QuestEntity> _matcherStepNext;
    static Entitas.IMatcher<QuestEntity> _matcherSubconditions;
    static Entitas.IMatcher<QuestEntity> _matcherSuppressSaveAction;
    static Entitas.IMatcher<QuestEntity> _matcherTileHasBuildingCondition;
    static Entitas.IMatcher<QuestEntity> _matcherTileHasLevelCondition;
    static Entitas.IMatcher<QuestEntity> _matcherTileIsPlayerOwnedCondition;
    static Entitas.IMatcher<QuestEntity> _matcherTileTagSelectedCondition;
    static Entitas.IMatcher<QuestEntity> _matcherUiButtonPressedCondition;
    /// <summary>
    /// This is the last cache slot. Like the others, it is written only inside its own getter, so
    /// no other code in this class changes it after the first read.
    /// </summary>
    static Entitas.IMatcher<QuestEntity> _matcherZoomToHexAction;

    /// <summary>
    /// Matches any quest entity that has the ActionId component, whatever other components it
    /// carries.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ActionId {
        get {
            // This null check is the entire cache test. Only the first read builds a matcher, so
            // systems that read the property often do not allocate each time.
            if (_matcherActionId == null) {
                // Matcher.AllOf returns the IAllOfMatcher interface. The cast to the concrete
                // Matcher type is needed to reach componentNames, and it would throw
                // InvalidCastException if AllOf returned a different implementation.
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ActionId);
                // The shared name table is indexed by component index. It lets the matcher
                // describe itself with names such as ActionId instead of bare index numbers when
                // it is turned into a string.
                matcher.componentNames = QuestComponentsLookup.componentNames;
                // The matcher is stored only after componentNames is set, so the cache never holds
                // a matcher that has no names.
                _matcherActionId = matcher;
            }

            // Returns the cached instance, and every later read gets this same object.
            return _matcherActionId;
        }
    }

    /// <summary>
    /// Matches entities that have the AndCondition component. Joining it with ConditionFulfilled
    /// through AllOf selects only entities that carry both components.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> AndCondition {
        get {
            if (_matcherAndCondition == null) {
                // The index comes from QuestComponentsLookup, so reordering the components there
                // changes which slot this matcher tests, with no edit needed here.
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.AndCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherAndCondition = matcher;
            }

            return _matcherAndCondition;
        }
    }

    /// <summary>
    /// Matches on the AnyTileHasBuildingCondition component alone; nothing else on the entity is
    /// examined.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> AnyTileHasBuildingCondition {
        get {
            if (_matcherAnyTileHasBuildingCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.AnyTileHasBuildingCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherAnyTileHasBuildingCondition = matcher;
            }

            return _matcherAnyTileHasBuildingCondition;
        }
    }

    /// <summary>
    /// An entity passes when its BuildingStorageFullCondition component is present, regardless of
    /// any other components it holds.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> BuildingStorageFullCondition {
        get {
            if (_matcherBuildingStorageFullCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.BuildingStorageFullCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherBuildingStorageFullCondition = matcher;
            }

            return _matcherBuildingStorageFullCondition;
        }
    }

    /// <summary>
    /// Matches entities carrying Complete. For example, AllOf(Quest, Complete) requires both
    /// indices to be present on the same entity.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Complete {
        get {
            if (_matcherComplete == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Complete);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherComplete = matcher;
            }

            return _matcherComplete;
        }
    }

    /// <summary>
    /// Until the first read, _matcherConditionFulfilled is null, and the check on the next line
    /// relies on exactly that.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ConditionFulfilled {
        get {
            if (_matcherConditionFulfilled == null) {
                // The list has one index, so the matcher's all-of set contains only the
                // ConditionFulfilled slot.
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ConditionFulfilled);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherConditionFulfilled = matcher;
            }

            return _matcherConditionFulfilled;
        }
    }

    /// <summary>
    /// Matches entities that have the ConditionId component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ConditionId {
        get {
            if (_matcherConditionId == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ConditionId);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherConditionId = matcher;
            }

            return _matcherConditionId;
        }
    }

    /// <summary>
    /// Matches entities that have the Description component. It follows the same build-once pattern
    /// as ActionId.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Description {
        get {
            if (_matcherDescription == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Description);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherDescription = matcher;
            }

            return _matcherDescription;
        }
    }

    /// <summary>
    /// Matches entities carrying Execute. Because the object is cached, the same matcher instance
    /// comes back on every read.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Execute {
        get {
            if (_matcherExecute == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Execute);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherExecute = matcher;
            }

            return _matcherExecute;
        }
    }

    /// <summary>
    /// Matches on the ForbidBuildOnHexAction component index taken from the lookup.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ForbidBuildOnHexAction {
        get {
            if (_matcherForbidBuildOnHexAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ForbidBuildOnHexAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherForbidBuildOnHexAction = matcher;
            }

            return _matcherForbidBuildOnHexAction;
        }
    }

    /// <summary>
    /// Matches entities that have the GuideQuest component. It can be combined with Quest through
    /// AllOf to require both on one entity.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> GuideQuest {
        get {
            if (_matcherGuideQuest == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.GuideQuest);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherGuideQuest = matcher;
            }

            return _matcherGuideQuest;
        }
    }

    /// <summary>
    /// Matches on HasAmountBuildingsWithLevelCondition. It tests only for the component's presence,
    /// not for any value stored in it.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> HasAmountBuildingsWithLevelCondition {
        get {
            if (_matcherHasAmountBuildingsWithLevelCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.HasAmountBuildingsWithLevelCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherHasAmountBuildingsWithLevelCondition = matcher;
            }

            return _matcherHasAmountBuildingsWithLevelCondition;
        }
    }

    /// <summary>
    /// Matches entities carrying HideUiAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> HideUiAction {
        get {
            if (_matcherHideUiAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.HideUiAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherHideUiAction = matcher;
            }

            return _matcherHideUiAction;
        }
    }

    /// <summary>
    /// Matches entities carrying HighlightHexAction, using the lookup's index for that component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> HighlightHexAction {
        get {
            if (_matcherHighlightHexAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.HighlightHexAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherHighlightHexAction = matcher;
            }

            return _matcherHighlightHexAction;
        }
    }

    /// <summary>
    /// Matches entities that have the HighlightOffAction component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> HighlightOffAction {
        get {
            if (_matcherHighlightOffAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.HighlightOffAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherHighlightOffAction = matcher;
            }

            return _matcherHighlightOffAction;
        }
    }

    /// <summary>
    /// Matches entities that have the HighlightUiAction component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> HighlightUiAction {
        get {
            if (_matcherHighlightUiAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.HighlightUiAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherHighlightUiAction = matcher;
            }

            return _matcherHighlightUiAction;
        }
    }

    /// <summary>
    /// Matches entities that have the Icon component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Icon {
        get {
            if (_matcherIcon == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Icon);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherIcon = matcher;
            }

            return _matcherIcon;
        }
    }

    /// <summary>
    /// Matches entities carrying Listening. Like every getter here, it builds the matcher lazily
    /// and then reuses it.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Listening {
        get {
            if (_matcherListening == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Listening);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherListening = matcher;
            }

            return _matcherListening;
        }
    }

    /// <summary>
    /// Matches on OnceCondition alone.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> OnceCondition {
        get {
            if (_matcherOnceCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.OnceCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherOnceCondition = matcher;
            }

            return _matcherOnceCondition;
        }
    }

    /// <summary>
    /// Matches entities that have OrCondition. Note that the name does not change the rule: this
    /// matcher is still all-of over one index.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> OrCondition {
        get {
            if (_matcherOrCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.OrCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherOrCondition = matcher;
            }

            return _matcherOrCondition;
        }
    }

    /// <summary>
    /// Matches entities carrying ParentCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ParentCondition {
        get {
            if (_matcherParentCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ParentCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherParentCondition = matcher;
            }

            return _matcherParentCondition;
        }
    }

    /// <summary>
    /// Matches on PlayerIsGainingPrestigeCondition by component presence only.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> PlayerIsGainingPrestigeCondition {
        get {
            if (_matcherPlayerIsGainingPrestigeCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.PlayerIsGainingPrestigeCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherPlayerIsGainingPrestigeCondition = matcher;
            }

            return _matcherPlayerIsGainingPrestigeCondition;
        }
    }

    /// <summary>
    /// Matches entities that have the Progress component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Progress {
        get {
            if (_matcherProgress == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Progress);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherProgress = matcher;
            }

            return _matcherProgress;
        }
    }

    /// <summary>
    /// Matches entities carrying QuestCompleteAction. This is a separate component from
    /// QuestCompleteCondition, with its own index and its own cache slot.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestCompleteAction {
        get {
            if (_matcherQuestCompleteAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestCompleteAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestCompleteAction = matcher;
            }

            return _matcherQuestCompleteAction;
        }
    }

    /// <summary>
    /// Matches entities carrying QuestCompleteCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestCompleteCondition {
        get {
            if (_matcherQuestCompleteCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestCompleteCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestCompleteCondition = matcher;
            }

            return _matcherQuestCompleteCondition;
        }
    }

    /// <summary>
    /// Matches entities that have the Quest component. It pairs naturally with the others through
    /// AllOf, for example AllOf(Quest, State).
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Quest {
        get {
            if (_matcherQuest == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Quest);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuest = matcher;
            }

            return _matcherQuest;
        }
    }

    /// <summary>
    /// Matches on QuestHasStateCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestHasStateCondition {
        get {
            if (_matcherQuestHasStateCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestHasStateCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestHasStateCondition = matcher;
            }

            return _matcherQuestHasStateCondition;
        }
    }

    /// <summary>
    /// Matches entities that have QuestId. It is distinct from QuestIdRef, which has its own index
    /// and matcher below.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestId {
        get {
            if (_matcherQuestId == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestId);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestId = matcher;
            }

            return _matcherQuestId;
        }
    }

    /// <summary>
    /// Matches entities carrying QuestIdRef.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> QuestIdRef {
        get {
            if (_matcherQuestIdRef == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.QuestIdRef);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherQuestIdRef = matcher;
            }

            return _matcherQuestIdRef;
        }
    }

    /// <summary>
    /// Matches on ResourceAmountReachedCondition. It tests only whether the component is present,
    /// not whether any amount inside it has been reached.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ResourceAmountReachedCondition {
        get {
            if (_matcherResourceAmountReachedCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ResourceAmountReachedCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherResourceAmountReachedCondition = matcher;
            }

            return _matcherResourceAmountReachedCondition;
        }
    }

    /// <summary>
    /// Matches entities that have RestrictCellInputAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> RestrictCellInputAction {
        get {
            if (_matcherRestrictCellInputAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.RestrictCellInputAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherRestrictCellInputAction = matcher;
            }

            return _matcherRestrictCellInputAction;
        }
    }

    /// <summary>
    /// Matches entities that have the Reward component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Reward {
        get {
            if (_matcherReward == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Reward);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherReward = matcher;
            }

            return _matcherReward;
        }
    }

    /// <summary>
    /// Matches entities carrying SetStateAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> SetStateAction {
        get {
            if (_matcherSetStateAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.SetStateAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherSetStateAction = matcher;
            }

            return _matcherSetStateAction;
        }
    }

    /// <summary>
    /// Matches entities carrying SetUiModeAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> SetUiModeAction {
        get {
            if (_matcherSetUiModeAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.SetUiModeAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherSetUiModeAction = matcher;
            }

            return _matcherSetUiModeAction;
        }
    }

    /// <summary>
    /// Matches on ShowMessageAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ShowMessageAction {
        get {
            if (_matcherShowMessageAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ShowMessageAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherShowMessageAction = matcher;
            }

            return _matcherShowMessageAction;
        }
    }

    /// <summary>
    /// Matches entities that have the State component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> State {
        get {
            if (_matcherState == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.State);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherState = matcher;
            }

            return _matcherState;
        }
    }

    /// <summary>
    /// Matches entities carrying StepAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> StepAction {
        get {
            if (_matcherStepAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.StepAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherStepAction = matcher;
            }

            return _matcherStepAction;
        }
    }

    /// <summary>
    /// Matches entities carrying StepActivationActions, a different component from StepAction
    /// above.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> StepActivationActions {
        get {
            if (_matcherStepActivationActions == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.StepActivationActions);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherStepActivationActions = matcher;
            }

            return _matcherStepActivationActions;
        }
    }

    /// <summary>
    /// Matches entities that have the Step component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Step {
        get {
            if (_matcherStep == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Step);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherStep = matcher;
            }

            return _matcherStep;
        }
    }

    /// <summary>
    /// Matches on StepId. StepIdRef and StepNext below each test their own separate index.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> StepId {
        get {
            if (_matcherStepId == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.StepId);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherStepId = matcher;
            }

            return _matcherStepId;
        }
    }

    /// <summary>
    /// Matches entities carrying StepIdRef.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> StepIdRef {
        get {
            if (_matcherStepIdRef == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.StepIdRef);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherStepIdRef = matcher;
            }

            return _matcherStepIdRef;
        }
    }

    /// <summary>
    /// Matches entities carrying StepNext.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> StepNext {
        get {
            if (_matcherStepNext == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.StepNext);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherStepNext = matcher;
            }

            return _matcherStepNext;
        }
    }

    /// <summary>
    /// Matches entities that have the Subconditions component.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> Subconditions {
        get {
            if (_matcherSubconditions == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.Subconditions);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherSubconditions = matcher;
            }

            return _matcherSubconditions;
        }
    }

    /// <summary>
    /// Matches on SuppressSaveAction.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> SuppressSaveAction {
        get {
            if (_matcherSuppressSaveAction == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.SuppressSaveAction);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherSuppressSaveAction = matcher;
            }

            return _matcherSuppressSaveAction;
        }
    }

    /// <summary>
    /// Matches entities carrying TileHasBuildingCondition. It is separate from
    /// AnyTileHasBuildingCondition, which uses its own index.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> TileHasBuildingCondition {
        get {
            if (_matcherTileHasBuildingCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.TileHasBuildingCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherTileHasBuildingCondition = matcher;
            }

            return _matcherTileHasBuildingCondition;
        }
    }

    /// <summary>
    /// Matches entities that have TileHasLevelCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> TileHasLevelCondition {
        get {
            if (_matcherTileHasLevelCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.TileHasLevelCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherTileHasLevelCondition = matcher;
            }

            return _matcherTileHasLevelCondition;
        }
    }

    /// <summary>
    /// Matches on TileIsPlayerOwnedCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> TileIsPlayerOwnedCondition {
        get {
            if (_matcherTileIsPlayerOwnedCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.TileIsPlayerOwnedCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherTileIsPlayerOwnedCondition = matcher;
            }

            return _matcherTileIsPlayerOwnedCondition;
        }
    }

    /// <summary>
    /// Matches entities carrying TileTagSelectedCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> TileTagSelectedCondition {
        get {
            if (_matcherTileTagSelectedCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.TileTagSelectedCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherTileTagSelectedCondition = matcher;
            }

            return _matcherTileTagSelectedCondition;
        }
    }

    /// <summary>
    /// Matches entities that have UiButtonPressedCondition.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> UiButtonPressedCondition {
        get {
            if (_matcherUiButtonPressedCondition == null) {
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.UiButtonPressedCondition);
                matcher.componentNames = QuestComponentsLookup.componentNames;
                _matcherUiButtonPressedCondition = matcher;
            }

            return _matcherUiButtonPressedCondition;
        }
    }

    /// <summary>
    /// Matches entities carrying ZoomToHexAction. It is the last single-component matcher and uses
    /// the same lazy build as all the others.
    /// </summary>
    public static Entitas.IMatcher<QuestEntity> ZoomToHexAction {
        get {
            // The matcher is built only while the slot is still null; after the first read this
            // branch is skipped.
            if (_matcherZoomToHexAction == null) {
                // This is the same cast as in every getter. It depends on Matcher.AllOf returning
                // the concrete Matcher type so that componentNames can be set.
                var matcher = (Entitas.Matcher<QuestEntity>)Entitas.Matcher<QuestEntity>.AllOf(QuestComponentsLookup.ZoomToHexAction);
                // Using the shared table gives this matcher the same names as every other matcher
                // in this class.
                matcher.componentNames = QuestComponentsLookup.componentNames;
                // Caches the fully named matcher for all later reads.
                _matcherZoomToHexAction = matcher;
            }

            // Returns the cached ZoomToHexAction matcher.
            return _matcherZoomToHexAction;
        }
    }
}
