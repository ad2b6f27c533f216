/// <summary>
/// Fixes the component index of each ViewModel component and lists the components' names and types
/// in that same order, so index i, componentNames[i] and componentTypes[i] all describe one
/// component. For example, GameUiMode = 5 pairs with componentNames[5] "GameUiMode" and
/// componentTypes[5] Code.Features.GameUiMode. ViewModelContext passes TotalComponents and both
/// arrays to Entitas when it is built, which gives each entity 25 component slots. Adding or
/// removing a component means changing its constant, both arrays at the same position, and
/// TotalComponents, all together. Two of the listed types, PrestigeGainedOnResetComponent and
/// VisibleComponent, have a suffix that their names and constants drop.
/// </summary>
public static class ViewModelComponentsLookup {

    public const int ActionableCellInfo = 0;
    public const int CellLevelViewLink = 1;
    public const int CellStateViewLink = 2;
    public const int ClaimButtonViewLink = 3;
    public const int GameEntityLink = 4;
    public const int GameUiMode = 5;
    public const int GlobalBuildInfo = 6;
    public const int GlobalBuildInfoRequired = 7;
    public const int NextSettlementCost = 8;
    public const int PossibleBuildLocationInfo = 9;
    public const int PrestigeGainedOnReset = 10;
    public const int ResourceLinkButtonViewLink = 11;
    public const int SelectedBuildTypeForConstruction = 12;
    public const int SelectedGridCellBuildInfo = 13;
    public const int SelectedGridCellBuildInfoRequired = 14;
    public const int SelectedGridCellClaimCost = 15;
    public const int SelectedGridCellDestroyInfo = 16;
    public const int SelectedGridCellDestroyInfoRequired = 17;
    public const int SelectedGridCellResourceLinkInfo = 18;
    public const int TotalAvailableResources = 19;
    public const int TotalAvailableStorage = 20;
    public const int TotalProduction = 21;
    public const int UpgradableIconViewLink = 22;
    public const int View = 23;
    public const int Visible = 24;

    public const int TotalComponents = 25;

    public static readonly string[] componentNames = {
        "ActionableCellInfo",
        "CellLevelViewLink",
        "CellStateViewLink",
        "ClaimButtonViewLink",
        "GameEntityLink",
        "GameUiMode",
        "GlobalBuildInfo",
        "GlobalBuildInfoRequired",
        "NextSettlementCost",
        "PossibleBuildLocationInfo",
        "PrestigeGainedOnReset",
        "ResourceLinkButtonViewLink",
        "SelectedBuildTypeForConstruction",
        "SelectedGridCellBuildInfo",
        "SelectedGridCellBuildInfoRequired",
        "SelectedGridCellClaimCost",
        "SelectedGridCellDestroyInfo",
        "SelectedGridCellDestroyInfoRequired",
        "SelectedGridCellResourceLinkInfo",
        "TotalAvailableResources",
        "TotalAvailableStorage",
        "TotalProduction",
        "UpgradableIconViewLink",
        "View",
        "Visible"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.ActionableCellInfo),
        typeof(Code.Features.CellLevelViewLink),
        typeof(Code.Features.CellStateViewLink),
        typeof(Code.Features.ClaimButtonViewLink),
        typeof(Code.Features.GameEntityLink),
        typeof(Code.Features.GameUiMode),
        typeof(Code.Features.GlobalBuildInfo),
        typeof(Code.Features.GlobalBuildInfoRequired),
        typeof(Code.Features.NextSettlementCost),
        typeof(Code.Features.PossibleBuildLocationInfo),
        typeof(Code.Features.PrestigeGainedOnResetComponent),
        typeof(Code.Features.ResourceLinkButtonViewLink),
        typeof(Code.Features.SelectedBuildTypeForConstruction),
        typeof(Code.Features.SelectedGridCellBuildInfo),
        typeof(Code.Features.SelectedGridCellBuildInfoRequired),
        typeof(Code.Features.SelectedGridCellClaimCost),
        typeof(Code.Features.SelectedGridCellDestroyInfo),
        typeof(Code.Features.SelectedGridCellDestroyInfoRequired),
        typeof(Code.Features.SelectedGridCellResourceLinkInfo),
        typeof(Code.Features.TotalAvailableResources),
        typeof(Code.Features.TotalAvailableStorage),
        typeof(Code.Features.TotalProduction),
        typeof(Code.Features.UpgradableIconViewLink),
        typeof(Code.Features.View),
        typeof(Code.Features.VisibleComponent)
    };
}
