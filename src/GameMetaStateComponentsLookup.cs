/// <summary>
/// Gives each GameMetaState component a fixed slot number and keeps two parallel arrays, names and
/// types, where position i describes slot i. Entries follow full type-name order, which is why
/// LoadSave.SaveGameInfo sits at 2, ahead of MaxLand.
/// </summary>
public static class GameMetaStateComponentsLookup {

    public const int ContentLockState = 0;
    public const int ContentNotYetSeenState = 1;
    public const int SaveGameInfo = 2;
    public const int MaxLand = 3;
    public const int Prestige = 4;
    public const int QuestActiveStepState = 5;
    public const int QuestCompletedState = 6;
    public const int QuestVersion = 7;
    public const int Resets = 8;

    /// <summary>
    /// Slot count; it must equal the length of both arrays below, here 9 for indices 0 through 8.
    /// </summary>
    public const int TotalComponents = 9;

    public static readonly string[] componentNames = {
        "ContentLockState",
        "ContentNotYetSeenState",
        "SaveGameInfo",
        "MaxLand",
        "Prestige",
        "QuestActiveStepState",
        "QuestCompletedState",
        "QuestVersion",
        "Resets"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.ContentLockState),
        typeof(Code.Features.ContentNotYetSeenState),
        typeof(Code.Features.LoadSave.SaveGameInfo),
        typeof(Code.Features.MaxLand),
        typeof(Code.Features.PrestigeComponent),
        typeof(Code.Features.Quests.QuestActiveStepState),
        typeof(Code.Features.Quests.QuestCompletedState),
        typeof(Code.Features.Quests.QuestVersion),
        typeof(Code.Features.Resets)
    };
}
