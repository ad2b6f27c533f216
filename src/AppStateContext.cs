/// <summary>
/// Names a context "AppState" through the Entitas context attribute base, and gives each of its
/// nine components a fixed integer index with matching name and type tables.
/// </summary>
public sealed class AppStateAttribute : Entitas.CodeGenerator.Api.ContextAttribute {
    public AppStateAttribute() : base("AppState") {
    }
}
public static class AppStateComponentsLookup {

    /// <summary>
    /// Each constant indexes both arrays below at the same position; for example, FirebaseUserInfo
    /// = 7 selects "FirebaseUserInfo" and typeof(FirebaseUserInfo).
    /// </summary>
    public const int AppSuspended = 0;
    public const int DungeonMaster = 1;
    public const int FreezeSimForSaving = 2;
    public const int GameIsSettingUp = 3;
    public const int SaveSuppressed = 4;
    public const int RewardedVideoAvailable = 5;
    public const int Loading = 6;
    public const int FirebaseUserInfo = 7;
    public const int PlayerName = 8;

    /// <summary>
    /// Matches the length of both arrays, so adding a component means a new constant, a higher
    /// count and both arrays extended in the same order.
    /// </summary>
    public const int TotalComponents = 9;

    public static readonly string[] componentNames = {
        "AppSuspended",
        "DungeonMaster",
        "FreezeSimForSaving",
        "GameIsSettingUp",
        "SaveSuppressed",
        "RewardedVideoAvailable",
        "Loading",
        "FirebaseUserInfo",
        "PlayerName"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.AppSuspended),
        typeof(Code.Features.LoadSave.DungeonMaster),
        typeof(Code.Features.LoadSave.FreezeSimForSaving),
        typeof(Code.Features.LoadSave.GameIsSettingUp),
        typeof(Code.Features.LoadSave.SaveSuppressed),
        typeof(Code.Features.RewardedVideoAvailable),
        typeof(Code.Loading),
        typeof(FirebaseUserInfo),
        typeof(PlayerName)
    };
}
