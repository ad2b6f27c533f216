/// <summary>
/// Lazily built single-component matchers for the Render context, one per component index. Each
/// property creates an AllOf matcher on first read, gives it the component name table so its text
/// form shows names rather than bare indices, and caches it in a static field. Later reads return
/// the same instance. RenderContext passes these matchers to GetGroup to find its unique holder
/// entities, so every such lookup uses the same matcher object.
/// </summary>
public sealed class RenderMatcher {

    static Entitas.IMatcher<RenderEntity> _matcherCellElevationCache;

    public static Entitas.IMatcher<RenderEntity> CellElevationCache {
        get {
            if (_matcherCellElevationCache == null) {
                // AllOf with one index matches every entity that has that component, whatever
                // other components it carries. The cast to the concrete Matcher type is needed to
                // set componentNames.
                var matcher = (Entitas.Matcher<RenderEntity>)Entitas.Matcher<RenderEntity>.AllOf(RenderComponentsLookup.CellElevationCache);
                matcher.componentNames = RenderComponentsLookup.componentNames;
                _matcherCellElevationCache = matcher;
            }

            return _matcherCellElevationCache;
        }
    }

    static Entitas.IMatcher<RenderEntity> _matcherPosition;

    public static Entitas.IMatcher<RenderEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<RenderEntity>)Entitas.Matcher<RenderEntity>.AllOf(RenderComponentsLookup.Position);
                matcher.componentNames = RenderComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    static Entitas.IMatcher<RenderEntity> _matcherTerrainMap;

    public static Entitas.IMatcher<RenderEntity> TerrainMap {
        get {
            if (_matcherTerrainMap == null) {
                var matcher = (Entitas.Matcher<RenderEntity>)Entitas.Matcher<RenderEntity>.AllOf(RenderComponentsLookup.TerrainMap);
                matcher.componentNames = RenderComponentsLookup.componentNames;
                _matcherTerrainMap = matcher;
            }

            return _matcherTerrainMap;
        }
    }

    static Entitas.IMatcher<RenderEntity> _matcherTerrainRenderGrid;

    public static Entitas.IMatcher<RenderEntity> TerrainRenderGrid {
        get {
            if (_matcherTerrainRenderGrid == null) {
                var matcher = (Entitas.Matcher<RenderEntity>)Entitas.Matcher<RenderEntity>.AllOf(RenderComponentsLookup.TerrainRenderGrid);
                matcher.componentNames = RenderComponentsLookup.componentNames;
                _matcherTerrainRenderGrid = matcher;
            }

            return _matcherTerrainRenderGrid;
        }
    }

    static Entitas.IMatcher<RenderEntity> _matcherView;

    public static Entitas.IMatcher<RenderEntity> View {
        get {
            if (_matcherView == null) {
                var matcher = (Entitas.Matcher<RenderEntity>)Entitas.Matcher<RenderEntity>.AllOf(RenderComponentsLookup.View);
                // The names come from the Render table, so a printed matcher shows "View" for
                // index 4 instead of the bare number.
                matcher.componentNames = RenderComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }
}
