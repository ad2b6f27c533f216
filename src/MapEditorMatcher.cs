/// <summary>
/// Builds one matcher per map editor component on first access, selecting entities that have that
/// component, and returns the same cached instance on every later access.
/// </summary>
public sealed class MapEditorMatcher {

    static Entitas.IMatcher<MapEditorEntity> _matcherEditorMapData;

    public static Entitas.IMatcher<MapEditorEntity> EditorMapData {
        get {
            if (_matcherEditorMapData == null) {
                var matcher = (Entitas.Matcher<MapEditorEntity>)Entitas.Matcher<MapEditorEntity>.AllOf(MapEditorComponentsLookup.EditorMapData);
                // Copying the names lets the matcher print component names instead of bare
                // indices.
                matcher.componentNames = MapEditorComponentsLookup.componentNames;
                _matcherEditorMapData = matcher;
            }

            return _matcherEditorMapData;
        }
    }

    static Entitas.IMatcher<MapEditorEntity> _matcherSelectedTerrainType;

    public static Entitas.IMatcher<MapEditorEntity> SelectedTerrainType {
        get {
            if (_matcherSelectedTerrainType == null) {
                // Same lazy pattern as EditorMapData, matching on slot 1.
                var matcher = (Entitas.Matcher<MapEditorEntity>)Entitas.Matcher<MapEditorEntity>.AllOf(MapEditorComponentsLookup.SelectedTerrainType);
                matcher.componentNames = MapEditorComponentsLookup.componentNames;
                _matcherSelectedTerrainType = matcher;
            }

            return _matcherSelectedTerrainType;
        }
    }
}
