namespace Code.Features
{
    /// <summary>
    /// Terrain of a hex; ToString gives mesh names and UI text. Count means "no terrain".
    /// </summary>
    public enum TerrainType
    {
        Grassland,
        Forest,
        Water,
        Swamp,
        Count
    }
}
