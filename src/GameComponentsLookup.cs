/// <summary>
/// Assigns each game component a fixed integer index and keeps, at that same index, the component's
/// name in componentNames and its type in componentTypes. The constants run from 0 to 44 in
/// alphabetical order of component name, with no gaps. Code holding an index can use it to read the
/// matching name or type from either array, so the three lists must stay in step. TotalComponents
/// records how many indices exist.
/// </summary>
public static class GameComponentsLookup {

    /// <summary>
    /// Each value is a position in both arrays below. For example, Position = 23 selects
    /// componentNames[23], "Position", and componentTypes[23], Code.Features.Position.
    /// </summary>
    public const int AdditionalLandBuyCost = 0;
    public const int Building = 1;
    public const int CellState = 2;
    public const int ClaimLandEffect = 3;
    public const int Construction = 4;
    public const int CurrentTime = 5;
    public const int EdgeMoveDestination = 6;
    public const int EdgeMover = 7;
    public const int FsmData = 8;
    public const int FsmTransition = 9;
    public const int GlobalCartCapacityBoost = 10;
    public const int GlobalPrestigeBoost = 11;
    public const int GlobalProductionBoost = 12;
    public const int GlobalResourceProvider = 13;
    public const int GridMoverDestination = 14;
    public const int Hidden = 15;
    public const int Level = 16;
    public const int LockState = 17;
    public const int MapVersion = 18;
    public const int Mover = 19;
    /// <summary>
    /// The name at this index is "PrestigeProductionBoost", but the type at the same index is
    /// PrestigeProductionBoostComponent. Lookups match entries by index, not by name, so the
    /// difference only shows in the name string.
    /// </summary>
    public const int MoverDestination = 20;
    public const int Path = 21;
    public const int PlayerOwned = 22;
    public const int Position = 23;
    public const int PrestigeProductionBoost = 24;
    public const int QuestTag = 25;
    public const int ResourceCollector = 26;
    public const int ResourceCollectorHome = 27;
    public const int ResourceConsumer = 28;
    public const int ResourceConsumptionStalled = 29;
    public const int ResourceConverter = 30;
    public const int ResourceLimitReached = 31;
    public const int ResourceLimitTable = 32;
    public const int ResourcePacket = 33;
    public const int ResourceProducer = 34;
    public const int ResourceRequest = 35;
    public const int ResourceTable = 36;
    public const int Terrain = 37;
    public const int TerrainData = 38;
    public const int TerrainEntityGrid = 39;
    public const int Timestamp = 40;
    public const int TrackingId = 41;
    public const int View = 42;
    public const int Waiting = 43;
    public const int WaitTimeOvershoot = 44;

    /// <summary>
    /// This is one more than the highest index (44 + 1), and it equals the number of entries in
    /// each array. Adding a component means adding a constant, a name and a type, then raising this
    /// count.
    /// </summary>
    public const int TotalComponents = 45;

    /// <summary>
    /// The order must match the constants exactly. Inserting a name in the middle without
    /// renumbering the later constants would give every following index the wrong name.
    /// </summary>
    public static readonly string[] componentNames = {
        "AdditionalLandBuyCost",
        "Building",
        "CellState",
        "ClaimLandEffect",
        "Construction",
        "CurrentTime",
        "EdgeMoveDestination",
        "EdgeMover",
        "FsmData",
        "FsmTransition",
        "GlobalCartCapacityBoost",
        "GlobalPrestigeBoost",
        "GlobalProductionBoost",
        "GlobalResourceProvider",
        "GridMoverDestination",
        "Hidden",
        "Level",
        "LockState",
        "MapVersion",
        "Mover",
        "MoverDestination",
        "Path",
        "PlayerOwned",
        "Position",
        "PrestigeProductionBoost",
        "QuestTag",
        "ResourceCollector",
        "ResourceCollectorHome",
        "ResourceConsumer",
        "ResourceConsumptionStalled",
        "ResourceConverter",
        "ResourceLimitReached",
        "ResourceLimitTable",
        "ResourcePacket",
        "ResourceProducer",
        "ResourceRequest",
        "ResourceTable",
        "Terrain",
        "TerrainData",
        "TerrainEntityGrid",
        "Timestamp",
        "TrackingId",
        "View",
        "Waiting",
        "WaitTimeOvershoot"
    };

    /// <summary>
    /// Entry i is the type whose constant equals i. Some types come from nested namespaces, such as
    /// EdgeMove, GridMove and Quests, but their place in the list still follows the alphabetical
    /// order of the names.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.AdditionalLandBuyCost),
        typeof(Code.Features.Building),
        typeof(Code.Features.CellState),
        typeof(Code.Features.ClaimLandEffect.ClaimLandEffect),
        typeof(Code.Features.Construction),
        typeof(Code.Features.CurrentTime),
        typeof(Code.Features.EdgeMove.EdgeMoveDestination),
        typeof(Code.Features.EdgeMove.EdgeMover),
        typeof(Code.Features.FsmData),
        typeof(Code.Features.FsmTransition),
        typeof(Code.Features.GlobalCartCapacityBoost),
        typeof(Code.Features.GlobalPrestigeBoost),
        typeof(Code.Features.GlobalProductionBoost),
        typeof(Code.Features.GlobalResourceProvider),
        typeof(Code.Features.GridMove.GridMoverDestination),
        typeof(Code.Features.Hidden),
        typeof(Code.Features.Level),
        typeof(Code.Features.LockState),
        typeof(Code.Features.MapVersion),
        typeof(Code.Features.Mover),
        typeof(Code.Features.MoverDestination),
        typeof(Code.Features.Path),
        typeof(Code.Features.PlayerOwned),
        typeof(Code.Features.Position),
        typeof(Code.Features.PrestigeProductionBoostComponent),
        typeof(Code.Features.Quests.QuestTag),
        typeof(Code.Features.ResourceCollector),
        typeof(Code.Features.ResourceCollectorHome),
        typeof(Code.Features.ResourceConsumer),
        typeof(Code.Features.ResourceConsumptionStalled),
        typeof(Code.Features.ResourceConverter),
        typeof(Code.Features.ResourceLimitReached),
        typeof(Code.Features.ResourceLimitTable),
        typeof(Code.Features.ResourcePacket),
        typeof(Code.Features.ResourceProducer),
        typeof(Code.Features.ResourceRequest),
        typeof(Code.Features.ResourceTable),
        typeof(Code.Features.Terrain),
        typeof(Code.Features.TerrainData),
        typeof(Code.Features.TerrainEntityGrid),
        typeof(Code.Features.Timestamp),
        typeof(Code.Features.TrackingId),
        typeof(Code.Features.View),
        typeof(Code.Features.Waiting),
        typeof(Code.Features.WaitTimeOvershoot)
    };
}
