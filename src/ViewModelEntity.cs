/// <summary>
/// Wraps an Entitas entity of the view-model context with typed accessors, one group per component
/// kind, each keyed by an index from ViewModelComponentsLookup. For a data component, a property
/// reads the component, a has-property tests for it, and Add, Replace and Remove change it. The
/// value-taking Add and Replace first take an instance from the entity's component pool with
/// CreateComponent, fill every field, and then attach it. Flag components carry no data and are
/// toggled through a bool property that attaches one shared static instance. Add expects the
/// component to be absent and Remove expects it to be present, while Replace works either way.
/// </summary>
public sealed class ViewModelEntity : Entitas.Entity {

    /// <summary>
    /// Casts whatever the entity stores at the ActionableCellInfo index. Entitas throws when the
    /// component is absent, so test hasActionableCellInfo first. The returned object is the live
    /// component. Writing its fields directly changes state without raising the entity's replaced
    /// event, so groups and reactive systems watching this component would not see the edit.
    /// </summary>
    public Code.Features.ActionableCellInfo actionableCellInfo { get { return (Code.Features.ActionableCellInfo)GetComponent(ViewModelComponentsLookup.ActionableCellInfo); } }
    /// <summary>
    /// True only while the component is attached. This check guards both the getter and
    /// RemoveActionableCellInfo, which throws on an entity without the component.
    /// </summary>
    public bool hasActionableCellInfo { get { return HasComponent(ViewModelComponentsLookup.ActionableCellInfo); } }

    /// <summary>
    /// Builds the component from a grid position and three independent flags, so a cell can be
    /// marked settleable, upgradable and buildable all at once or none of them. Entitas rejects a
    /// second Add at the same index with an exception, so call this only when hasActionableCellInfo
    /// is false.
    /// </summary>
    public void AddActionableCellInfo(Gamelogic.Grids2.GridPoint2 newCellPos, bool newCanSettle, bool newCanUpgrade, bool newCanBuild) {
        var index = ViewModelComponentsLookup.ActionableCellInfo;
        // CreateComponent pops an earlier removed instance from this index's pool when one exists,
        // or makes a new one, and does not clear it. Assigning all four fields below is what keeps
        // stale values from a previous use out of the new component.
        var component = CreateComponent<Code.Features.ActionableCellInfo>(index);
        component.CellPos = newCellPos;
        component.CanSettle = newCanSettle;
        component.CanUpgrade = newCanUpgrade;
        component.CanBuild = newCanBuild;
        // AddComponent stores the instance and raises the entity's component-added event. That
        // event is what lets groups and reactive systems matching on ActionableCellInfo pick this
        // entity up.
        AddComponent(index, component);
    }

