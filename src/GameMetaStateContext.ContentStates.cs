/*
 * Adds singleton accessors to GameMetaStateContext for two content-tracking components. One maps
 * building and terrain types to content locks; the other maps building types to booleans. For each
 * component, a group lookup finds the single entity that holds it. Set creates that entity and
 * refuses to run if it already exists. Replace updates the existing entity or falls back to Set.
 * Remove destroys the holding entity.
 */
using System.Collections.Generic;

using Entitas;

using Code.Features.LoadSave;
using Code.Features.Quests;

public sealed partial class GameMetaStateContext
{
    /// <summary>
    /// GetSingleEntity returns null when the group is empty and throws if more than one entity
    /// matches. The Set guard keeps the count at zero or one.
    /// </summary>
    public GameMetaStateEntity contentLockStateEntity { get { return GetGroup(GameMetaStateMatcher.ContentLockState).GetSingleEntity(); } }
    /// <summary>
    /// Reads through the entity, so with no holder this dereferences null. Check
    /// hasContentLockState first.
    /// </summary>
    public Code.Features.ContentLockState contentLockState { get { return contentLockStateEntity.contentLockState; } }
    public bool hasContentLockState { get { return contentLockStateEntity != null; } }

    public GameMetaStateEntity SetContentLockState(Dictionary<Code.Features.BuildingType, Code.Features.ContentLock> newLockState, Dictionary<Code.Features.TerrainType, Code.Features.ContentLock> newTerrainState)
    {
        if (hasContentLockState)
        {
            // Throws instead of replacing, so calling Set twice fails on the second call.
            // ReplaceContentLockState avoids that failure.
            throw new EntitasException("Could not set ContentLockState!\n" + this + " already has an entity with Code.Features.ContentLockState!",
                "You should check if the context already has a contentLockStateEntity before setting it or use context.ReplaceContentLockState().");
        }
        var entity = CreateEntity();
        entity.AddContentLockState(newLockState, newTerrainState);
        return entity;
    }

    public void ReplaceContentLockState(Dictionary<Code.Features.BuildingType, Code.Features.ContentLock> newLockState, Dictionary<Code.Features.TerrainType, Code.Features.ContentLock> newTerrainState)
    {
        var entity = contentLockStateEntity;
        if (entity == null)
        {
            // When no holder exists, Replace becomes Set. The has-check inside Set cannot fire
            // here because the entity was just found to be null.
            entity = SetContentLockState(newLockState, newTerrainState);
        }
        else
        {
            entity.ReplaceContentLockState(newLockState, newTerrainState);
        }
    }

    public void RemoveContentLockState()
    {
        // Removing destroys the whole holder entity, not only its component.
        DestroyEntity(contentLockStateEntity);
    }

    public GameMetaStateEntity contentNotYetSeenStateEntity { get { return GetGroup(GameMetaStateMatcher.ContentNotYetSeenState).GetSingleEntity(); } }
    public Code.Features.ContentNotYetSeenState contentNotYetSeenState { get { return contentNotYetSeenStateEntity.contentNotYetSeenState; } }
    public bool hasContentNotYetSeenState { get { return contentNotYetSeenStateEntity != null; } }

    public GameMetaStateEntity SetContentNotYetSeenState(Dictionary<Code.Features.BuildingType, bool> newBuildingState)
    {
        if (hasContentNotYetSeenState)
        {
            throw new EntitasException("Could not set ContentNotYetSeenState!\n" + this + " already has an entity with Code.Features.ContentNotYetSeenState!",
                "You should check if the context already has a contentNotYetSeenStateEntity before setting it or use context.ReplaceContentNotYetSeenState().");
        }
        var entity = CreateEntity();
        entity.AddContentNotYetSeenState(newBuildingState);
        return entity;
    }

    public void ReplaceContentNotYetSeenState(Dictionary<Code.Features.BuildingType, bool> newBuildingState)
    {
        var entity = contentNotYetSeenStateEntity;
        if (entity == null)
        {
            entity = SetContentNotYetSeenState(newBuildingState);
        }
        else
        {
            entity.ReplaceContentNotYetSeenState(newBuildingState);
        }
    }

    public void RemoveContentNotYetSeenState()
    {
        DestroyEntity(contentNotYetSeenStateEntity);
    }
}
