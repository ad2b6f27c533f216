/// <summary>
/// Maps each component of the Quest context to a fixed integer index, and supplies the matching
/// name and type tables that QuestContext hands to Entitas when it is built. The integer constants,
/// the name array and the type array are three parallel views of one list. Constant i,
/// componentNames[i] and componentTypes[i] must describe the same component, and TotalComponents
/// must equal the length of both arrays. Entities of the context keep their components in slots
/// chosen by these indices, so every add, get or match goes through the constants once the context
/// exists.
/// </summary>
public static class QuestComponentsLookup {

    /// <summary>
    /// Indices run from 0 to 49 without gaps, in alphabetical order of component name. Adding a
    /// component in the middle shifts every later index, so the constants, both arrays and
    /// TotalComponents have to be edited together.
    /// </summary>
    public const int ActionId = 0;
    public const int AndCondition = 1;
    public const int AnyTileHasBuildingCondition = 2;
    public const int BuildingStorageFullCondition = 3;
    public const int Complete = 4;
    public const int ConditionFulfilled = 5;
    public const int ConditionId = 6;
    public const int Description = 7;
    public const int Execute = 8;
    public const int ForbidBuildOnHexAction = 9;
    public const int GuideQuest = 10;
    public const int HasAmountBuildingsWithLevelCondition = 11;
    public const int HideUiAction = 12;
    public const int HighlightHexAction = 13;
    public const int HighlightOffAction = 14;
    public const int HighlightUiAction = 15;
    public const int Icon = 16;
    public const int Listening = 17;
    public const int OnceCondition = 18;
    /// <summary>
    /// A worked check of the alignment: Quest is 23, and the twenty-fourth entry of componentNames
    /// is "Quest" while that of componentTypes is typeof(Code.Features.Quests.Quest).
    /// </summary>
    public const int OrCondition = 19;
    public const int ParentCondition = 20;
    public const int PlayerIsGainingPrestigeCondition = 21;
    public const int Progress = 22;
    public const int Quest = 23;
    public const int QuestCompleteAction = 24;
    public const int QuestCompleteCondition = 25;
    public const int QuestHasStateCondition = 26;
    public const int QuestId = 27;
    public const int QuestIdRef = 28;
    public const int ResourceAmountReachedCondition = 29;
    public const int RestrictCellInputAction = 30;
    public const int Reward = 31;
    public const int SetStateAction = 32;
    public const int SetUiModeAction = 33;
    public const int ShowMessageAction = 34;
    public const int State = 35;
    public const int Step = 36;
    public const int StepAction = 37;
    public const int StepActivationActions = 38;
    public const int StepId = 39;
    public const int StepIdRef = 40;
    public const int StepNext = 41;
    public const int Subconditions = 42;
    public const int SuppressSaveAction = 43;
    public const int TileHasBuildingCondition = 44;
    public const int TileHasLevelCondition = 45;
    public const int TileIsPlayerOwnedCondition = 46;
    public const int TileTagSelectedCondition = 47;
    public const int UiButtonPressedCondition = 48;
    public const int ZoomToHexAction = 49;

    /// <summary>
    /// Sizes each entity's component slot array and the context's per-index component pools. It is
    /// one more than the highest index, 49, so every constant is a valid slot; an index at or above
    /// this value would fall outside those arrays.
    /// </summary>
    public const int TotalComponents = 50;

