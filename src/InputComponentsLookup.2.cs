/// <summary>
/// Gives each input component a fixed integer index and pairs it, by that same index, with a
/// display name and a runtime type, so an entity slot can be turned back into a readable name or
/// type. The index constants, the names array and the types array must stay in the same order. For
/// example, Position is 8, so componentNames[8] is "Position" and componentTypes[8] is
/// Code.Features.Position.
/// </summary>
public static class InputComponentsLookup {

    public const int BuildInputCommand = 0;
    public const int CancelConstructionInputCommand = 1;
    public const int CollectInputCommand = 2;
    public const int DestroyBuildingInputCommand = 3;
    public const int GridInputWhiteList = 4;
    public const int GridTouchInput = 5;
    public const int IsBuildCommandExecutable = 6;
    public const int IsDestroyCommandExecutable = 7;
    public const int Position = 8;
    public const int RestrictBuildInput = 9;
    public const int SelectedGridCell = 10;
    public const int SelectedUpgradeAmount = 11;
    public const int WorldTouchInput = 12;

    /// <summary>
    /// Must equal the length of both arrays below, 13 here, which is one past the highest index;
    /// adding a component means raising it.
    /// </summary>
    public const int TotalComponents = 13;

    public static readonly string[] componentNames = {
        "BuildInputCommand",
        "CancelConstructionInputCommand",
        "CollectInputCommand",
        "DestroyBuildingInputCommand",
        "GridInputWhiteList",
        "GridTouchInput",
        "IsBuildCommandExecutable",
        "IsDestroyCommandExecutable",
        "Position",
        "RestrictBuildInput",
        "SelectedGridCell",
        "SelectedUpgradeAmount",
        "WorldTouchInput"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.BuildInputCommand),
        typeof(Code.Features.CancelConstructionInputCommand),
        typeof(Code.Features.CollectInputCommand),
        typeof(Code.Features.DestroyBuildingInputCommand),
        typeof(Code.Features.GridInputWhiteList),
        typeof(Code.Features.GridTouchInput),
        typeof(Code.Features.IsBuildCommandExecutable),
        typeof(Code.Features.IsDestroyCommandExecutable),
        typeof(Code.Features.Position),
        typeof(Code.Features.RestrictBuildInput),
        typeof(Code.Features.SelectedGridCell),
        typeof(Code.Features.SelectedUpgradeAmount),
        typeof(Code.Features.WorldTouchInput)
    };
}
