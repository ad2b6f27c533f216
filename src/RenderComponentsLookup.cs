/// <summary>
/// Fixed slot indices 0 to 4 for the five Render components, with names and types in the same
/// order. Entry i of both arrays must match constant i, and TotalComponents must stay 5.
/// </summary>
public static class RenderComponentsLookup {

    public const int CellElevationCache = 0;
    public const int Position = 1;
    public const int TerrainMap = 2;
    public const int TerrainRenderGrid = 3;
    public const int View = 4;

    public const int TotalComponents = 5;

    public static readonly string[] componentNames = {
        "CellElevationCache",
        "Position",
        "TerrainMap",
        "TerrainRenderGrid",
        "View"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Code.Features.CellElevationCache),
        typeof(Code.Features.Position),
        typeof(Code.Features.TerrainMap),
        typeof(Code.Features.TerrainRenderGrid),
        typeof(Code.Features.View)
    };
}
