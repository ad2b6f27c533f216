/// <summary>
/// Gives the two map editor components slot indices 0 and 1, with names and types listed in that
/// same index order.
/// </summary>
public static class MapEditorComponentsLookup {

    public const int EditorMapData = 0;
    public const int SelectedTerrainType = 1;

    public const int TotalComponents = 2;

    public static readonly string[] componentNames = {
        "EditorMapData",
        "SelectedTerrainType"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Systems.Input.EditorMapData),
        typeof(Code.Systems.Input.SelectedTerrainType)
    };
}
