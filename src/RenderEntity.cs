/// <summary>
/// Typed accessors for the five Render components on one entity, each backed by its slot index from
/// RenderComponentsLookup. For every component there is a getter, a has-check, Add and Replace
/// methods that take field values, and Remove. A second route lets CreateX hand out a component
/// instance that the caller fills and then passes to the AddX or ReplaceX overload. The
/// value-taking methods build the component through the same CreateComponent call and copy the
/// arguments into its fields, so both routes end in AddComponent or ReplaceComponent on the same
/// slot.
/// </summary>
public sealed class RenderEntity : Entitas.Entity {

    public Code.Features.CellElevationCache cellElevationCache { get { return (Code.Features.CellElevationCache)GetComponent(RenderComponentsLookup.CellElevationCache); } }
    public bool hasCellElevationCache { get { return HasComponent(RenderComponentsLookup.CellElevationCache); } }

    public void AddCellElevationCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, float> newData) {
        var index = RenderComponentsLookup.CellElevationCache;
        // CreateComponent takes an instance from the context's pool for this index when one is
        // free, so it may still hold a dictionary from earlier use; assigning Data before adding
        // overwrites that.
        var component = CreateComponent<Code.Features.CellElevationCache>(index);
        // The dictionary is stored by reference, not copied, so later edits the caller makes to it
        // show through the component without any add or replace notification.
        component.Data = newData;
        // AddComponent throws when the slot is already filled; when the entity may already carry
        // the cache, use ReplaceCellElevationCache instead.
        AddComponent(index, component);
    }

    public void ReplaceCellElevationCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, float> newData) {
        var index = RenderComponentsLookup.CellElevationCache;
        var component = CreateComponent<Code.Features.CellElevationCache>(index);
        component.Data = newData;
        // ReplaceComponent fills the slot whether or not it was empty and returns the displaced
        // instance to the pool. That is why a new component is built here instead of changing Data
        // on the current one.
        ReplaceComponent(index, component);
    }

    public void RemoveCellElevationCache() {
        RemoveComponent(RenderComponentsLookup.CellElevationCache);
    }

    /// <summary>
    /// Hands out a pooled, possibly previously used instance without setting its fields. Fill Data
    /// before passing it to AddCellElevationCache or ReplaceCellElevationCache.
    /// </summary>
    public Code.Features.CellElevationCache CreateCellElevationCache() {
        return CreateComponent<Code.Features.CellElevationCache>(RenderComponentsLookup.CellElevationCache);
    }

    public void AddCellElevationCache(Code.Features.CellElevationCache _component) {
        AddComponent(RenderComponentsLookup.CellElevationCache, _component);
    }

    public void ReplaceCellElevationCache(Code.Features.CellElevationCache _component) {
        ReplaceComponent(RenderComponentsLookup.CellElevationCache, _component);
    }
    
    public Code.Features.Position position { get { return (Code.Features.Position)GetComponent(RenderComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(RenderComponentsLookup.Position); } }

    public void AddPosition(UnityEngine.Vector3 newPos) {
        var index = RenderComponentsLookup.Position;
        var component = CreateComponent<Code.Features.Position>(index);
        // Vector3 is a struct, so the position is copied in, unlike the dictionary and grid
        // components, whose arguments are shared references.
        component.Pos = newPos;
        AddComponent(index, component);
    }

    public void ReplacePosition(UnityEngine.Vector3 newPos) {
        var index = RenderComponentsLookup.Position;
        var component = CreateComponent<Code.Features.Position>(index);
        component.Pos = newPos;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(RenderComponentsLookup.Position);
    }

    public Code.Features.Position CreatePosition() {
        return CreateComponent<Code.Features.Position>(RenderComponentsLookup.Position);
    }

    public void AddPosition(Code.Features.Position _component) {
        AddComponent(RenderComponentsLookup.Position, _component);
    }

    public void ReplacePosition(Code.Features.Position _component) {
        ReplaceComponent(RenderComponentsLookup.Position, _component);
    }

    public Code.Features.TerrainMap terrainMap { get { return (Code.Features.TerrainMap)GetComponent(RenderComponentsLookup.TerrainMap); } }
    public bool hasTerrainMap { get { return HasComponent(RenderComponentsLookup.TerrainMap); } }

    public void AddTerrainMap(Gamelogic.Grids2.GridMap<Gamelogic.Grids2.GridPoint2> newMap) {
        var index = RenderComponentsLookup.TerrainMap;
        var component = CreateComponent<Code.Features.TerrainMap>(index);
        component.Map = newMap;
        AddComponent(index, component);
    }

    public void ReplaceTerrainMap(Gamelogic.Grids2.GridMap<Gamelogic.Grids2.GridPoint2> newMap) {
        var index = RenderComponentsLookup.TerrainMap;
        var component = CreateComponent<Code.Features.TerrainMap>(index);
        component.Map = newMap;
        ReplaceComponent(index, component);
    }

    public void RemoveTerrainMap() {
        RemoveComponent(RenderComponentsLookup.TerrainMap);
    }

    public Code.Features.TerrainMap CreateTerrainMap() {
        return CreateComponent<Code.Features.TerrainMap>(RenderComponentsLookup.TerrainMap);
    }

    public void AddTerrainMap(Code.Features.TerrainMap _component) {
        AddComponent(RenderComponentsLookup.TerrainMap, _component);
    }

    public void ReplaceTerrainMap(Code.Features.TerrainMap _component) {
        ReplaceComponent(RenderComponentsLookup.TerrainMap, _component);
    }

    public Code.Features.TerrainRenderGrid terrainRenderGrid { get { return (Code.Features.TerrainRenderGrid)GetComponent(RenderComponentsLookup.TerrainRenderGrid); } }
    public bool hasTerrainRenderGrid { get { return HasComponent(RenderComponentsLookup.TerrainRenderGrid); } }

    public void AddTerrainRenderGrid(Gamelogic.Grids2.Grid2<Code.HexCell3D> newGrid) {
        var index = RenderComponentsLookup.TerrainRenderGrid;
        var component = CreateComponent<Code.Features.TerrainRenderGrid>(index);
        // Stores the grid reference as given, so this component and any other code that kept the
        // grid share the same object.
        component.Grid = newGrid;
        AddComponent(index, component);
    }

    public void ReplaceTerrainRenderGrid(Gamelogic.Grids2.Grid2<Code.HexCell3D> newGrid) {
        var index = RenderComponentsLookup.TerrainRenderGrid;
        var component = CreateComponent<Code.Features.TerrainRenderGrid>(index);
        component.Grid = newGrid;
        ReplaceComponent(index, component);
    }

    public void RemoveTerrainRenderGrid() {
        RemoveComponent(RenderComponentsLookup.TerrainRenderGrid);
    }

    public Code.Features.TerrainRenderGrid CreateTerrainRenderGrid() {
        return CreateComponent<Code.Features.TerrainRenderGrid>(RenderComponentsLookup.TerrainRenderGrid);
    }

    public void AddTerrainRenderGrid(Code.Features.TerrainRenderGrid _component) {
        AddComponent(RenderComponentsLookup.TerrainRenderGrid, _component);
    }

    public void ReplaceTerrainRenderGrid(Code.Features.TerrainRenderGrid _component) {
        ReplaceComponent(RenderComponentsLookup.TerrainRenderGrid, _component);
    }

    public Code.Features.View view { get { return (Code.Features.View)GetComponent(RenderComponentsLookup.View); } }
    public bool hasView { get { return HasComponent(RenderComponentsLookup.View); } }

    public void AddView(UnityEngine.GameObject newGo) {
        var index = RenderComponentsLookup.View;
        var component = CreateComponent<Code.Features.View>(index);
        // Stores only a reference to the GameObject; nothing in these methods destroys the object
        // itself when the component is removed or replaced.
        component.Go = newGo;
        AddComponent(index, component);
    }

    public void ReplaceView(UnityEngine.GameObject newGo) {
        var index = RenderComponentsLookup.View;
        var component = CreateComponent<Code.Features.View>(index);
        component.Go = newGo;
        ReplaceComponent(index, component);
    }

    public void RemoveView() {
        RemoveComponent(RenderComponentsLookup.View);
    }

    public Code.Features.View CreateView() {
        return CreateComponent<Code.Features.View>(RenderComponentsLookup.View);
    }

    public void AddView(Code.Features.View _component) {
        AddComponent(RenderComponentsLookup.View, _component);
    }

    public void ReplaceView(Code.Features.View _component) {
        ReplaceComponent(RenderComponentsLookup.View, _component);
    }
}
