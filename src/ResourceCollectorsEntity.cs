/// <summary>
/// Typed access to the ResourceCollectors components on one entity, indexed through
/// ResourceCollectorsComponentsLookup. The schedule-dirty component carries no data and is exposed
/// as a boolean that adds or removes one shared instance. The waiting-collectors and
/// transport-commitment components get getters, has-checks, and Add, Replace and Remove methods
/// that build pooled instances. They also get CreateX overloads for callers that fill a component
/// themselves.
/// </summary>
public sealed class ResourceCollectorsEntity : Entitas.Entity {

    /// <summary>
    /// One instance is shared by every entity carrying the flag, since the flag has no per-entity
    /// data; any state stored on it would be visible from every flagged entity.
    /// </summary>
    static readonly Code.Features.ResourceCollectionScheduleDirty resourceCollectionScheduleDirtyComponent = new Code.Features.ResourceCollectionScheduleDirty();

    public bool isResourceCollectionScheduleDirty {
        get { return HasComponent(ResourceCollectorsComponentsLookup.ResourceCollectionScheduleDirty); }
        set {
            // The comparison makes the setter idempotent. AddComponent on a filled slot and
            // RemoveComponent on an empty one are errors in Entitas, so setting the current value
            // again must do nothing.
            if (value != isResourceCollectionScheduleDirty) {
                if (value) {
                    AddComponent(ResourceCollectorsComponentsLookup.ResourceCollectionScheduleDirty, resourceCollectionScheduleDirtyComponent);
                } else {
                    RemoveComponent(ResourceCollectorsComponentsLookup.ResourceCollectionScheduleDirty);
                }
            }
        }
    }

    public Code.Features.ResourceCollectorsWaiting resourceCollectorsWaiting { get { return (Code.Features.ResourceCollectorsWaiting)GetComponent(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting); } }
    public bool hasResourceCollectorsWaiting { get { return HasComponent(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting); } }

    public void AddResourceCollectorsWaiting(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<int>> newWaitingCollectors) {
        var index = ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting;
        // The pooled instance may carry a dictionary from an earlier use; it is overwritten before
        // the component is attached.
        var component = CreateComponent<Code.Features.ResourceCollectorsWaiting>(index);
        // The dictionary and its lists are stored by reference, so changing a list in place alters
        // the component without any replace notification. Call Replace when groups and listeners
        // need to see the change.
        component.WaitingCollectors = newWaitingCollectors;
        AddComponent(index, component);
    }

    public void ReplaceResourceCollectorsWaiting(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<int>> newWaitingCollectors) {
        var index = ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting;
        var component = CreateComponent<Code.Features.ResourceCollectorsWaiting>(index);
        component.WaitingCollectors = newWaitingCollectors;
        // Builds a new component instead of editing the held one, because ReplaceComponent returns
        // the displaced instance to the pool. It also adds the component when the slot is empty.
        ReplaceComponent(index, component);
    }

    public void RemoveResourceCollectorsWaiting() {
        RemoveComponent(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting);
    }

    /// <summary>
    /// The returned instance may hold a dictionary from a previous use; set WaitingCollectors
    /// before passing it to AddResourceCollectorsWaiting.
    /// </summary>
    public Code.Features.ResourceCollectorsWaiting CreateResourceCollectorsWaiting() {
        return CreateComponent<Code.Features.ResourceCollectorsWaiting>(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting);
    }

    public void AddResourceCollectorsWaiting(Code.Features.ResourceCollectorsWaiting _component) {
        AddComponent(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting, _component);
    }

    public void ReplaceResourceCollectorsWaiting(Code.Features.ResourceCollectorsWaiting _component) {
        ReplaceComponent(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting, _component);
    }

    public Code.Features.ResourceTransportCommitment resourceTransportCommitment { get { return (Code.Features.ResourceTransportCommitment)GetComponent(ResourceCollectorsComponentsLookup.ResourceTransportCommitment); } }
    public bool hasResourceTransportCommitment { get { return HasComponent(ResourceCollectorsComponentsLookup.ResourceTransportCommitment); } }

    public void AddResourceTransportCommitment(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerProducer, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerStorage) {
        var index = ResourceCollectorsComponentsLookup.ResourceTransportCommitment;
        // Both dictionaries go into one component, so they are always replaced together. To change
        // one, pass the current other dictionary along with the new one.
        var component = CreateComponent<Code.Features.ResourceTransportCommitment>(index);
        component.AmountPerSecondPerProducer = newAmountPerSecondPerProducer;
        component.AmountPerSecondPerStorage = newAmountPerSecondPerStorage;
        AddComponent(index, component);
    }

    public void ReplaceResourceTransportCommitment(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerProducer, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, double> newAmountPerSecondPerStorage) {
        var index = ResourceCollectorsComponentsLookup.ResourceTransportCommitment;
        var component = CreateComponent<Code.Features.ResourceTransportCommitment>(index);
        component.AmountPerSecondPerProducer = newAmountPerSecondPerProducer;
        component.AmountPerSecondPerStorage = newAmountPerSecondPerStorage;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceTransportCommitment() {
        RemoveComponent(ResourceCollectorsComponentsLookup.ResourceTransportCommitment);
    }

    /// <summary>
    /// As with the waiting table, the pooled instance may keep both old dictionaries, so set both
    /// fields before attaching it.
    /// </summary>
    public Code.Features.ResourceTransportCommitment CreateResourceTransportCommitment() {
        return CreateComponent<Code.Features.ResourceTransportCommitment>(ResourceCollectorsComponentsLookup.ResourceTransportCommitment);
    }

    public void AddResourceTransportCommitment(Code.Features.ResourceTransportCommitment _component) {
        AddComponent(ResourceCollectorsComponentsLookup.ResourceTransportCommitment, _component);
    }

    public void ReplaceResourceTransportCommitment(Code.Features.ResourceTransportCommitment _component) {
        ReplaceComponent(ResourceCollectorsComponentsLookup.ResourceTransportCommitment, _component);
    }
}
