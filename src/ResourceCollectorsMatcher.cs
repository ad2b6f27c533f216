/// <summary>
/// Cached single-component matchers for the ResourceCollectors context, used by
/// ResourceCollectorsContext to find the holder entity of each unique component. Each property
/// builds an AllOf matcher over one component index on first read and attaches the component name
/// table for readable output. It keeps the matcher in a static field, so later reads return the
/// same instance.
/// </summary>
public sealed class ResourceCollectorsMatcher {

    static Entitas.IMatcher<ResourceCollectorsEntity> _matcherResourceCollectionScheduleDirty;

    public static Entitas.IMatcher<ResourceCollectorsEntity> ResourceCollectionScheduleDirty {
        get {
            if (_matcherResourceCollectionScheduleDirty == null) {
                // AllOf on the flag index matches any entity carrying the shared dirty-flag
                // instance, whatever else it has.
                var matcher = (Entitas.Matcher<ResourceCollectorsEntity>)Entitas.Matcher<ResourceCollectorsEntity>.AllOf(ResourceCollectorsComponentsLookup.ResourceCollectionScheduleDirty);
                matcher.componentNames = ResourceCollectorsComponentsLookup.componentNames;
                _matcherResourceCollectionScheduleDirty = matcher;
            }

            return _matcherResourceCollectionScheduleDirty;
        }
    }

    static Entitas.IMatcher<ResourceCollectorsEntity> _matcherResourceCollectorsWaiting;

    public static Entitas.IMatcher<ResourceCollectorsEntity> ResourceCollectorsWaiting {
        get {
            if (_matcherResourceCollectorsWaiting == null) {
                var matcher = (Entitas.Matcher<ResourceCollectorsEntity>)Entitas.Matcher<ResourceCollectorsEntity>.AllOf(ResourceCollectorsComponentsLookup.ResourceCollectorsWaiting);
                // The name table is the ResourceCollectors one, so printed matchers use names from
                // this context, not from Render or Quest.
                matcher.componentNames = ResourceCollectorsComponentsLookup.componentNames;
                _matcherResourceCollectorsWaiting = matcher;
            }

            return _matcherResourceCollectorsWaiting;
        }
    }

    static Entitas.IMatcher<ResourceCollectorsEntity> _matcherResourceTransportCommitment;

    public static Entitas.IMatcher<ResourceCollectorsEntity> ResourceTransportCommitment {
        get {
            if (_matcherResourceTransportCommitment == null) {
                var matcher = (Entitas.Matcher<ResourceCollectorsEntity>)Entitas.Matcher<ResourceCollectorsEntity>.AllOf(ResourceCollectorsComponentsLookup.ResourceTransportCommitment);
                matcher.componentNames = ResourceCollectorsComponentsLookup.componentNames;
                _matcherResourceTransportCommitment = matcher;
            }

            return _matcherResourceTransportCommitment;
        }
    }
}
