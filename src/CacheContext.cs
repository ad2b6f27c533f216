/// <summary>
/// Derived data rebuilt at run time (path finding, aggregated boosts); each component lives on at most one entity.
/// </summary>
public sealed partial class CacheContext : Entitas.Context<CacheEntity> {

    /// <summary>
    /// Passes the component count, 0 as the first creation index, and a ContextInfo built from
    /// CacheComponentsLookup's names and types, so error messages and debug views show component
    /// names rather than indices.
    /// </summary>
    public CacheContext()
        : base(
            CacheComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Cache",
                CacheComponentsLookup.componentNames,
                CacheComponentsLookup.componentTypes
            )
        ) {
    }

    /// <summary>
    /// Null when no entity has AggregatedGlobalCartCapacityBoosts; throws when more than one has.
    /// </summary>
    public CacheEntity aggregatedGlobalCartCapacityBoostsEntity { get { return GetGroup(CacheMatcher.AggregatedGlobalCartCapacityBoosts).GetSingleEntity(); } }
    /// <summary>
    /// Reads through the entity property, so it runs the group lookup on every access. With no
    /// holder entity this throws a NullReferenceException, so check
    /// hasAggregatedGlobalCartCapacityBoosts first.
    /// </summary>
    public Code.Features.AggregatedGlobalCartCapacityBoosts aggregatedGlobalCartCapacityBoosts { get { return aggregatedGlobalCartCapacityBoostsEntity.aggregatedGlobalCartCapacityBoosts; } }
    /// <summary>
    /// Runs the same group lookup. It is true only for exactly one holder, because two holders make
    /// GetSingleEntity throw instead of returning.
    /// </summary>
    public bool hasAggregatedGlobalCartCapacityBoosts { get { return aggregatedGlobalCartCapacityBoostsEntity != null; } }

    /// <summary>
    /// Creates a fresh entity for the component and returns it, so the caller can attach further
    /// components to the same entity.
    /// </summary>
    public CacheEntity SetAggregatedGlobalCartCapacityBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, float newGlobalMultipliers) {
        // Guards the one-holder rule: a second holder would make every later lookup through
        // GetSingleEntity throw.
        if (hasAggregatedGlobalCartCapacityBoosts) {
            throw new Entitas.EntitasException("Could not set AggregatedGlobalCartCapacityBoosts!\n" + this + " already has an entity with Code.Features.AggregatedGlobalCartCapacityBoosts!",
                "You should check if the context already has a aggregatedGlobalCartCapacityBoostsEntity before setting it or use context.ReplaceAggregatedGlobalCartCapacityBoosts().");
        }
        // The component is added right after creation, so groups built on this matcher pick up the
        // entity when the add event fires.
        var entity = CreateEntity();
        entity.AddAggregatedGlobalCartCapacityBoosts(newBuildingMultipliers, newGlobalMultipliers);
        return entity;
    }

    /// <summary>
    /// Works as an upsert, so callers need not check first. For example, on an empty context the
    /// first call goes to Set; a second call replaces the component in place and the holder count
    /// stays at one.
    /// </summary>
    public void ReplaceAggregatedGlobalCartCapacityBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, float newGlobalMultipliers) {
        var entity = aggregatedGlobalCartCapacityBoostsEntity;
        if (entity == null) {
            entity = SetAggregatedGlobalCartCapacityBoosts(newBuildingMultipliers, newGlobalMultipliers);
        } else {
            // Replacing on the existing entity keeps that entity, so groups see an update rather
            // than a removal followed by an add.
            entity.ReplaceAggregatedGlobalCartCapacityBoosts(newBuildingMultipliers, newGlobalMultipliers);
        }
    }

    /// <summary>
    /// Destroys the whole holder entity, not only the component, so any other component on it goes
    /// too. A later Set starts from a new entity.
    /// </summary>
    public void RemoveAggregatedGlobalCartCapacityBoosts() {
        DestroyEntity(aggregatedGlobalCartCapacityBoostsEntity);
    }

    /// <summary>
    /// Null when no entity has AggregatedGlobalPrestigeBoosts; throws when more than one has.
    /// </summary>
    public CacheEntity aggregatedGlobalPrestigeBoostsEntity { get { return GetGroup(CacheMatcher.AggregatedGlobalPrestigeBoosts).GetSingleEntity(); } }
    /// <summary>
    /// Same precondition as the other singleton accessors: it needs exactly one holder entity, or
    /// the access throws.
    /// </summary>
    public Code.Features.AggregatedGlobalPrestigeBoosts aggregatedGlobalPrestigeBoosts { get { return aggregatedGlobalPrestigeBoostsEntity.aggregatedGlobalPrestigeBoosts; } }
    public bool hasAggregatedGlobalPrestigeBoosts { get { return aggregatedGlobalPrestigeBoostsEntity != null; } }

    /// <summary>
    /// Takes a single float; unlike the cart capacity and production boosts, this component has no
    /// per-building table.
    /// </summary>
    public CacheEntity SetAggregatedGlobalPrestigeBoosts(float newGlobalMultipliers) {
        if (hasAggregatedGlobalPrestigeBoosts) {
            throw new Entitas.EntitasException("Could not set AggregatedGlobalPrestigeBoosts!\n" + this + " already has an entity with Code.Features.AggregatedGlobalPrestigeBoosts!",
                "You should check if the context already has a aggregatedGlobalPrestigeBoostsEntity before setting it or use context.ReplaceAggregatedGlobalPrestigeBoosts().");
        }
        var entity = CreateEntity();
        entity.AddAggregatedGlobalPrestigeBoosts(newGlobalMultipliers);
        return entity;
    }

    /// <summary>
    /// Upsert like ReplaceAggregatedGlobalCartCapacityBoosts: it calls Set on the first call and
    /// replaces in place afterwards.
    /// </summary>
    public void ReplaceAggregatedGlobalPrestigeBoosts(float newGlobalMultipliers) {
        var entity = aggregatedGlobalPrestigeBoostsEntity;
        if (entity == null) {
            entity = SetAggregatedGlobalPrestigeBoosts(newGlobalMultipliers);
        } else {
            entity.ReplaceAggregatedGlobalPrestigeBoosts(newGlobalMultipliers);
        }
    }

    public void RemoveAggregatedGlobalPrestigeBoosts() {
        DestroyEntity(aggregatedGlobalPrestigeBoostsEntity);
    }

    /// <summary>
    /// Null when no entity has AggregatedGlobalProductionBoosts; throws when more than one has.
    /// </summary>
    public CacheEntity aggregatedGlobalProductionBoostsEntity { get { return GetGroup(CacheMatcher.AggregatedGlobalProductionBoosts).GetSingleEntity(); } }
    public Code.Features.AggregatedGlobalProductionBoosts aggregatedGlobalProductionBoosts { get { return aggregatedGlobalProductionBoostsEntity.aggregatedGlobalProductionBoosts; } }
    public bool hasAggregatedGlobalProductionBoosts { get { return aggregatedGlobalProductionBoostsEntity != null; } }

    /// <summary>
    /// The dictionary and list are stored by reference, not copied, so later changes the caller
    /// makes to them show through the cached component.
    /// </summary>
    public CacheEntity SetAggregatedGlobalProductionBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, System.Collections.Generic.List<float> newResourceMultipliers, float newGlobalMultipliers) {
        if (hasAggregatedGlobalProductionBoosts) {
            throw new Entitas.EntitasException("Could not set AggregatedGlobalProductionBoosts!\n" + this + " already has an entity with Code.Features.AggregatedGlobalProductionBoosts!",
                "You should check if the context already has a aggregatedGlobalProductionBoostsEntity before setting it or use context.ReplaceAggregatedGlobalProductionBoosts().");
        }
        var entity = CreateEntity();
        entity.AddAggregatedGlobalProductionBoosts(newBuildingMultipliers, newResourceMultipliers, newGlobalMultipliers);
        return entity;
    }

    /// <summary>
    /// Upserts all three values together; this method cannot replace one field on its own.
    /// </summary>
    public void ReplaceAggregatedGlobalProductionBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, System.Collections.Generic.List<float> newResourceMultipliers, float newGlobalMultipliers) {
        var entity = aggregatedGlobalProductionBoostsEntity;
        if (entity == null) {
            entity = SetAggregatedGlobalProductionBoosts(newBuildingMultipliers, newResourceMultipliers, newGlobalMultipliers);
        } else {
            entity.ReplaceAggregatedGlobalProductionBoosts(newBuildingMultipliers, newResourceMultipliers, newGlobalMultipliers);
        }
    }

    public void RemoveAggregatedGlobalProductionBoosts() {
        DestroyEntity(aggregatedGlobalProductionBoostsEntity);
    }

    /// <summary>
    /// Null when no entity has PathCache; throws when more than one has.
    /// </summary>
    public CacheEntity pathCacheEntity { get { return GetGroup(CacheMatcher.PathCache).GetSingleEntity(); } }
    public Code.Features.PathCache pathCache { get { return pathCacheEntity.pathCache; } }
    public bool hasPathCache { get { return pathCacheEntity != null; } }

    /// <summary>
    /// newData maps a grid point to a second map from grid point to a list of grid points. It is
    /// kept by reference, like every collection handed to these setters.
    /// </summary>
    public CacheEntity SetPathCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2>>> newData, bool newIsCleared) {
        if (hasPathCache) {
            throw new Entitas.EntitasException("Could not set PathCache!\n" + this + " already has an entity with Code.Features.PathCache!",
                "You should check if the context already has a pathCacheEntity before setting it or use context.ReplacePathCache().");
        }
        var entity = CreateEntity();
        entity.AddPathCache(newData, newIsCleared);
        return entity;
    }

    /// <summary>
    /// Every call puts a new component instance on the entity, even when newData is the same
    /// dictionary, so replace listeners fire on each call.
    /// </summary>
    public void ReplacePathCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2>>> newData, bool newIsCleared) {
        var entity = pathCacheEntity;
        if (entity == null) {
            entity = SetPathCache(newData, newIsCleared);
        } else {
            entity.ReplacePathCache(newData, newIsCleared);
        }
    }

    public void RemovePathCache() {
        DestroyEntity(pathCacheEntity);
    }

    /// <summary>
    /// Null when no entity has PathFinderData; throws when more than one has.
    /// </summary>
    public CacheEntity pathFinderDataEntity { get { return GetGroup(CacheMatcher.PathFinderData).GetSingleEntity(); } }
    /// <summary>
    /// Throws when no single PathFinderData holder exists, like the other value accessors.
    /// </summary>
    public Code.Features.PathFinderData pathFinderData { get { return pathFinderDataEntity.pathFinderData; } }
    public bool hasPathFinderData { get { return pathFinderDataEntity != null; } }

    /// <summary>
    /// Holds two delegates and a PathFinderContext. The delegates are stored here, not invoked, so
    /// whatever they capture stays alive as long as the cache entity does.
    /// </summary>
    public CacheEntity SetPathFinderData(System.Func<Gamelogic.Grids2.GridPoint2, bool> newIsAccessible, System.Func<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.IEnumerable<Gamelogic.Grids2.GridPoint2>> newGetOrthogonalNeighbors, Code.Features.PathFinderContext<Gamelogic.Grids2.GridPoint2> newPathFinderContext) {
        if (hasPathFinderData) {
            throw new Entitas.EntitasException("Could not set PathFinderData!\n" + this + " already has an entity with Code.Features.PathFinderData!",
                "You should check if the context already has a pathFinderDataEntity before setting it or use context.ReplacePathFinderData().");
        }
        var entity = CreateEntity();
        entity.AddPathFinderData(newIsAccessible, newGetOrthogonalNeighbors, newPathFinderContext);
        return entity;
    }

    /// <summary>
    /// Upserts the path-finding inputs. Replacing swaps all three at once, so a new accessibility
    /// test is never paired with an old neighbour function.
    /// </summary>
    public void ReplacePathFinderData(System.Func<Gamelogic.Grids2.GridPoint2, bool> newIsAccessible, System.Func<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.IEnumerable<Gamelogic.Grids2.GridPoint2>> newGetOrthogonalNeighbors, Code.Features.PathFinderContext<Gamelogic.Grids2.GridPoint2> newPathFinderContext) {
        var entity = pathFinderDataEntity;
        if (entity == null) {
            entity = SetPathFinderData(newIsAccessible, newGetOrthogonalNeighbors, newPathFinderContext);
        } else {
            entity.ReplacePathFinderData(newIsAccessible, newGetOrthogonalNeighbors, newPathFinderContext);
        }
    }

    /// <summary>
    /// Like the other Remove methods, this destroys the holder entity; setting the component again
    /// afterwards creates a new one.
    /// </summary>
    public void RemovePathFinderData() {
        DestroyEntity(pathFinderDataEntity);
    }
}