    /// <summary>
    /// Fills the component the same way as the Add above, but ReplaceComponent also works when the
    /// component is missing, in which case it behaves as an add. Otherwise it swaps in the new
    /// instance, raises the replaced event and pushes the old instance back to the pool. For
    /// example, calling this twice with two different positions leaves only the second position on
    /// the entity.
    /// </summary>
    public void ReplaceActionableCellInfo(Gamelogic.Grids2.GridPoint2 newCellPos, bool newCanSettle, bool newCanUpgrade, bool newCanBuild) {
        var index = ViewModelComponentsLookup.ActionableCellInfo;
        var component = CreateComponent<Code.Features.ActionableCellInfo>(index);
        component.CellPos = newCellPos;
        component.CanSettle = newCanSettle;
        component.CanUpgrade = newCanUpgrade;
        component.CanBuild = newCanBuild;
        // The previous instance goes back to the pool here. Code that cached an ActionableCellInfo
        // read earlier cannot rely on it, because a later CreateComponent may hand out that same
        // object with new values.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches the component, raises the removed event and pools the instance. Entitas throws if
    /// the entity lacks the component, so pair this call with hasActionableCellInfo when the state
    /// is uncertain.
    /// </summary>
    public void RemoveActionableCellInfo() {
        RemoveComponent(ViewModelComponentsLookup.ActionableCellInfo);
    }

    /// <summary>
    /// Returns a pooled or new instance that is not yet attached and may still hold fields from an
    /// earlier use. Set every field before passing it to the instance overloads of Add or Replace
    /// below.
    /// </summary>
    public Code.Features.ActionableCellInfo CreateActionableCellInfo() {
        return CreateComponent<Code.Features.ActionableCellInfo>(ViewModelComponentsLookup.ActionableCellInfo);
    }

    /// <summary>
    /// Attaches the given instance as it is, with no field copying, so the entity keeps that exact
    /// object. CreateActionableCellInfo supplies instances from the same pool that this one returns
    /// to when it is removed.
    /// </summary>
    public void AddActionableCellInfo(Code.Features.ActionableCellInfo _component) {
        AddComponent(ViewModelComponentsLookup.ActionableCellInfo, _component);
    }

    /// <summary>
    /// Instance form of Replace. Passing the object that is already attached only raises the
    /// replaced event. This notifies listeners after fields were edited in place.
    /// </summary>
    public void ReplaceActionableCellInfo(Code.Features.ActionableCellInfo _component) {
        ReplaceComponent(ViewModelComponentsLookup.ActionableCellInfo, _component);
    }

    /// <summary>
    /// Holds a reference to a CellLevelView so systems can reach that view from this entity.
    /// Removing or replacing the component detaches only the wrapper and leaves the view object
    /// itself untouched.
    /// </summary>
    public Code.Features.CellLevelViewLink cellLevelViewLink { get { return (Code.Features.CellLevelViewLink)GetComponent(ViewModelComponentsLookup.CellLevelViewLink); } }
    public bool hasCellLevelViewLink { get { return HasComponent(ViewModelComponentsLookup.CellLevelViewLink); } }

    /// <summary>
    /// Requires that no CellLevelViewLink is attached yet. To point the entity at a different view,
    /// use ReplaceCellLevelViewLink, which accepts either state.
    /// </summary>
    public void AddCellLevelViewLink(Code.Features.CellLevelView newView) {
        var index = ViewModelComponentsLookup.CellLevelViewLink;
        var component = CreateComponent<Code.Features.CellLevelViewLink>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceCellLevelViewLink(Code.Features.CellLevelView newView) {
        var index = ViewModelComponentsLookup.CellLevelViewLink;
        // A pooled wrapper may still reference a view from an earlier use, so View is reassigned
        // before the swap. The replaced event gives listeners both the previous wrapper and the
        // new one.
        var component = CreateComponent<Code.Features.CellLevelViewLink>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when no link is attached. Detaching does nothing to the view object.
    /// </summary>
    public void RemoveCellLevelViewLink() {
        RemoveComponent(ViewModelComponentsLookup.CellLevelViewLink);
    }

    /// <summary>
    /// The wrapper returned here may still carry a View from an earlier entity until it is set.
    /// </summary>
    public Code.Features.CellLevelViewLink CreateCellLevelViewLink() {
        return CreateComponent<Code.Features.CellLevelViewLink>(ViewModelComponentsLookup.CellLevelViewLink);
    }

    public void AddCellLevelViewLink(Code.Features.CellLevelViewLink _component) {
        AddComponent(ViewModelComponentsLookup.CellLevelViewLink, _component);
    }

    public void ReplaceCellLevelViewLink(Code.Features.CellLevelViewLink _component) {
        ReplaceComponent(ViewModelComponentsLookup.CellLevelViewLink, _component);
    }

    /// <summary>
    /// Links this entity to a CellStateView, read and written like the level-view link above. The
    /// two links use separate indices, so an entity can carry either one, both or neither.
    /// </summary>
    public Code.Features.CellStateViewLink cellStateViewLink { get { return (Code.Features.CellStateViewLink)GetComponent(ViewModelComponentsLookup.CellStateViewLink); } }
    public bool hasCellStateViewLink { get { return HasComponent(ViewModelComponentsLookup.CellStateViewLink); } }

    /// <summary>
    /// Throws an Entitas exception when a CellStateViewLink is already present. Test
    /// hasCellStateViewLink first or call the Replace form.
    /// </summary>
    public void AddCellStateViewLink(Code.Features.CellStateView newView) {
        var index = ViewModelComponentsLookup.CellStateViewLink;
        var component = CreateComponent<Code.Features.CellStateViewLink>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not a link exists. When one does, the earlier wrapper is pooled, and code
    /// that cached it should not keep using it.
    /// </summary>
    public void ReplaceCellStateViewLink(Code.Features.CellStateView newView) {
        var index = ViewModelComponentsLookup.CellStateViewLink;
        var component = CreateComponent<Code.Features.CellStateViewLink>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveCellStateViewLink() {
        RemoveComponent(ViewModelComponentsLookup.CellStateViewLink);
    }

    /// <summary>
    /// The instance may still carry a View from an earlier use until the caller sets the field.
    /// </summary>
    public Code.Features.CellStateViewLink CreateCellStateViewLink() {
        return CreateComponent<Code.Features.CellStateViewLink>(ViewModelComponentsLookup.CellStateViewLink);
    }

    public void AddCellStateViewLink(Code.Features.CellStateViewLink _component) {
        AddComponent(ViewModelComponentsLookup.CellStateViewLink, _component);
    }

    public void ReplaceCellStateViewLink(Code.Features.CellStateViewLink _component) {
        ReplaceComponent(ViewModelComponentsLookup.CellStateViewLink, _component);
    }

    /// <summary>
    /// Links this entity to a ClaimButtonView. As with the other view links, only a reference is
    /// stored, and nothing in this class creates or destroys the view.
    /// </summary>
    public Code.Features.ClaimButtonViewLink claimButtonViewLink { get { return (Code.Features.ClaimButtonViewLink)GetComponent(ViewModelComponentsLookup.ClaimButtonViewLink); } }
    public bool hasClaimButtonViewLink { get { return HasComponent(ViewModelComponentsLookup.ClaimButtonViewLink); } }

    /// <summary>
    /// Throws if a claim-button link is already attached.
    /// </summary>
    public void AddClaimButtonViewLink(Code.Features.ClaimButtonView newView) {
        var index = ViewModelComponentsLookup.ClaimButtonViewLink;
        var component = CreateComponent<Code.Features.ClaimButtonViewLink>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    /// <summary>
    /// Attaches the link when it is absent. Otherwise it swaps in a new wrapper and pools the
    /// previous one.
    /// </summary>
    public void ReplaceClaimButtonViewLink(Code.Features.ClaimButtonView newView) {
        var index = ViewModelComponentsLookup.ClaimButtonViewLink;
        var component = CreateComponent<Code.Features.ClaimButtonViewLink>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveClaimButtonViewLink() {
        RemoveComponent(ViewModelComponentsLookup.ClaimButtonViewLink);
    }

    public Code.Features.ClaimButtonViewLink CreateClaimButtonViewLink() {
        return CreateComponent<Code.Features.ClaimButtonViewLink>(ViewModelComponentsLookup.ClaimButtonViewLink);
    }

    public void AddClaimButtonViewLink(Code.Features.ClaimButtonViewLink _component) {
        AddComponent(ViewModelComponentsLookup.ClaimButtonViewLink, _component);
    }

    public void ReplaceClaimButtonViewLink(Code.Features.ClaimButtonViewLink _component) {
        ReplaceComponent(ViewModelComponentsLookup.ClaimButtonViewLink, _component);
    }

    /// <summary>
    /// Points from this view-model entity back to a GameEntity. The reference is a plain field, and
    /// nothing here checks whether that GameEntity is still alive, so the link keeps returning it
    /// until this component is replaced or removed.
    /// </summary>
    public Code.Features.GameEntityLink gameEntityLink { get { return (Code.Features.GameEntityLink)GetComponent(ViewModelComponentsLookup.GameEntityLink); } }
    public bool hasGameEntityLink { get { return HasComponent(ViewModelComponentsLookup.GameEntityLink); } }

    /// <summary>
    /// Throws if a GameEntityLink is already attached. A null argument is stored as it is, because
    /// nothing here checks it.
    /// </summary>
    public void AddGameEntityLink(GameEntity newEntity) {
        var index = ViewModelComponentsLookup.GameEntityLink;
        var component = CreateComponent<Code.Features.GameEntityLink>(index);
        component.Entity = newEntity;
        AddComponent(index, component);
    }

    /// <summary>
    /// Re-points the link to another GameEntity. Listeners see one replaced event, not a remove
    /// followed by an add.
    /// </summary>
    public void ReplaceGameEntityLink(GameEntity newEntity) {
        var index = ViewModelComponentsLookup.GameEntityLink;
        var component = CreateComponent<Code.Features.GameEntityLink>(index);
        component.Entity = newEntity;
        ReplaceComponent(index, component);
    }

    public void RemoveGameEntityLink() {
        RemoveComponent(ViewModelComponentsLookup.GameEntityLink);
    }

    public Code.Features.GameEntityLink CreateGameEntityLink() {
        return CreateComponent<Code.Features.GameEntityLink>(ViewModelComponentsLookup.GameEntityLink);
    }

    public void AddGameEntityLink(Code.Features.GameEntityLink _component) {
        AddComponent(ViewModelComponentsLookup.GameEntityLink, _component);
    }

    public void ReplaceGameEntityLink(Code.Features.GameEntityLink _component) {
        ReplaceComponent(ViewModelComponentsLookup.GameEntityLink, _component);
    }

    /// <summary>
    /// Wraps one value of the nested GameUiMode.Mode enum. As with every getter here, reading it on
    /// an entity without the component throws.
    /// </summary>
    public Code.Features.GameUiMode gameUiMode { get { return (Code.Features.GameUiMode)GetComponent(ViewModelComponentsLookup.GameUiMode); } }
    public bool hasGameUiMode { get { return HasComponent(ViewModelComponentsLookup.GameUiMode); } }

    /// <summary>
    /// Stores the given mode. Nothing here checks it against the enum's defined members, so a value
    /// cast from an integer is accepted as it is.
    /// </summary>
    public void AddGameUiMode(Code.Features.GameUiMode.Mode newValue) {
        var index = ViewModelComponentsLookup.GameUiMode;
        var component = CreateComponent<Code.Features.GameUiMode>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Mode switches go through here. This adds the component when no mode is set and replaces it
    /// otherwise, raising the replaced event each time, even when the new mode equals the old one.
    /// </summary>
    public void ReplaceGameUiMode(Code.Features.GameUiMode.Mode newValue) {
        var index = ViewModelComponentsLookup.GameUiMode;
        var component = CreateComponent<Code.Features.GameUiMode>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameUiMode() {
        RemoveComponent(ViewModelComponentsLookup.GameUiMode);
    }

    public Code.Features.GameUiMode CreateGameUiMode() {
        return CreateComponent<Code.Features.GameUiMode>(ViewModelComponentsLookup.GameUiMode);
    }

    public void AddGameUiMode(Code.Features.GameUiMode _component) {
        AddComponent(ViewModelComponentsLookup.GameUiMode, _component);
    }

    public void ReplaceGameUiMode(Code.Features.GameUiMode _component) {
        ReplaceComponent(ViewModelComponentsLookup.GameUiMode, _component);
    }

    /// <summary>
    /// Holds a list of GlobalBuildInfo.Entry values. The has-property tells whether the list has
    /// been supplied at all, which is separate from the list being empty.
    /// </summary>
    public Code.Features.GlobalBuildInfo globalBuildInfo { get { return (Code.Features.GlobalBuildInfo)GetComponent(ViewModelComponentsLookup.GlobalBuildInfo); } }
    public bool hasGlobalBuildInfo { get { return HasComponent(ViewModelComponentsLookup.GlobalBuildInfo); } }

    /// <summary>
    /// The component keeps the caller's list object, not a copy. Adding to or clearing that list
    /// afterwards changes what the entity exposes without raising any event, so pass a fresh list
    /// through Replace when listeners must be told.
    /// </summary>
    public void AddGlobalBuildInfo(System.Collections.Generic.List<Code.Features.GlobalBuildInfo.Entry> newBuildInfos) {
        var index = ViewModelComponentsLookup.GlobalBuildInfo;
        var component = CreateComponent<Code.Features.GlobalBuildInfo>(index);
        component.BuildInfos = newBuildInfos;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same list object still raises the replaced event. The old and new
    /// wrappers then point at one list, so the previous contents cannot be read from the old
    /// component.
    /// </summary>
    public void ReplaceGlobalBuildInfo(System.Collections.Generic.List<Code.Features.GlobalBuildInfo.Entry> newBuildInfos) {
        var index = ViewModelComponentsLookup.GlobalBuildInfo;
        var component = CreateComponent<Code.Features.GlobalBuildInfo>(index);
        component.BuildInfos = newBuildInfos;
        ReplaceComponent(index, component);
    }

    public void RemoveGlobalBuildInfo() {
        RemoveComponent(ViewModelComponentsLookup.GlobalBuildInfo);
    }

    public Code.Features.GlobalBuildInfo CreateGlobalBuildInfo() {
        return CreateComponent<Code.Features.GlobalBuildInfo>(ViewModelComponentsLookup.GlobalBuildInfo);
    }

    public void AddGlobalBuildInfo(Code.Features.GlobalBuildInfo _component) {
        AddComponent(ViewModelComponentsLookup.GlobalBuildInfo, _component);
    }

    public void ReplaceGlobalBuildInfo(Code.Features.GlobalBuildInfo _component) {
        ReplaceComponent(ViewModelComponentsLookup.GlobalBuildInfo, _component);
    }

    /// <summary>
    /// One field-less instance is shared by every entity that carries this flag. It is attached
    /// directly, not taken from the pool with CreateComponent.
    /// </summary>
    static readonly Code.Features.GlobalBuildInfoRequired globalBuildInfoRequiredComponent = new Code.Features.GlobalBuildInfoRequired();

    /// <summary>
    /// Reads the flag as the presence of the component. For example, with the flag off, setting
    /// true adds the shared instance. Setting true again finds the value equal to the current state
    /// and does nothing. Setting false then removes the instance.
    /// </summary>
    public bool isGlobalBuildInfoRequired {
        get { return HasComponent(ViewModelComponentsLookup.GlobalBuildInfoRequired); }
        set {
            // This comparison makes repeated sets harmless. Without it, a second true would reach
            // AddComponent and throw, and false on an entity without the flag would reach
            // RemoveComponent and throw.
            if (value != isGlobalBuildInfoRequired) {
                if (value) {
                    AddComponent(ViewModelComponentsLookup.GlobalBuildInfoRequired, globalBuildInfoRequiredComponent);
                } else {
                    RemoveComponent(ViewModelComponentsLookup.GlobalBuildInfoRequired);
                }
            }
        }
    }

    /// <summary>
    /// Snapshot of the next settlement's cost: the build cost, an executability state, lists of
    /// available and maximum resources, and a double Eta.
    /// </summary>
    public Code.Features.NextSettlementCost nextSettlementCost { get { return (Code.Features.NextSettlementCost)GetComponent(ViewModelComponentsLookup.NextSettlementCost); } }
    public bool hasNextSettlementCost { get { return HasComponent(ViewModelComponentsLookup.NextSettlementCost); } }

    /// <summary>
    /// The three lists are stored by reference. Their element counts are not checked against each
    /// other here, so code that indexes them in parallel relies on callers passing lists of
    /// matching length. State uses the nested IsBuildCommandExecutable.State enum, as
    /// SelectedGridCellBuildInfo does.
    /// </summary>
    public void AddNextSettlementCost(System.Collections.Generic.List<double> newBuildCost, Code.Features.IsBuildCommandExecutable.State newState, System.Collections.Generic.List<double> newAvailableResources, System.Collections.Generic.List<double> newMaxResources, double newEta) {
        var index = ViewModelComponentsLookup.NextSettlementCost;
        // All five fields are written even when some are unchanged, because the pooled instance
        // may still hold the lists and Eta from its previous use.
        var component = CreateComponent<Code.Features.NextSettlementCost>(index);
        component.BuildCost = newBuildCost;
        component.State = newState;
        component.AvailableResources = newAvailableResources;
        component.MaxResources = newMaxResources;
        component.Eta = newEta;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is missing. Otherwise it swaps in a new wrapper and pools the old
    /// one. Cost, state, resources and Eta arrive together, so each replaced event carries one
    /// consistent snapshot.
    /// </summary>
    public void ReplaceNextSettlementCost(System.Collections.Generic.List<double> newBuildCost, Code.Features.IsBuildCommandExecutable.State newState, System.Collections.Generic.List<double> newAvailableResources, System.Collections.Generic.List<double> newMaxResources, double newEta) {
        var index = ViewModelComponentsLookup.NextSettlementCost;
        var component = CreateComponent<Code.Features.NextSettlementCost>(index);
        component.BuildCost = newBuildCost;
        component.State = newState;
        component.AvailableResources = newAvailableResources;
        component.MaxResources = newMaxResources;
        component.Eta = newEta;
        ReplaceComponent(index, component);
    }

    public void RemoveNextSettlementCost() {
        RemoveComponent(ViewModelComponentsLookup.NextSettlementCost);
    }

    public Code.Features.NextSettlementCost CreateNextSettlementCost() {
        return CreateComponent<Code.Features.NextSettlementCost>(ViewModelComponentsLookup.NextSettlementCost);
    }

    public void AddNextSettlementCost(Code.Features.NextSettlementCost _component) {
        AddComponent(ViewModelComponentsLookup.NextSettlementCost, _component);
    }

    public void ReplaceNextSettlementCost(Code.Features.NextSettlementCost _component) {
        ReplaceComponent(ViewModelComponentsLookup.NextSettlementCost, _component);
    }

    /// <summary>
    /// Describes where a building type can go, as three separate lists of grid points: possible
    /// tiles, locked possible tiles and occupied possible tiles.
    /// </summary>
    public Code.Features.PossibleBuildLocationInfo possibleBuildLocationInfo { get { return (Code.Features.PossibleBuildLocationInfo)GetComponent(ViewModelComponentsLookup.PossibleBuildLocationInfo); } }
    public bool hasPossibleBuildLocationInfo { get { return HasComponent(ViewModelComponentsLookup.PossibleBuildLocationInfo); } }

    /// <summary>
    /// Nothing here forces the three lists to be disjoint or non-null. A point may appear in more
    /// than one list, and each list is kept by reference.
    /// </summary>
    public void AddPossibleBuildLocationInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newLockedPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newOccupiedPossibleTiles) {
        var index = ViewModelComponentsLookup.PossibleBuildLocationInfo;
        var component = CreateComponent<Code.Features.PossibleBuildLocationInfo>(index);
        component.Type = newType;
        component.PossibleTiles = newPossibleTiles;
        component.LockedPossibleTiles = newLockedPossibleTiles;
        component.OccupiedPossibleTiles = newOccupiedPossibleTiles;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing swaps the type and all three lists in one event. Editing the held lists in place
    /// instead changes the tiles without any event.
    /// </summary>
    public void ReplacePossibleBuildLocationInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newLockedPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newOccupiedPossibleTiles) {
        var index = ViewModelComponentsLookup.PossibleBuildLocationInfo;
        var component = CreateComponent<Code.Features.PossibleBuildLocationInfo>(index);
        component.Type = newType;
        component.PossibleTiles = newPossibleTiles;
        component.LockedPossibleTiles = newLockedPossibleTiles;
        component.OccupiedPossibleTiles = newOccupiedPossibleTiles;
        ReplaceComponent(index, component);
    }

    public void RemovePossibleBuildLocationInfo() {
        RemoveComponent(ViewModelComponentsLookup.PossibleBuildLocationInfo);
    }

    public Code.Features.PossibleBuildLocationInfo CreatePossibleBuildLocationInfo() {
        return CreateComponent<Code.Features.PossibleBuildLocationInfo>(ViewModelComponentsLookup.PossibleBuildLocationInfo);
    }

    public void AddPossibleBuildLocationInfo(Code.Features.PossibleBuildLocationInfo _component) {
        AddComponent(ViewModelComponentsLookup.PossibleBuildLocationInfo, _component);
    }

    public void ReplacePossibleBuildLocationInfo(Code.Features.PossibleBuildLocationInfo _component) {
        ReplaceComponent(ViewModelComponentsLookup.PossibleBuildLocationInfo, _component);
    }

    /// <summary>
    /// Breakdown of the prestige gained on reset: a total, a land part with its land count, and
    /// shrine and tower factors with their counts.
    /// </summary>
    public Code.Features.PrestigeGainedOnResetComponent prestigeGainedOnReset { get { return (Code.Features.PrestigeGainedOnResetComponent)GetComponent(ViewModelComponentsLookup.PrestigeGainedOnReset); } }
    public bool hasPrestigeGainedOnReset { get { return HasComponent(ViewModelComponentsLookup.PrestigeGainedOnReset); } }

    /// <summary>
    /// Parameter order matters because most values are doubles, so swapping newShrineFactor and
    /// newShrineCount still compiles. LandCount is the only int, while ShrineCount and TowerCount
    /// are doubles. Total is stored as given and is not recomputed from the other six values. For
    /// example, passing 10 as the total with a land part of 4 stores 10, whatever the rest sum to.
    /// </summary>
    public void AddPrestigeGainedOnReset(double newTotal, double newFromLand, int newLandCount, double newShrineFactor, double newShrineCount, double newTowerFactor, double newTowerCount) {
        var index = ViewModelComponentsLookup.PrestigeGainedOnReset;
        var component = CreateComponent<Code.Features.PrestigeGainedOnResetComponent>(index);
        component.Total = newTotal;
        component.FromLand = newFromLand;
        component.LandCount = newLandCount;
        component.ShrineFactor = newShrineFactor;
        component.ShrineCount = newShrineCount;
        component.TowerFactor = newTowerFactor;
        component.TowerCount = newTowerCount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Uses the same field order as the Add and refreshes the breakdown whether or not one exists
    /// yet.
    /// </summary>
    public void ReplacePrestigeGainedOnReset(double newTotal, double newFromLand, int newLandCount, double newShrineFactor, double newShrineCount, double newTowerFactor, double newTowerCount) {
        var index = ViewModelComponentsLookup.PrestigeGainedOnReset;
        var component = CreateComponent<Code.Features.PrestigeGainedOnResetComponent>(index);
        component.Total = newTotal;
        component.FromLand = newFromLand;
        component.LandCount = newLandCount;
        component.ShrineFactor = newShrineFactor;
        component.ShrineCount = newShrineCount;
        component.TowerFactor = newTowerFactor;
        component.TowerCount = newTowerCount;
        ReplaceComponent(index, component);
    }

    public void RemovePrestigeGainedOnReset() {
        RemoveComponent(ViewModelComponentsLookup.PrestigeGainedOnReset);
    }

    public Code.Features.PrestigeGainedOnResetComponent CreatePrestigeGainedOnReset() {
        return CreateComponent<Code.Features.PrestigeGainedOnResetComponent>(ViewModelComponentsLookup.PrestigeGainedOnReset);
    }

    public void AddPrestigeGainedOnReset(Code.Features.PrestigeGainedOnResetComponent _component) {
        AddComponent(ViewModelComponentsLookup.PrestigeGainedOnReset, _component);
    }

    public void ReplacePrestigeGainedOnReset(Code.Features.PrestigeGainedOnResetComponent _component) {
        ReplaceComponent(ViewModelComponentsLookup.PrestigeGainedOnReset, _component);
    }

    /// <summary>
    /// Links this entity to a ResourceLinkButtonView, handled like the other view links.
    /// </summary>
    public Code.Features.ResourceLinkButtonViewLink resourceLinkButtonViewLink { get { return (Code.Features.ResourceLinkButtonViewLink)GetComponent(ViewModelComponentsLookup.ResourceLinkButtonViewLink); } }
    public bool hasResourceLinkButtonViewLink { get { return HasComponent(ViewModelComponentsLookup.ResourceLinkButtonViewLink); } }

    /// <summary>
    /// Throws when a resource-link button link is already attached.
    /// </summary>
    public void AddResourceLinkButtonViewLink(Code.Features.ResourceLinkButtonView newView) {
        var index = ViewModelComponentsLookup.ResourceLinkButtonViewLink;
        var component = CreateComponent<Code.Features.ResourceLinkButtonViewLink>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    /// <summary>
    /// Re-points the link. The previous wrapper is pooled, and its View field stays set until a
    /// later reuse overwrites it.
    /// </summary>
    public void ReplaceResourceLinkButtonViewLink(Code.Features.ResourceLinkButtonView newView) {
        var index = ViewModelComponentsLookup.ResourceLinkButtonViewLink;
        var component = CreateComponent<Code.Features.ResourceLinkButtonViewLink>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceLinkButtonViewLink() {
        RemoveComponent(ViewModelComponentsLookup.ResourceLinkButtonViewLink);
    }

    public Code.Features.ResourceLinkButtonViewLink CreateResourceLinkButtonViewLink() {
        return CreateComponent<Code.Features.ResourceLinkButtonViewLink>(ViewModelComponentsLookup.ResourceLinkButtonViewLink);
    }

    public void AddResourceLinkButtonViewLink(Code.Features.ResourceLinkButtonViewLink _component) {
        AddComponent(ViewModelComponentsLookup.ResourceLinkButtonViewLink, _component);
    }

    public void ReplaceResourceLinkButtonViewLink(Code.Features.ResourceLinkButtonViewLink _component) {
        ReplaceComponent(ViewModelComponentsLookup.ResourceLinkButtonViewLink, _component);
    }

    /// <summary>
    /// Holds the building type chosen for construction. hasSelectedBuildTypeForConstruction tells
    /// whether any type is set.
    /// </summary>
    public Code.Features.SelectedBuildTypeForConstruction selectedBuildTypeForConstruction { get { return (Code.Features.SelectedBuildTypeForConstruction)GetComponent(ViewModelComponentsLookup.SelectedBuildTypeForConstruction); } }
    public bool hasSelectedBuildTypeForConstruction { get { return HasComponent(ViewModelComponentsLookup.SelectedBuildTypeForConstruction); } }

    /// <summary>
    /// Throws if a type is already selected. To change the selection, use Replace.
    /// </summary>
    public void AddSelectedBuildTypeForConstruction(Code.Features.BuildingType newType) {
        var index = ViewModelComponentsLookup.SelectedBuildTypeForConstruction;
        var component = CreateComponent<Code.Features.SelectedBuildTypeForConstruction>(index);
        component.Type = newType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds or swaps the selection. Choosing the same type again still raises a replaced event,
    /// because a new wrapper is created each time.
    /// </summary>
    public void ReplaceSelectedBuildTypeForConstruction(Code.Features.BuildingType newType) {
        var index = ViewModelComponentsLookup.SelectedBuildTypeForConstruction;
        var component = CreateComponent<Code.Features.SelectedBuildTypeForConstruction>(index);
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectedBuildTypeForConstruction() {
        RemoveComponent(ViewModelComponentsLookup.SelectedBuildTypeForConstruction);
    }

    public Code.Features.SelectedBuildTypeForConstruction CreateSelectedBuildTypeForConstruction() {
        return CreateComponent<Code.Features.SelectedBuildTypeForConstruction>(ViewModelComponentsLookup.SelectedBuildTypeForConstruction);
    }

    public void AddSelectedBuildTypeForConstruction(Code.Features.SelectedBuildTypeForConstruction _component) {
        AddComponent(ViewModelComponentsLookup.SelectedBuildTypeForConstruction, _component);
    }

    public void ReplaceSelectedBuildTypeForConstruction(Code.Features.SelectedBuildTypeForConstruction _component) {
        ReplaceComponent(ViewModelComponentsLookup.SelectedBuildTypeForConstruction, _component);
    }

    /// <summary>
    /// The largest component here. It compares values before and after building or upgrading at one
    /// cell, with Old/New pairs for sustenance, production boost, storage, transfer size, transport
    /// capacity and transporter count, plus cost, levels, boost text and state.
    /// </summary>
    public Code.Features.SelectedGridCellBuildInfo selectedGridCellBuildInfo { get { return (Code.Features.SelectedGridCellBuildInfo)GetComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfo); } }
    public bool hasSelectedGridCellBuildInfo { get { return HasComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfo); } }

    /// <summary>
    /// Takes twenty-six positional parameters, many of the same type, so their order is easy to
    /// break without any error. Level, NextLevel, Amount, LastBoostLevel and NextBoostLevel are
    /// five ints in a row, and swapping any two still compiles. For example, passing 3 then 4
    /// stores Level 3 and NextLevel 4. Reversed, it stores Level 4 and NextLevel 3, again with no
    /// error.
    /// </summary>
    public void AddSelectedGridCellBuildInfo(int newIndex, Gamelogic.Grids2.GridPoint2 newPos, Code.Features.BuildingType newType, Code.Features.BuildingType newExistingType, System.Collections.Generic.List<double> newBuildCost, System.Collections.Generic.List<double> newResourcesAvailable, System.Collections.Generic.List<double> newSustenanceCostOld, System.Collections.Generic.List<double> newSustenanceCostNew, System.Collections.Generic.List<double> newProductionBoostOld, System.Collections.Generic.List<double> newProductionBoostNew, double newStorageOld, double newStorageNew, double newTransferSizeOld, double newTransferSizeNew, double newTransportCapacityOld, double newTransportCapacityNew, int newTransporterCountOld, int newTransporterCountNew, bool newIsUpgrade, int newLevel, int newNextLevel, int newAmount, int newLastBoostLevel, int newNextBoostLevel, string newNextBoostText, Code.Features.IsBuildCommandExecutable.State newState) {
        var index = ViewModelComponentsLookup.SelectedGridCellBuildInfo;
        // Every one of the twenty-six fields is set below. Otherwise a pooled instance could keep
        // values such as an old NextBoostText or old lists from a previous selection.
        var component = CreateComponent<Code.Features.SelectedGridCellBuildInfo>(index);
        component.Index = newIndex;
        component.Pos = newPos;
        component.Type = newType;
        component.ExistingType = newExistingType;
        // The six lists are kept by reference. The Old and New members of a pair are separate
        // objects only if the caller passes separate lists. Passing one list for both makes any
        // edit show on both sides.
        component.BuildCost = newBuildCost;
        component.ResourcesAvailable = newResourcesAvailable;
        component.SustenanceCostOld = newSustenanceCostOld;
        component.SustenanceCostNew = newSustenanceCostNew;
        component.ProductionBoostOld = newProductionBoostOld;
        component.ProductionBoostNew = newProductionBoostNew;
        component.StorageOld = newStorageOld;
        component.StorageNew = newStorageNew;
        component.TransferSizeOld = newTransferSizeOld;
        component.TransferSizeNew = newTransferSizeNew;
        component.TransportCapacityOld = newTransportCapacityOld;
        component.TransportCapacityNew = newTransportCapacityNew;
        component.TransporterCountOld = newTransporterCountOld;
        component.TransporterCountNew = newTransporterCountNew;
        component.IsUpgrade = newIsUpgrade;
        component.Level = newLevel;
        component.NextLevel = newNextLevel;
        component.Amount = newAmount;
        component.LastBoostLevel = newLastBoostLevel;
        component.NextBoostLevel = newNextBoostLevel;
        // The string is stored as given, and null is not rejected here.
        component.NextBoostText = newNextBoostText;
        component.State = newState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Uses the same order and meaning as the Add. It refreshes the whole comparison in one
    /// replaced event, whether or not a previous one exists.
    /// </summary>
    public void ReplaceSelectedGridCellBuildInfo(int newIndex, Gamelogic.Grids2.GridPoint2 newPos, Code.Features.BuildingType newType, Code.Features.BuildingType newExistingType, System.Collections.Generic.List<double> newBuildCost, System.Collections.Generic.List<double> newResourcesAvailable, System.Collections.Generic.List<double> newSustenanceCostOld, System.Collections.Generic.List<double> newSustenanceCostNew, System.Collections.Generic.List<double> newProductionBoostOld, System.Collections.Generic.List<double> newProductionBoostNew, double newStorageOld, double newStorageNew, double newTransferSizeOld, double newTransferSizeNew, double newTransportCapacityOld, double newTransportCapacityNew, int newTransporterCountOld, int newTransporterCountNew, bool newIsUpgrade, int newLevel, int newNextLevel, int newAmount, int newLastBoostLevel, int newNextBoostLevel, string newNextBoostText, Code.Features.IsBuildCommandExecutable.State newState) {
        var index = ViewModelComponentsLookup.SelectedGridCellBuildInfo;
        var component = CreateComponent<Code.Features.SelectedGridCellBuildInfo>(index);
        component.Index = newIndex;
        component.Pos = newPos;
        component.Type = newType;
        component.ExistingType = newExistingType;
        component.BuildCost = newBuildCost;
        component.ResourcesAvailable = newResourcesAvailable;
        component.SustenanceCostOld = newSustenanceCostOld;
        component.SustenanceCostNew = newSustenanceCostNew;
        component.ProductionBoostOld = newProductionBoostOld;
        component.ProductionBoostNew = newProductionBoostNew;
        component.StorageOld = newStorageOld;
        component.StorageNew = newStorageNew;
        component.TransferSizeOld = newTransferSizeOld;
        component.TransferSizeNew = newTransferSizeNew;
        component.TransportCapacityOld = newTransportCapacityOld;
        component.TransportCapacityNew = newTransportCapacityNew;
        component.TransporterCountOld = newTransporterCountOld;
        component.TransporterCountNew = newTransporterCountNew;
        component.IsUpgrade = newIsUpgrade;
        component.Level = newLevel;
        component.NextLevel = newNextLevel;
        component.Amount = newAmount;
        component.LastBoostLevel = newLastBoostLevel;
        component.NextBoostLevel = newNextBoostLevel;
        component.NextBoostText = newNextBoostText;
        component.State = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectedGridCellBuildInfo() {
        RemoveComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfo);
    }

    public Code.Features.SelectedGridCellBuildInfo CreateSelectedGridCellBuildInfo() {
        return CreateComponent<Code.Features.SelectedGridCellBuildInfo>(ViewModelComponentsLookup.SelectedGridCellBuildInfo);
    }

    public void AddSelectedGridCellBuildInfo(Code.Features.SelectedGridCellBuildInfo _component) {
        AddComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfo, _component);
    }

    public void ReplaceSelectedGridCellBuildInfo(Code.Features.SelectedGridCellBuildInfo _component) {
        ReplaceComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfo, _component);
    }

    static readonly Code.Features.SelectedGridCellBuildInfoRequired selectedGridCellBuildInfoRequiredComponent = new Code.Features.SelectedGridCellBuildInfoRequired();

    /// <summary>
    /// Uses the same shared-instance toggle as isGlobalBuildInfoRequired. The flag and
    /// SelectedGridCellBuildInfo are independent components, and nothing in this class removes one
    /// when the other is added or removed.
    /// </summary>
    public bool isSelectedGridCellBuildInfoRequired {
        get { return HasComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfoRequired); }
        set {
            if (value != isSelectedGridCellBuildInfoRequired) {
                if (value) {
                    AddComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfoRequired, selectedGridCellBuildInfoRequiredComponent);
                } else {
                    RemoveComponent(ViewModelComponentsLookup.SelectedGridCellBuildInfoRequired);
                }
            }
        }
    }

    /// <summary>
    /// Claim cost of the selected cell, as one list of doubles held by reference.
    /// </summary>
    public Code.Features.SelectedGridCellClaimCost selectedGridCellClaimCost { get { return (Code.Features.SelectedGridCellClaimCost)GetComponent(ViewModelComponentsLookup.SelectedGridCellClaimCost); } }
    public bool hasSelectedGridCellClaimCost { get { return HasComponent(ViewModelComponentsLookup.SelectedGridCellClaimCost); } }

    /// <summary>
    /// Throws if a claim cost is already attached. The list is stored without copying.
    /// </summary>
    public void AddSelectedGridCellClaimCost(System.Collections.Generic.List<double> newCost) {
        var index = ViewModelComponentsLookup.SelectedGridCellClaimCost;
        var component = CreateComponent<Code.Features.SelectedGridCellClaimCost>(index);
        component.Cost = newCost;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the claim cost when it is absent. Otherwise it swaps it in and pools the old wrapper,
    /// raising one replaced event.
    /// </summary>
    public void ReplaceSelectedGridCellClaimCost(System.Collections.Generic.List<double> newCost) {
        var index = ViewModelComponentsLookup.SelectedGridCellClaimCost;
        var component = CreateComponent<Code.Features.SelectedGridCellClaimCost>(index);
        component.Cost = newCost;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectedGridCellClaimCost() {
        RemoveComponent(ViewModelComponentsLookup.SelectedGridCellClaimCost);
    }

    public Code.Features.SelectedGridCellClaimCost CreateSelectedGridCellClaimCost() {
        return CreateComponent<Code.Features.SelectedGridCellClaimCost>(ViewModelComponentsLookup.SelectedGridCellClaimCost);
    }

    public void AddSelectedGridCellClaimCost(Code.Features.SelectedGridCellClaimCost _component) {
        AddComponent(ViewModelComponentsLookup.SelectedGridCellClaimCost, _component);
    }

    public void ReplaceSelectedGridCellClaimCost(Code.Features.SelectedGridCellClaimCost _component) {
        ReplaceComponent(ViewModelComponentsLookup.SelectedGridCellClaimCost, _component);
    }

    /// <summary>
    /// Destroy preview for the selected cell: the building type, the resources spent and returned,
    /// and the production boost before destruction.
    /// </summary>
    public Code.Features.SelectedGridCellDestroyInfo selectedGridCellDestroyInfo { get { return (Code.Features.SelectedGridCellDestroyInfo)GetComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfo); } }
    public bool hasSelectedGridCellDestroyInfo { get { return HasComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfo); } }

    /// <summary>
    /// Spent and returned are independent lists. Nothing here checks that their lengths match or
    /// that returned amounts stay within spent ones.
    /// </summary>
    public void AddSelectedGridCellDestroyInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<double> newResourcesSpent, System.Collections.Generic.List<double> newResourcesReturned, System.Collections.Generic.List<double> newProductionBoostOld) {
        var index = ViewModelComponentsLookup.SelectedGridCellDestroyInfo;
        var component = CreateComponent<Code.Features.SelectedGridCellDestroyInfo>(index);
        component.Type = newType;
        component.ResourcesSpent = newResourcesSpent;
        component.ResourcesReturned = newResourcesReturned;
        component.ProductionBoostOld = newProductionBoostOld;
        AddComponent(index, component);
    }

    public void ReplaceSelectedGridCellDestroyInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<double> newResourcesSpent, System.Collections.Generic.List<double> newResourcesReturned, System.Collections.Generic.List<double> newProductionBoostOld) {
        var index = ViewModelComponentsLookup.SelectedGridCellDestroyInfo;
        var component = CreateComponent<Code.Features.SelectedGridCellDestroyInfo>(index);
        component.Type = newType;
        component.ResourcesSpent = newResourcesSpent;
        component.ResourcesReturned = newResourcesReturned;
        component.ProductionBoostOld = newProductionBoostOld;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectedGridCellDestroyInfo() {
        RemoveComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfo);
    }

    public Code.Features.SelectedGridCellDestroyInfo CreateSelectedGridCellDestroyInfo() {
        return CreateComponent<Code.Features.SelectedGridCellDestroyInfo>(ViewModelComponentsLookup.SelectedGridCellDestroyInfo);
    }

    public void AddSelectedGridCellDestroyInfo(Code.Features.SelectedGridCellDestroyInfo _component) {
        AddComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfo, _component);
    }

    public void ReplaceSelectedGridCellDestroyInfo(Code.Features.SelectedGridCellDestroyInfo _component) {
        ReplaceComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfo, _component);
    }

    static readonly Code.Features.SelectedGridCellDestroyInfoRequired selectedGridCellDestroyInfoRequiredComponent = new Code.Features.SelectedGridCellDestroyInfoRequired();

    /// <summary>
    /// Toggle for the destroy-info flag, shaped like the other flag properties. The equality check
    /// means repeated true or false assignments do nothing after the first.
    /// </summary>
    public bool isSelectedGridCellDestroyInfoRequired {
        get { return HasComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfoRequired); }
        set {
            if (value != isSelectedGridCellDestroyInfoRequired) {
                if (value) {
                    AddComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfoRequired, selectedGridCellDestroyInfoRequiredComponent);
                } else {
                    RemoveComponent(ViewModelComponentsLookup.SelectedGridCellDestroyInfoRequired);
                }
            }
        }
    }

    /// <summary>
    /// Holds a HashSet of GameEntity targets, so each entity appears at most once under the set's
    /// equality.
    /// </summary>
    public Code.Features.SelectedGridCellResourceLinkInfo selectedGridCellResourceLinkInfo { get { return (Code.Features.SelectedGridCellResourceLinkInfo)GetComponent(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo); } }
    public bool hasSelectedGridCellResourceLinkInfo { get { return HasComponent(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo); } }

    /// <summary>
    /// The set is stored by reference, so targets added to it later appear on the entity without
    /// any event.
    /// </summary>
    public void AddSelectedGridCellResourceLinkInfo(System.Collections.Generic.HashSet<GameEntity> newViableTargets) {
        var index = ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo;
        var component = CreateComponent<Code.Features.SelectedGridCellResourceLinkInfo>(index);
        component.ViableTargets = newViableTargets;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping in a new set raises the replaced event. The previous wrapper still references its
    /// own set, which is neither cleared nor copied here.
    /// </summary>
    public void ReplaceSelectedGridCellResourceLinkInfo(System.Collections.Generic.HashSet<GameEntity> newViableTargets) {
        var index = ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo;
        var component = CreateComponent<Code.Features.SelectedGridCellResourceLinkInfo>(index);
        component.ViableTargets = newViableTargets;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectedGridCellResourceLinkInfo() {
        RemoveComponent(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo);
    }

    public Code.Features.SelectedGridCellResourceLinkInfo CreateSelectedGridCellResourceLinkInfo() {
        return CreateComponent<Code.Features.SelectedGridCellResourceLinkInfo>(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo);
    }

    public void AddSelectedGridCellResourceLinkInfo(Code.Features.SelectedGridCellResourceLinkInfo _component) {
        AddComponent(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo, _component);
    }

    public void ReplaceSelectedGridCellResourceLinkInfo(Code.Features.SelectedGridCellResourceLinkInfo _component) {
        ReplaceComponent(ViewModelComponentsLookup.SelectedGridCellResourceLinkInfo, _component);
    }

    /// <summary>
    /// Current resource amounts alongside a normalized version, as two lists held by reference.
    /// </summary>
    public Code.Features.TotalAvailableResources totalAvailableResources { get { return (Code.Features.TotalAvailableResources)GetComponent(ViewModelComponentsLookup.TotalAvailableResources); } }
    public bool hasTotalAvailableResources { get { return HasComponent(ViewModelComponentsLookup.TotalAvailableResources); } }

    /// <summary>
    /// The two lists are not tied together here. Keeping NormalizedAmount consistent with Amount,
    /// element by element, is up to the caller.
    /// </summary>
    public void AddTotalAvailableResources(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalizedAmount) {
        var index = ViewModelComponentsLookup.TotalAvailableResources;
        var component = CreateComponent<Code.Features.TotalAvailableResources>(index);
        component.Amount = newAmount;
        component.NormalizedAmount = newNormalizedAmount;
        AddComponent(index, component);
    }

    public void ReplaceTotalAvailableResources(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalizedAmount) {
        var index = ViewModelComponentsLookup.TotalAvailableResources;
        var component = CreateComponent<Code.Features.TotalAvailableResources>(index);
        component.Amount = newAmount;
        component.NormalizedAmount = newNormalizedAmount;
        ReplaceComponent(index, component);
    }

    public void RemoveTotalAvailableResources() {
        RemoveComponent(ViewModelComponentsLookup.TotalAvailableResources);
    }

    public Code.Features.TotalAvailableResources CreateTotalAvailableResources() {
        return CreateComponent<Code.Features.TotalAvailableResources>(ViewModelComponentsLookup.TotalAvailableResources);
    }

    public void AddTotalAvailableResources(Code.Features.TotalAvailableResources _component) {
        AddComponent(ViewModelComponentsLookup.TotalAvailableResources, _component);
    }

    public void ReplaceTotalAvailableResources(Code.Features.TotalAvailableResources _component) {
        ReplaceComponent(ViewModelComponentsLookup.TotalAvailableResources, _component);
    }

    /// <summary>
    /// Storage amount per resource, as one list of doubles held by reference.
    /// </summary>
    public Code.Features.TotalAvailableStorage totalAvailableStorage { get { return (Code.Features.TotalAvailableStorage)GetComponent(ViewModelComponentsLookup.TotalAvailableStorage); } }
    public bool hasTotalAvailableStorage { get { return HasComponent(ViewModelComponentsLookup.TotalAvailableStorage); } }

    public void AddTotalAvailableStorage(System.Collections.Generic.List<double> newAmount) {
        var index = ViewModelComponentsLookup.TotalAvailableStorage;
        var component = CreateComponent<Code.Features.TotalAvailableStorage>(index);
        component.Amount = newAmount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is missing and otherwise swaps it in. Passing the list already
    /// held still raises an event.
    /// </summary>
    public void ReplaceTotalAvailableStorage(System.Collections.Generic.List<double> newAmount) {
        var index = ViewModelComponentsLookup.TotalAvailableStorage;
        var component = CreateComponent<Code.Features.TotalAvailableStorage>(index);
        component.Amount = newAmount;
        ReplaceComponent(index, component);
    }

    public void RemoveTotalAvailableStorage() {
        RemoveComponent(ViewModelComponentsLookup.TotalAvailableStorage);
    }

    public Code.Features.TotalAvailableStorage CreateTotalAvailableStorage() {
        return CreateComponent<Code.Features.TotalAvailableStorage>(ViewModelComponentsLookup.TotalAvailableStorage);
    }

    public void AddTotalAvailableStorage(Code.Features.TotalAvailableStorage _component) {
        AddComponent(ViewModelComponentsLookup.TotalAvailableStorage, _component);
    }

    public void ReplaceTotalAvailableStorage(Code.Features.TotalAvailableStorage _component) {
        ReplaceComponent(ViewModelComponentsLookup.TotalAvailableStorage, _component);
    }

    /// <summary>
    /// Has the same shape as TotalAvailableResources, an Amount list with a normalized list, but
    /// the second field is named Normalized.
    /// </summary>
    public Code.Features.TotalProduction totalProduction { get { return (Code.Features.TotalProduction)GetComponent(ViewModelComponentsLookup.TotalProduction); } }
    public bool hasTotalProduction { get { return HasComponent(ViewModelComponentsLookup.TotalProduction); } }

    public void AddTotalProduction(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalized) {
        var index = ViewModelComponentsLookup.TotalProduction;
        var component = CreateComponent<Code.Features.TotalProduction>(index);
        component.Amount = newAmount;
        component.Normalized = newNormalized;
        AddComponent(index, component);
    }

    public void ReplaceTotalProduction(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalized) {
        var index = ViewModelComponentsLookup.TotalProduction;
        var component = CreateComponent<Code.Features.TotalProduction>(index);
        component.Amount = newAmount;
        component.Normalized = newNormalized;
        ReplaceComponent(index, component);
    }

    public void RemoveTotalProduction() {
        RemoveComponent(ViewModelComponentsLookup.TotalProduction);
    }

    public Code.Features.TotalProduction CreateTotalProduction() {
        return CreateComponent<Code.Features.TotalProduction>(ViewModelComponentsLookup.TotalProduction);
    }

    public void AddTotalProduction(Code.Features.TotalProduction _component) {
        AddComponent(ViewModelComponentsLookup.TotalProduction, _component);
    }

    public void ReplaceTotalProduction(Code.Features.TotalProduction _component) {
        ReplaceComponent(ViewModelComponentsLookup.TotalProduction, _component);
    }

    /// <summary>
    /// Unlike the typed view links above, this one holds a bare UnityEngine.GameObject.
    /// </summary>
    public Code.Features.UpgradableIconViewLink upgradableIconViewLink { get { return (Code.Features.UpgradableIconViewLink)GetComponent(ViewModelComponentsLookup.UpgradableIconViewLink); } }
    public bool hasUpgradableIconViewLink { get { return HasComponent(ViewModelComponentsLookup.UpgradableIconViewLink); } }

    /// <summary>
    /// A Unity object destroyed elsewhere compares equal to null under Unity's overloaded equality,
    /// yet the field still holds the reference. Code reading View needs to test it before use.
    /// </summary>
    public void AddUpgradableIconViewLink(UnityEngine.GameObject newView) {
        var index = ViewModelComponentsLookup.UpgradableIconViewLink;
        var component = CreateComponent<Code.Features.UpgradableIconViewLink>(index);
        component.View = newView;
        AddComponent(index, component);
    }

    public void ReplaceUpgradableIconViewLink(UnityEngine.GameObject newView) {
        var index = ViewModelComponentsLookup.UpgradableIconViewLink;
        var component = CreateComponent<Code.Features.UpgradableIconViewLink>(index);
        component.View = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveUpgradableIconViewLink() {
        RemoveComponent(ViewModelComponentsLookup.UpgradableIconViewLink);
    }

    public Code.Features.UpgradableIconViewLink CreateUpgradableIconViewLink() {
        return CreateComponent<Code.Features.UpgradableIconViewLink>(ViewModelComponentsLookup.UpgradableIconViewLink);
    }

    public void AddUpgradableIconViewLink(Code.Features.UpgradableIconViewLink _component) {
        AddComponent(ViewModelComponentsLookup.UpgradableIconViewLink, _component);
    }

    public void ReplaceUpgradableIconViewLink(Code.Features.UpgradableIconViewLink _component) {
        ReplaceComponent(ViewModelComponentsLookup.UpgradableIconViewLink, _component);
    }

    /// <summary>
    /// The View component holds a GameObject in its Go field, stored by reference like the other
    /// links.
    /// </summary>
    public Code.Features.View view { get { return (Code.Features.View)GetComponent(ViewModelComponentsLookup.View); } }
    public bool hasView { get { return HasComponent(ViewModelComponentsLookup.View); } }

    /// <summary>
    /// Throws if a View is already attached. To point at a different GameObject, use ReplaceView.
    /// </summary>
    public void AddView(UnityEngine.GameObject newGo) {
        var index = ViewModelComponentsLookup.View;
        var component = CreateComponent<Code.Features.View>(index);
        component.Go = newGo;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the View when it is absent. Otherwise it swaps in a new wrapper, pools the old one and
    /// raises the replaced event.
    /// </summary>
    public void ReplaceView(UnityEngine.GameObject newGo) {
        var index = ViewModelComponentsLookup.View;
        var component = CreateComponent<Code.Features.View>(index);
        component.Go = newGo;
        ReplaceComponent(index, component);
    }

    public void RemoveView() {
        RemoveComponent(ViewModelComponentsLookup.View);
    }

    public Code.Features.View CreateView() {
        return CreateComponent<Code.Features.View>(ViewModelComponentsLookup.View);
    }

    public void AddView(Code.Features.View _component) {
        AddComponent(ViewModelComponentsLookup.View, _component);
    }

    public void ReplaceView(Code.Features.View _component) {
        ReplaceComponent(ViewModelComponentsLookup.View, _component);
    }

    /// <summary>
    /// A single field-less instance is shared by every visible entity and attached directly.
    /// </summary>
    static readonly Code.Features.VisibleComponent visibleComponent = new Code.Features.VisibleComponent();

    /// <summary>
    /// Visibility is the presence of the component. For example, an entity starts without it, so
    /// isVisible reads false. Setting true adds the shared instance, a second true is skipped by
    /// the comparison, and false removes the instance again.
    /// </summary>
    public bool isVisible {
        get { return HasComponent(ViewModelComponentsLookup.Visible); }
        set {
            if (value != isVisible) {
                if (value) {
                    AddComponent(ViewModelComponentsLookup.Visible, visibleComponent);
                } else {
                    RemoveComponent(ViewModelComponentsLookup.Visible);
                }
            }
        }
    }
}
