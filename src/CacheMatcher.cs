/// <summary>
/// One cached single-component matcher per cache component.
/// </summary>
public sealed class CacheMatcher {

    /// <summary>
    /// Filled on first access and then kept; as a static field it is shared by every CacheContext
    /// instance.
    /// </summary>
    static Entitas.IMatcher<CacheEntity> _matcherAggregatedGlobalCartCapacityBoosts;

    /// <summary>
    /// Returns the same matcher instance on every call, so each GetGroup call with it is given the
    /// same matcher object.
    /// </summary>
    public static Entitas.IMatcher<CacheEntity> AggregatedGlobalCartCapacityBoosts {
        get {
            if (_matcherAggregatedGlobalCartCapacityBoosts == null) {
                // AllOf with a single index matches any entity holding that component. The cast
                // exposes componentNames, which the interface type does not.
                var matcher = (Entitas.Matcher<CacheEntity>)Entitas.Matcher<CacheEntity>.AllOf(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts);
                // Gives the matcher the component names so its ToString shows names instead of
                // bare indices.
                matcher.componentNames = CacheComponentsLookup.componentNames;
                _matcherAggregatedGlobalCartCapacityBoosts = matcher;
            }

            // After the first call, this return is the only step that runs.
            return _matcherAggregatedGlobalCartCapacityBoosts;
        }
    }

    static Entitas.IMatcher<CacheEntity> _matcherAggregatedGlobalPrestigeBoosts;

    public static Entitas.IMatcher<CacheEntity> AggregatedGlobalPrestigeBoosts {
        get {
            if (_matcherAggregatedGlobalPrestigeBoosts == null) {
                // Same lazy pattern as above, for index 1, AggregatedGlobalPrestigeBoosts.
                var matcher = (Entitas.Matcher<CacheEntity>)Entitas.Matcher<CacheEntity>.AllOf(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts);
                matcher.componentNames = CacheComponentsLookup.componentNames;
                _matcherAggregatedGlobalPrestigeBoosts = matcher;
            }

            return _matcherAggregatedGlobalPrestigeBoosts;
        }
    }

    static Entitas.IMatcher<CacheEntity> _matcherAggregatedGlobalProductionBoosts;

    public static Entitas.IMatcher<CacheEntity> AggregatedGlobalProductionBoosts {
        get {
            if (_matcherAggregatedGlobalProductionBoosts == null) {
                // Same lazy pattern, for index 2, the production boosts.
                var matcher = (Entitas.Matcher<CacheEntity>)Entitas.Matcher<CacheEntity>.AllOf(CacheComponentsLookup.AggregatedGlobalProductionBoosts);
                matcher.componentNames = CacheComponentsLookup.componentNames;
                _matcherAggregatedGlobalProductionBoosts = matcher;
            }

            return _matcherAggregatedGlobalProductionBoosts;
        }
    }

    static Entitas.IMatcher<CacheEntity> _matcherPathCache;

    public static Entitas.IMatcher<CacheEntity> PathCache {
        get {
            if (_matcherPathCache == null) {
                // Single-component matcher for index 3; CacheContext.pathCacheEntity uses it to
                // find the one PathCache holder.
                var matcher = (Entitas.Matcher<CacheEntity>)Entitas.Matcher<CacheEntity>.AllOf(CacheComponentsLookup.PathCache);
                matcher.componentNames = CacheComponentsLookup.componentNames;
                _matcherPathCache = matcher;
            }

            return _matcherPathCache;
        }
    }

    static Entitas.IMatcher<CacheEntity> _matcherPathFinderData;

    public static Entitas.IMatcher<CacheEntity> PathFinderData {
        get {
            if (_matcherPathFinderData == null) {
                // Used by CacheContext.pathFinderDataEntity. It matches index 4 alone, so other
                // components on the entity do not affect the match.
                var matcher = (Entitas.Matcher<CacheEntity>)Entitas.Matcher<CacheEntity>.AllOf(CacheComponentsLookup.PathFinderData);
                matcher.componentNames = CacheComponentsLookup.componentNames;
                _matcherPathFinderData = matcher;
            }

            return _matcherPathFinderData;
        }
    }
}
