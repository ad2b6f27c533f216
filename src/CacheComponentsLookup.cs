/// <summary>
/// Fixes the index of each Cache component. The constants, componentNames and componentTypes must
/// agree position by position, because contexts, entities and matchers reach components only
/// through these indices. For example, PathCache is 3, so componentNames[3] is "PathCache".
/// </summary>
public static class CacheComponentsLookup {

    public const int AggregatedGlobalCartCapacityBoosts = 0;
    public const int AggregatedGlobalPrestigeBoosts = 1;
    public const int AggregatedGlobalProductionBoosts = 2;
    public const int PathCache = 3;
    public const int PathFinderData = 4;

    /// <summary>
    /// Must equal the number of index constants above, because each entity's component array is
    /// sized with it.
    /// </summary>
    public const int TotalComponents = 5;

    public static readonly string[] componentNames = {
        "AggregatedGlobalCartCapacityBoosts",
        "AggregatedGlobalPrestigeBoosts",
        "AggregatedGlobalProductionBoosts",
        "PathCache",
        "PathFinderData"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.AggregatedGlobalCartCapacityBoosts),
        typeof(Code.Features.AggregatedGlobalPrestigeBoosts),
        typeof(Code.Features.AggregatedGlobalProductionBoosts),
        typeof(Code.Features.PathCache),
        typeof(Code.Features.PathFinderData)
    };
}
