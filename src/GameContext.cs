/// <summary>
/// Keeps one entity per context for each of several unique components: current time, map version, a
/// prestige production boost flag, terrain data and a grid of terrain entities. Each is found
/// through a group matcher, and its getter expects exactly one matching entity. For each valued
/// component there is a Set method that creates the entity and refuses a second one, a Replace
/// method that updates the existing entity or falls back to Set, and a Remove method that destroys
/// the entity. Callers should check the has-property or use Replace, because Set throws when an
/// entity already exists.
/// </summary>
public sealed class GameContext : Entitas.Context<GameEntity> {

    /// <summary>
    /// The first base argument is the number of component types the context tracks, and entity
    /// creation indices start at zero.
    /// </summary>
    public GameContext() : base(45, 0, new Entitas.ContextInfo("Game", GameComponentsLookup.componentNames, GameComponentsLookup.componentTypes)) {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity matches, so the has-properties below can compare
    /// against null.
    /// </summary>
    public GameEntity currentTimeEntity { get { return GetGroup(GameMatcher.CurrentTime).GetSingleEntity(); } }
    /// <summary>
    /// There is no null guard here, so reading this before any CurrentTime entity exists fails on
    /// the null entity; check hasCurrentTime first.
    /// </summary>
    public Code.Features.CurrentTime currentTime { get { return currentTimeEntity.currentTime; } }
    public bool hasCurrentTime { get { return currentTimeEntity != null; } }

    public GameEntity SetCurrentTime(float newTime) {
        // This check keeps the value unique, because a second entity would make GetSingleEntity in
        // the getter fail.
        if (hasCurrentTime) {
            throw new Entitas.EntitasException("Could not set CurrentTime!\n" + this + " already has an entity with Code.Features.CurrentTime!",
                "You should check if the context already has a currentTimeEntity before setting it or use context.ReplaceCurrentTime().");
        }
        var entity = CreateEntity();
        entity.AddCurrentTime(newTime);
        return entity;
    }

    public void ReplaceCurrentTime(float newTime) {
        var entity = currentTimeEntity;
        if (entity == null) {
            // If no entity exists yet, Replace creates one, so callers can use it without checking
            // hasCurrentTime first.
            entity = SetCurrentTime(newTime);
        } else {
            // An existing entity is updated in place, so references to currentTimeEntity held
            // elsewhere stay valid.
            entity.ReplaceCurrentTime(newTime);
        }
    }

    public void RemoveCurrentTime() {
        DestroyEntity(currentTimeEntity);
    }

    public GameEntity mapVersionEntity { get { return GetGroup(GameMatcher.MapVersion).GetSingleEntity(); } }
    public Code.Features.MapVersion mapVersion { get { return mapVersionEntity.mapVersion; } }
    public bool hasMapVersion { get { return mapVersionEntity != null; } }

    public GameEntity SetMapVersion(int newValue) {
        if (hasMapVersion) {
            throw new Entitas.EntitasException("Could not set MapVersion!\n" + this + " already has an entity with Code.Features.MapVersion!",
                "You should check if the context already has a mapVersionEntity before setting it or use context.ReplaceMapVersion().");
        }
        var entity = CreateEntity();
        entity.AddMapVersion(newValue);
        return entity;
    }

    public void ReplaceMapVersion(int newValue) {
        var entity = mapVersionEntity;
        if (entity == null) {
            entity = SetMapVersion(newValue);
        } else {
            entity.ReplaceMapVersion(newValue);
        }
    }

    public void RemoveMapVersion() {
        DestroyEntity(mapVersionEntity);
    }

    public GameEntity prestigeProductionBoostEntity { get { return GetGroup(GameMatcher.PrestigeProductionBoost).GetSingleEntity(); } }

    /// <summary>
    /// This flag component carries no value, so whether its entity exists is its state.
    /// </summary>
    public bool isPrestigeProductionBoost {
        get { return prestigeProductionBoostEntity != null; }
        set {
            var entity = prestigeProductionBoostEntity;
            // The setter acts only when the requested value differs from the current one. For
            // example, setting true twice creates one entity, and setting false when none exists
            // does nothing.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isPrestigeProductionBoost = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    public GameEntity terrainDataEntity { get { return GetGroup(GameMatcher.TerrainData).GetSingleEntity(); } }
    public Code.Features.TerrainData terrainData { get { return terrainDataEntity.terrainData; } }
    public bool hasTerrainData { get { return terrainDataEntity != null; } }

    public GameEntity SetTerrainData(Gamelogic.Grids2.Grid2<Code.Features.TerrainType> newData, int newRadius) {
        if (hasTerrainData) {
            throw new Entitas.EntitasException("Could not set TerrainData!\n" + this + " already has an entity with Code.Features.TerrainData!",
                "You should check if the context already has a terrainDataEntity before setting it or use context.ReplaceTerrainData().");
        }
        var entity = CreateEntity();
        entity.AddTerrainData(newData, newRadius);
        return entity;
    }

    public void ReplaceTerrainData(Gamelogic.Grids2.Grid2<Code.Features.TerrainType> newData, int newRadius) {
        var entity = terrainDataEntity;
        if (entity == null) {
            // Both the grid and the radius are set together, whether a new entity is created or an
            // existing one is updated.
            entity = SetTerrainData(newData, newRadius);
        } else {
            entity.ReplaceTerrainData(newData, newRadius);
        }
    }

    public void RemoveTerrainData() {
        DestroyEntity(terrainDataEntity);
    }

    public GameEntity terrainEntityGridEntity { get { return GetGroup(GameMatcher.TerrainEntityGrid).GetSingleEntity(); } }
    public Code.Features.TerrainEntityGrid terrainEntityGrid { get { return terrainEntityGridEntity.terrainEntityGrid; } }
    public bool hasTerrainEntityGrid { get { return terrainEntityGridEntity != null; } }

    /// <summary>
    /// The grid holds references to other entities in this context, and this call stores the
    /// reference as given.
    /// </summary>
    public GameEntity SetTerrainEntityGrid(Gamelogic.Grids2.Grid2<GameEntity> newGrid) {
        if (hasTerrainEntityGrid) {
            throw new Entitas.EntitasException("Could not set TerrainEntityGrid!\n" + this + " already has an entity with Code.Features.TerrainEntityGrid!",
                "You should check if the context already has a terrainEntityGridEntity before setting it or use context.ReplaceTerrainEntityGrid().");
        }
        var entity = CreateEntity();
        entity.AddTerrainEntityGrid(newGrid);
        return entity;
    }

    public void ReplaceTerrainEntityGrid(Gamelogic.Grids2.Grid2<GameEntity> newGrid) {
        var entity = terrainEntityGridEntity;
        if (entity == null) {
            entity = SetTerrainEntityGrid(newGrid);
        } else {
            entity.ReplaceTerrainEntityGrid(newGrid);
        }
    }

    public void RemoveTerrainEntityGrid() {
        // Destroying the holder entity removes only the grid component's owner, not the entities
        // referenced inside the grid.
        DestroyEntity(terrainEntityGridEntity);
    }
}
