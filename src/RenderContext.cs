/// <summary>
/// Creates the Render context and adds context-wide accessors for three components treated as
/// unique: CellElevationCache, TerrainMap and TerrainRenderGrid. Each one lives on its own holder
/// entity, found through a group built from the matching RenderMatcher entry. Set creates that
/// entity, Replace updates it or falls back to Set, and Remove destroys it. Position and View get
/// no such accessors here and stay per-entity components reached through RenderEntity.
/// </summary>
public sealed class RenderContext : Entitas.Context<RenderEntity> {

    public RenderContext()
        : base(RenderComponentsLookup.TotalComponents,
               0,
               new Entitas.ContextInfo(
                   "Render",
                   RenderComponentsLookup.componentNames,
                   RenderComponentsLookup.componentTypes)) {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity has the component and throws when more than one
    /// does. The getter and hasCellElevationCache therefore rely on at most one holder existing,
    /// and adding the component by hand to a second entity breaks both.
    /// </summary>
    public RenderEntity cellElevationCacheEntity { get { return GetGroup(RenderMatcher.CellElevationCache).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the holder entity with no check, so read hasCellElevationCache first when the
    /// cache may be absent.
    /// </summary>
    public Code.Features.CellElevationCache cellElevationCache { get { return cellElevationCacheEntity.cellElevationCache; } }
    public bool hasCellElevationCache { get { return cellElevationCacheEntity != null; } }

    /// <summary>
    /// Fails rather than overwriting, which keeps the single-holder rule that the getters above
    /// depend on.
    /// </summary>
    public RenderEntity SetCellElevationCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, float> newData) {
        if (hasCellElevationCache) {
            throw new Entitas.EntitasException("Could not set CellElevationCache!\n" + this + " already has an entity with Code.Features.CellElevationCache!",
                "You should check if the context already has a cellElevationCacheEntity before setting it or use context.ReplaceCellElevationCache().");
        }
        var entity = CreateEntity();
        entity.AddCellElevationCache(newData);
        return entity;
    }

    public void ReplaceCellElevationCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, float> newData) {
        var entity = cellElevationCacheEntity;
        if (entity == null) {
            // Falls back to Set when no holder exists, so Replace works whether or not the cache
            // was created before. A first call with dictionary D creates an entity holding D; a
            // second call swaps a fresh component onto that same entity.
            entity = SetCellElevationCache(newData);
        } else {
            entity.ReplaceCellElevationCache(newData);
        }
    }

    public void RemoveCellElevationCache() {
        // Destroys the whole holder entity rather than removing one component, so anything else
        // added to that entity is lost too.
        DestroyEntity(cellElevationCacheEntity);
    }

    public RenderEntity terrainMapEntity { get { return GetGroup(RenderMatcher.TerrainMap).GetSingleEntity(); } }
    public Code.Features.TerrainMap terrainMap { get { return terrainMapEntity.terrainMap; } }
    public bool hasTerrainMap { get { return terrainMapEntity != null; } }

    public RenderEntity SetTerrainMap(Gamelogic.Grids2.GridMap<Gamelogic.Grids2.GridPoint2> newMap) {
        if (hasTerrainMap) {
            throw new Entitas.EntitasException("Could not set TerrainMap!\n" + this + " already has an entity with Code.Features.TerrainMap!",
                "You should check if the context already has a terrainMapEntity before setting it or use context.ReplaceTerrainMap().");
        }
        var entity = CreateEntity();
        entity.AddTerrainMap(newMap);
        return entity;
    }

    public void ReplaceTerrainMap(Gamelogic.Grids2.GridMap<Gamelogic.Grids2.GridPoint2> newMap) {
        var entity = terrainMapEntity;
        if (entity == null) {
            // Uses the same fallback as the elevation cache: the map's holder entity is created on
            // first use and reused afterwards.
            entity = SetTerrainMap(newMap);
        } else {
            entity.ReplaceTerrainMap(newMap);
        }
    }

    public void RemoveTerrainMap() {
        DestroyEntity(terrainMapEntity);
    }

    public RenderEntity terrainRenderGridEntity { get { return GetGroup(RenderMatcher.TerrainRenderGrid).GetSingleEntity(); } }
    public Code.Features.TerrainRenderGrid terrainRenderGrid { get { return terrainRenderGridEntity.terrainRenderGrid; } }
    public bool hasTerrainRenderGrid { get { return terrainRenderGridEntity != null; } }

    public RenderEntity SetTerrainRenderGrid(Gamelogic.Grids2.Grid2<Code.HexCell3D> newGrid) {
        if (hasTerrainRenderGrid) {
            throw new Entitas.EntitasException("Could not set TerrainRenderGrid!\n" + this + " already has an entity with Code.Features.TerrainRenderGrid!",
                "You should check if the context already has a terrainRenderGridEntity before setting it or use context.ReplaceTerrainRenderGrid().");
        }
        var entity = CreateEntity();
        entity.AddTerrainRenderGrid(newGrid);
        return entity;
    }

    public void ReplaceTerrainRenderGrid(Gamelogic.Grids2.Grid2<Code.HexCell3D> newGrid) {
        var entity = terrainRenderGridEntity;
        if (entity == null) {
            entity = SetTerrainRenderGrid(newGrid);
        } else {
            entity.ReplaceTerrainRenderGrid(newGrid);
        }
    }

    public void RemoveTerrainRenderGrid() {
        DestroyEntity(terrainRenderGridEntity);
    }
}