    /// <summary>
    /// Names in the same order as the constants, used by Entitas to label components, for example
    /// when a matcher or an exception message prints which components are involved. They play no
    /// part in lookup, but a misaligned entry would print the wrong name for a slot.
    /// </summary>
    public static readonly string[] componentNames = {
        "ActionId",
        "AndCondition",
        "AnyTileHasBuildingCondition",
        "BuildingStorageFullCondition",
        "Complete",
        "ConditionFulfilled",
        "ConditionId",
        "Description",
        "Execute",
        "ForbidBuildOnHexAction",
        "GuideQuest",
        "HasAmountBuildingsWithLevelCondition",
        "HideUiAction",
        "HighlightHexAction",
        "HighlightOffAction",
        "HighlightUiAction",
        "Icon",
        "Listening",
        "OnceCondition",
        "OrCondition",
        "ParentCondition",
        "PlayerIsGainingPrestigeCondition",
        "Progress",
        "Quest",
        "QuestCompleteAction",
        "QuestCompleteCondition",
        "QuestHasStateCondition",
        "QuestId",
        "QuestIdRef",
        "ResourceAmountReachedCondition",
        "RestrictCellInputAction",
        "Reward",
        "SetStateAction",
        "SetUiModeAction",
        "ShowMessageAction",
        "State",
        "Step",
        "StepAction",
        "StepActivationActions",
        "StepId",
        "StepIdRef",
        "StepNext",
        "Subconditions",
        "SuppressSaveAction",
        "TileHasBuildingCondition",
        "TileHasLevelCondition",
        "TileIsPlayerOwnedCondition",
        "TileTagSelectedCondition",
        "UiButtonPressedCondition",
        "ZoomToHexAction"
    };

    /// <summary>
    /// Types in the same order as the constants, kept in the context info alongside the names. All
    /// fifty entries come from the Code.Features.Quests namespace.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.Quests.ActionId),
        typeof(Code.Features.Quests.AndCondition),
        typeof(Code.Features.Quests.AnyTileHasBuildingCondition),
        typeof(Code.Features.Quests.BuildingStorageFullCondition),
        typeof(Code.Features.Quests.Complete),
        typeof(Code.Features.Quests.ConditionFulfilled),
        typeof(Code.Features.Quests.ConditionId),
        typeof(Code.Features.Quests.Description),
        typeof(Code.Features.Quests.Execute),
        typeof(Code.Features.Quests.ForbidBuildOnHexAction),
        typeof(Code.Features.Quests.GuideQuest),
        typeof(Code.Features.Quests.HasAmountBuildingsWithLevelCondition),
        typeof(Code.Features.Quests.HideUiAction),
        typeof(Code.Features.Quests.HighlightHexAction),
        typeof(Code.Features.Quests.HighlightOffAction),
        typeof(Code.Features.Quests.HighlightUiAction),
        typeof(Code.Features.Quests.Icon),
        typeof(Code.Features.Quests.Listening),
        typeof(Code.Features.Quests.OnceCondition),
        typeof(Code.Features.Quests.OrCondition),
        typeof(Code.Features.Quests.ParentCondition),
        typeof(Code.Features.Quests.PlayerIsGainingPrestigeCondition),
        typeof(Code.Features.Quests.Progress),
        typeof(Code.Features.Quests.Quest),
        typeof(Code.Features.Quests.QuestCompleteAction),
        typeof(Code.Features.Quests.QuestCompleteCondition),
        typeof(Code.Features.Quests.QuestHasStateCondition),
        typeof(Code.Features.Quests.QuestId),
        typeof(Code.Features.Quests.QuestIdRef),
        typeof(Code.Features.Quests.ResourceAmountReachedCondition),
        typeof(Code.Features.Quests.RestrictCellInputAction),
        typeof(Code.Features.Quests.Reward),
        typeof(Code.Features.Quests.SetStateAction),
        typeof(Code.Features.Quests.SetUiModeAction),
        typeof(Code.Features.Quests.ShowMessageAction),
        typeof(Code.Features.Quests.State),
        typeof(Code.Features.Quests.Step),
        typeof(Code.Features.Quests.StepAction),
        typeof(Code.Features.Quests.StepActivationActions),
        typeof(Code.Features.Quests.StepId),
        typeof(Code.Features.Quests.StepIdRef),
        typeof(Code.Features.Quests.StepNext),
        typeof(Code.Features.Quests.Subconditions),
        typeof(Code.Features.Quests.SuppressSaveAction),
        typeof(Code.Features.Quests.TileHasBuildingCondition),
        typeof(Code.Features.Quests.TileHasLevelCondition),
        typeof(Code.Features.Quests.TileIsPlayerOwnedCondition),
        typeof(Code.Features.Quests.TileTagSelectedCondition),
        typeof(Code.Features.Quests.UiButtonPressedCondition),
        typeof(Code.Features.Quests.ZoomToHexAction)
    };
}
