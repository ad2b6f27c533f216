/// <summary>
/// Typed accessors for the cache components; every index comes from CacheComponentsLookup.
/// </summary>
public sealed partial class CacheEntity : Entitas.Entity {

    /// <summary>
    /// Casts the stored IComponent found by index. Entitas GetComponent throws when the entity
    /// lacks the component, so test hasAggregatedGlobalCartCapacityBoosts first.
    /// </summary>
    public Code.Features.AggregatedGlobalCartCapacityBoosts aggregatedGlobalCartCapacityBoosts { get { return (Code.Features.AggregatedGlobalCartCapacityBoosts)GetComponent(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts); } }
    /// <summary>
    /// A plain index test on this entity only, unlike the context property of the same name, which
    /// searches the whole group.
    /// </summary>
    public bool hasAggregatedGlobalCartCapacityBoosts { get { return HasComponent(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts); } }

    /// <summary>
    /// Fills a component and adds it. AddComponent throws if the entity already has a component at
    /// this index, so use Replace for updates.
    /// </summary>
    public void AddAggregatedGlobalCartCapacityBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, float newGlobalMultipliers) {
        var index = CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts;
        // CreateComponent may return a pooled instance left over from an earlier removal or
        // replacement, so every field is assigned before the add.
        var component = CreateComponent<Code.Features.AggregatedGlobalCartCapacityBoosts>(index);
        // Stores the dictionary reference itself, so the caller and the component share one
        // dictionary.
        component.BuildingMultipliers = newBuildingMultipliers;
        component.GlobalMultipliers = newGlobalMultipliers;
        // Adding only after the fields are set means OnComponentAdded listeners and groups see the
        // finished values.
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a new instance instead of editing the current one, so OnComponentReplaced carries the
    /// old and new components separately. If the component is missing, it is added instead.
    /// </summary>
    public void ReplaceAggregatedGlobalCartCapacityBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, float newGlobalMultipliers) {
        var index = CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts;
        var component = CreateComponent<Code.Features.AggregatedGlobalCartCapacityBoosts>(index);
        component.BuildingMultipliers = newBuildingMultipliers;
        component.GlobalMultipliers = newGlobalMultipliers;
        // ReplaceComponent returns the previous instance to the pool, so code still holding that
        // instance may later see it reused with other values.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if the component is absent. The removed instance goes back to the pool for later
    /// CreateComponent calls.
    /// </summary>
    public void RemoveAggregatedGlobalCartCapacityBoosts() {
        RemoveComponent(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts);
    }

    /// <summary>
    /// First half of the two-step path: take an instance, set its fields, then pass it to the Add
    /// or Replace overload below.
    /// </summary>
    public Code.Features.AggregatedGlobalCartCapacityBoosts CreateAggregatedGlobalCartCapacityBoosts() {
        return CreateComponent<Code.Features.AggregatedGlobalCartCapacityBoosts>(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts);
    }

    /// <summary>
    /// Adds a prepared instance under the same rule as the field-based Add: it throws if the
    /// component is already present.
    /// </summary>
    public void AddAggregatedGlobalCartCapacityBoosts(Code.Features.AggregatedGlobalCartCapacityBoosts _component) {
        AddComponent(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts, _component);
    }

    /// <summary>
    /// Replace overload for a prepared instance; it adds the component when missing and fires a
    /// replace event otherwise.
    /// </summary>
    public void ReplaceAggregatedGlobalCartCapacityBoosts(Code.Features.AggregatedGlobalCartCapacityBoosts _component) {
        ReplaceComponent(CacheComponentsLookup.AggregatedGlobalCartCapacityBoosts, _component);
    }

    public Code.Features.AggregatedGlobalPrestigeBoosts aggregatedGlobalPrestigeBoosts { get { return (Code.Features.AggregatedGlobalPrestigeBoosts)GetComponent(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts); } }
    public bool hasAggregatedGlobalPrestigeBoosts { get { return HasComponent(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts); } }

    /// <summary>
    /// Sets only one field; everything else mirrors the cart capacity methods, at index
    /// AggregatedGlobalPrestigeBoosts, which is 1.
    /// </summary>
    public void AddAggregatedGlobalPrestigeBoosts(float newGlobalMultipliers) {
        var index = CacheComponentsLookup.AggregatedGlobalPrestigeBoosts;
        var component = CreateComponent<Code.Features.AggregatedGlobalPrestigeBoosts>(index);
        component.GlobalMultipliers = newGlobalMultipliers;
        AddComponent(index, component);
    }

    /// <summary>
    /// Always builds a fresh instance, so the replace event reports both the old and the new
    /// GlobalMultipliers value.
    /// </summary>
    public void ReplaceAggregatedGlobalPrestigeBoosts(float newGlobalMultipliers) {
        var index = CacheComponentsLookup.AggregatedGlobalPrestigeBoosts;
        var component = CreateComponent<Code.Features.AggregatedGlobalPrestigeBoosts>(index);
        component.GlobalMultipliers = newGlobalMultipliers;
        ReplaceComponent(index, component);
    }

    public void RemoveAggregatedGlobalPrestigeBoosts() {
        RemoveComponent(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts);
    }

    public Code.Features.AggregatedGlobalPrestigeBoosts CreateAggregatedGlobalPrestigeBoosts() {
        return CreateComponent<Code.Features.AggregatedGlobalPrestigeBoosts>(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts);
    }

    public void AddAggregatedGlobalPrestigeBoosts(Code.Features.AggregatedGlobalPrestigeBoosts _component) {
        AddComponent(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts, _component);
    }

    public void ReplaceAggregatedGlobalPrestigeBoosts(Code.Features.AggregatedGlobalPrestigeBoosts _component) {
        ReplaceComponent(CacheComponentsLookup.AggregatedGlobalPrestigeBoosts, _component);
    }

    public Code.Features.AggregatedGlobalProductionBoosts aggregatedGlobalProductionBoosts { get { return (Code.Features.AggregatedGlobalProductionBoosts)GetComponent(CacheComponentsLookup.AggregatedGlobalProductionBoosts); } }
    public bool hasAggregatedGlobalProductionBoosts { get { return HasComponent(CacheComponentsLookup.AggregatedGlobalProductionBoosts); } }

    /// <summary>
    /// Assigns all three fields, including the resource list, before the add event fires. A null
    /// list or dictionary is stored as given.
    /// </summary>
    public void AddAggregatedGlobalProductionBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, System.Collections.Generic.List<float> newResourceMultipliers, float newGlobalMultipliers) {
        var index = CacheComponentsLookup.AggregatedGlobalProductionBoosts;
        var component = CreateComponent<Code.Features.AggregatedGlobalProductionBoosts>(index);
        component.BuildingMultipliers = newBuildingMultipliers;
        component.ResourceMultipliers = newResourceMultipliers;
        component.GlobalMultipliers = newGlobalMultipliers;
        AddComponent(index, component);
    }

    /// <summary>
    /// Same pattern as Add but goes through ReplaceComponent, which also works when the entity has
    /// no production boosts yet.
    /// </summary>
    public void ReplaceAggregatedGlobalProductionBoosts(System.Collections.Generic.Dictionary<Code.Features.BuildingType, float> newBuildingMultipliers, System.Collections.Generic.List<float> newResourceMultipliers, float newGlobalMultipliers) {
        var index = CacheComponentsLookup.AggregatedGlobalProductionBoosts;
        var component = CreateComponent<Code.Features.AggregatedGlobalProductionBoosts>(index);
        component.BuildingMultipliers = newBuildingMultipliers;
        component.ResourceMultipliers = newResourceMultipliers;
        component.GlobalMultipliers = newGlobalMultipliers;
        ReplaceComponent(index, component);
    }

    public void RemoveAggregatedGlobalProductionBoosts() {
        RemoveComponent(CacheComponentsLookup.AggregatedGlobalProductionBoosts);
    }

    public Code.Features.AggregatedGlobalProductionBoosts CreateAggregatedGlobalProductionBoosts() {
        return CreateComponent<Code.Features.AggregatedGlobalProductionBoosts>(CacheComponentsLookup.AggregatedGlobalProductionBoosts);
    }

    public void AddAggregatedGlobalProductionBoosts(Code.Features.AggregatedGlobalProductionBoosts _component) {
        AddComponent(CacheComponentsLookup.AggregatedGlobalProductionBoosts, _component);
    }

    public void ReplaceAggregatedGlobalProductionBoosts(Code.Features.AggregatedGlobalProductionBoosts _component) {
        ReplaceComponent(CacheComponentsLookup.AggregatedGlobalProductionBoosts, _component);
    }

    public Code.Features.PathCache pathCache { get { return (Code.Features.PathCache)GetComponent(CacheComponentsLookup.PathCache); } }
    public bool hasPathCache { get { return HasComponent(CacheComponentsLookup.PathCache); } }

    /// <summary>
    /// Data is a two-level map of grid points ending in point lists. Only its reference is stored,
    /// so filling the map later changes this component without raising any event.
    /// </summary>
    public void AddPathCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2>>> newData, bool newIsCleared) {
        var index = CacheComponentsLookup.PathCache;
        var component = CreateComponent<Code.Features.PathCache>(index);
        component.Data = newData;
        // IsCleared is set on every add, so a pooled instance never keeps the flag from its
        // previous use.
        component.IsCleared = newIsCleared;
        AddComponent(index, component);
    }

    /// <summary>
    /// Use this rather than editing Data in place when listeners must hear about the change.
    /// </summary>
    public void ReplacePathCache(System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.Dictionary<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2>>> newData, bool newIsCleared) {
        var index = CacheComponentsLookup.PathCache;
        var component = CreateComponent<Code.Features.PathCache>(index);
        component.Data = newData;
        component.IsCleared = newIsCleared;
        ReplaceComponent(index, component);
    }

    public void RemovePathCache() {
        RemoveComponent(CacheComponentsLookup.PathCache);
    }

    public Code.Features.PathCache CreatePathCache() {
        return CreateComponent<Code.Features.PathCache>(CacheComponentsLookup.PathCache);
    }

    public void AddPathCache(Code.Features.PathCache _component) {
        AddComponent(CacheComponentsLookup.PathCache, _component);
    }

    public void ReplacePathCache(Code.Features.PathCache _component) {
        ReplaceComponent(CacheComponentsLookup.PathCache, _component);
    }

    public Code.Features.PathFinderData pathFinderData { get { return (Code.Features.PathFinderData)GetComponent(CacheComponentsLookup.PathFinderData); } }
    public bool hasPathFinderData { get { return HasComponent(CacheComponentsLookup.PathFinderData); } }

    /// <summary>
    /// Stores the accessibility test, the neighbour function and the path-finder context together;
    /// none of the delegates is called here.
    /// </summary>
    public void AddPathFinderData(System.Func<Gamelogic.Grids2.GridPoint2, bool> newIsAccessible, System.Func<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.IEnumerable<Gamelogic.Grids2.GridPoint2>> newGetOrthogonalNeighbors, Code.Features.PathFinderContext<Gamelogic.Grids2.GridPoint2> newPathFinderContext) {
        var index = CacheComponentsLookup.PathFinderData;
        var component = CreateComponent<Code.Features.PathFinderData>(index);
        component.IsAccessible = newIsAccessible;
        component.GetOrthogonalNeighbors = newGetOrthogonalNeighbors;
        component.PathFinderContext = newPathFinderContext;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing all three at once keeps the delegates and the context consistent for readers of
    /// the new component.
    /// </summary>
    public void ReplacePathFinderData(System.Func<Gamelogic.Grids2.GridPoint2, bool> newIsAccessible, System.Func<Gamelogic.Grids2.GridPoint2, System.Collections.Generic.IEnumerable<Gamelogic.Grids2.GridPoint2>> newGetOrthogonalNeighbors, Code.Features.PathFinderContext<Gamelogic.Grids2.GridPoint2> newPathFinderContext) {
        var index = CacheComponentsLookup.PathFinderData;
        var component = CreateComponent<Code.Features.PathFinderData>(index);
        component.IsAccessible = newIsAccessible;
        component.GetOrthogonalNeighbors = newGetOrthogonalNeighbors;
        component.PathFinderContext = newPathFinderContext;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if the component is absent, whereas the context's RemovePathFinderData destroys the
    /// holder entity instead.
    /// </summary>
    public void RemovePathFinderData() {
        RemoveComponent(CacheComponentsLookup.PathFinderData);
    }

    public Code.Features.PathFinderData CreatePathFinderData() {
        return CreateComponent<Code.Features.PathFinderData>(CacheComponentsLookup.PathFinderData);
    }

    public void AddPathFinderData(Code.Features.PathFinderData _component) {
        AddComponent(CacheComponentsLookup.PathFinderData, _component);
    }

    /// <summary>
    /// Like the other prepared-instance overloads, this adds the component when missing and
    /// replaces it otherwise.
    /// </summary>
    public void ReplacePathFinderData(Code.Features.PathFinderData _component) {
        ReplaceComponent(CacheComponentsLookup.PathFinderData, _component);
    }
}
