/// <summary>
/// Creates the ResourceCollectors context and gives it context-wide access to three unique
/// components: a schedule-dirty flag, the waiting-collectors table and the transport commitment.
/// Each is held by its own entity, found through the ResourceCollectorsMatcher group for that
/// component. The flag is toggled through a boolean property that creates or destroys a holder
/// entity. The two data components follow the Set, Replace and Remove pattern, where Set refuses a
/// second holder and Replace falls back to Set.
/// </summary>
public sealed class ResourceCollectorsContext : Entitas.Context<ResourceCollectorsEntity> {

    public ResourceCollectorsContext()
        : base(ResourceCollectorsComponentsLookup.TotalComponents,
               0,
               new Entitas.ContextInfo(
                   "ResourceCollectors",
                   ResourceCollectorsComponentsLookup.componentNames,
                   ResourceCollectorsComponentsLookup.componentTypes)) {
    }

    /// <summary>
    /// GetSingleEntity gives null when no entity has the flag and throws when several do, so the
    /// flag must sit on at most one entity of this context.
    /// </summary>
    public ResourceCollectorsEntity resourceCollectionScheduleDirtyEntity { get { return GetGroup(ResourceCollectorsMatcher.ResourceCollectionScheduleDirty).GetSingleEntity(); } }
    public bool isResourceCollectionScheduleDirty {
        get { return resourceCollectionScheduleDirtyEntity != null; }
        set {
            var entity = resourceCollectionScheduleDirtyEntity;
            // Acts only when the requested value differs from the current one. Setting true twice
            // therefore creates just one entity, and setting false with no holder does nothing.
            if (value != (entity != null)) {
                if (value) {
                    // A fresh entity is created to carry the flag, so the flag set here goes on an
                    // entity of its own rather than on one holding other components.
                    CreateEntity().isResourceCollectionScheduleDirty = true;
                } else {
                    // Destroying the holder clears the flag; the whole entity goes, including any
                    // other component added to it.
                    DestroyEntity(entity);
                }
            }
        }
    }

    public ResourceCollectorsEntity resourceCollectorsWaitingEntity { get { return GetGroup(ResourceCollectorsMatcher.ResourceCollectorsWaiting).GetSingleEntity(); } }
    public Code.Features.ResourceCollectorsWaiting resourceCollectorsWaiting { get { return resourceCollectorsWaitingEntity.resourceCollectorsWaiting; } }
    public bool hasResourceCollectorsWaiting { get { return resourceCollectorsWaitingEntity != null; } }

    /// <summary>
    /// Throws instead of overwriting when a holder already exists; ReplaceResourceCollectorsWaiting
    /// is the call that works either way.
    /// </summary>
    public ResourceCollectorsEntity SetResourceCollectorsWaiting(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<int>> newWaitingCollectors) {
        if (hasResourceCollectorsWaiting) {
            throw new Entitas.EntitasException("Could not set ResourceCollectorsWaiting!\n" + this + " already has an entity with Code.Features.ResourceCollectorsWaiting!",
                "You should check if the context already has a resourceCollectorsWaitingEntity before setting it or use context.ReplaceResourceCollectorsWaiting().");
        }
        var entity = CreateEntity();
        entity.AddResourceCollectorsWaiting(newWaitingCollectors);
        return entity;
    }

    public void ReplaceResourceCollectorsWaiting(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<int>> newWaitingCollectors) {
        var entity = resourceCollectorsWaitingEntity;
        if (entity == null) {
            entity = SetResourceCollectorsWaiting(newWaitingCollectors);
        } else {
            entity.ReplaceResourceCollectorsWaiting(newWaitingCollectors);
        }
    }

    public void RemoveResourceCollectorsWaiting() {
        DestroyEntity(resourceCollectorsWaitingEntity);
    }

    public ResourceCollectorsEntity resourceTransportCommitmentEntity { get { return GetGroup(ResourceCollectorsMatcher.ResourceTransportCommitment).GetSingleEntity(); } }
    /// <summary>
    /// Reads through the holder entity with no null check, so test hasResourceTransportCommitment
    /// first when the commitment may not exist yet.
    /// </summary>
    public Code.Features.ResourceTransportCommitment resourceTransportCommitment { get { return resourceTransportCommitmentEntity.resourceTransportCommitment; } }
    public bool hasResourceTransportCommitment { get { return resourceTransportCommitmentEntity != null; } }

    public ResourceCollectorsEntity SetResourceTransportCommitment(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerProducer, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerStorage) {
        if (hasResourceTransportCommitment) {
            throw new Entitas.EntitasException("Could not set ResourceTransportCommitment!\n" + this + " already has an entity with Code.Features.ResourceTransportCommitment!",
                "You should check if the context already has a resourceTransportCommitmentEntity before setting it or use context.ReplaceResourceTransportCommitment().");
        }
        var entity = CreateEntity();
        entity.AddResourceTransportCommitment(newAmountPerSecondPerProducer, newAmountPerSecondPerStorage);
        return entity;
    }

    public void ReplaceResourceTransportCommitment(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerProducer, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerStorage) {
        var entity = resourceTransportCommitmentEntity;
        if (entity == null) {
            // Both dictionaries are passed on together. On first use this creates the holder
            // entity; on later calls it swaps the component on that same entity.
            entity = SetResourceTransportCommitment(newAmountPerSecondPerProducer, newAmountPerSecondPerStorage);
        } else {
            entity.ReplaceResourceTransportCommitment(newAmountPerSecondPerProducer, newAmountPerSecondPerStorage);
        }
    }

    public void RemoveResourceTransportCommitment() {
        DestroyEntity(resourceTransportCommitmentEntity);
    }
}
