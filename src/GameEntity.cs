/*
 * Gives GameEntity typed members for each component slot it uses, so game code can read, test,
 * add, replace and remove components by name instead of by raw integer index. Each data component
 * gets a casting getter, a has-check, Add and Replace methods that fill a pooled instance field by
 * field, a Remove, a Create that only fetches a pooled instance, and Add and Replace overloads
 * that take a ready-made component. Flag components with no data are instead switched on and off
 * through a bool property that attaches one static instance shared by every entity. Each
 * component's members all address storage through the same integer written into their bodies, so
 * that number must change in every member of a component at once or reads and writes would land in
 * different slots.
 */
using Code.Features;
using Code.Features.ClaimLandEffect;
using Code.Features.EdgeMove;
using Code.Features.GridMove;
using Code.Features.Quests;

/// <summary>
/// Entitas.Entity holds the component array, the per-slot pools and the add, replace and remove
/// events. The members below only choose the slot and fill the fields before handing the component
/// to those base methods.
/// </summary>
public sealed class GameEntity : Entitas.Entity {

    /// <summary>
    /// Casts whatever is stored in slot 0. Check hasAdditionalLandBuyCost first, because Entitas
    /// throws when asked for a component the entity does not hold.
    /// </summary>
    public AdditionalLandBuyCost additionalLandBuyCost { get { return (AdditionalLandBuyCost)GetComponent(0); } }
    public bool hasAdditionalLandBuyCost { get { return HasComponent(0); } }

    /// <summary>
    /// Takes an instance from slot 0's pool and stores the caller's list reference in it, not a
    /// copy. Later edits made through that list change the component without raising any Entitas
    /// event. AddComponent throws if the entity already has slot 0, so use Replace when a cost may
    /// already be set.
    /// </summary>
    public void AddAdditionalLandBuyCost(System.Collections.Generic.List<double> newAmount) {
        var index = 0;
        var component = CreateComponent<AdditionalLandBuyCost>(index);
        component.Amount = newAmount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not slot 0 is filled. A fresh pooled instance is built on every call, so
    /// even passing the same list object again produces a different component. Entitas then treats
    /// the call as a replacement and pushes the old instance back into the pool, so no reference to
    /// the previous component should be kept.
    /// </summary>
    public void ReplaceAdditionalLandBuyCost(System.Collections.Generic.List<double> newAmount) {
        var index = 0;
        var component = CreateComponent<AdditionalLandBuyCost>(index);
        component.Amount = newAmount;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws when removing an absent component, so gate this on hasAdditionalLandBuyCost.
    /// The removed instance returns to the slot's pool and may later be handed out again by
    /// CreateComponent.
    /// </summary>
    public void RemoveAdditionalLandBuyCost() {
        RemoveComponent(0);
    }

    /// <summary>
    /// Returns a pooled instance without attaching it. A reused instance can still hold the Amount
    /// list from its earlier owner, so set every field before passing it to the single-argument Add
    /// or Replace.
    /// </summary>
    public AdditionalLandBuyCost CreateAdditionalLandBuyCost() {
        return CreateComponent<AdditionalLandBuyCost>(0);
    }

    /// <summary>
    /// Attaches the caller's instance exactly as it is, with no copying and no field checks. The
    /// same duplicate-add rule as the field-wise Add applies.
    /// </summary>
    public void AddAdditionalLandBuyCost(AdditionalLandBuyCost _component) {
        AddComponent(0, _component);
    }

    public void ReplaceAdditionalLandBuyCost(AdditionalLandBuyCost _component) {
        ReplaceComponent(0, _component);
    }

    /// <summary>
    /// Slot 1 stores a BuildingType in Data. The getter returns the live stored component, so
    /// assigning building.Data directly changes the entity without the replace event that
    /// ReplaceBuilding raises.
    /// </summary>
    public Building building { get { return (Building)GetComponent(1); } }
    public bool hasBuilding { get { return HasComponent(1); } }

    /// <summary>
    /// Entitas allows one component per slot, so an entity carries at most one Building. A second
    /// AddBuilding throws rather than stacking, and changing the type goes through ReplaceBuilding.
    /// </summary>
    public void AddBuilding(BuildingType newData) {
        var index = 1;
        var component = CreateComponent<Building>(index);
        component.Data = newData;
        AddComponent(index, component);
    }

    public void ReplaceBuilding(BuildingType newData) {
        var index = 1;
        var component = CreateComponent<Building>(index);
        component.Data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveBuilding() {
        RemoveComponent(1);
    }

    public Building CreateBuilding() {
        return CreateComponent<Building>(1);
    }

    public void AddBuilding(Building _component) {
        AddComponent(1, _component);
    }

    public void ReplaceBuilding(Building _component) {
        ReplaceComponent(1, _component);
    }

    /// <summary>
    /// Slot 2 holds one CellStates value in States. Reading it without hasCellState throws, as with
    /// every data getter here.
    /// </summary>
    public CellState cellState { get { return (CellState)GetComponent(2); } }
    public bool hasCellState { get { return HasComponent(2); } }

    public void AddCellState(CellStates newStates) {
        var index = 2;
        var component = CreateComponent<CellState>(index);
        component.States = newStates;
        AddComponent(index, component);
    }

    /// <summary>
    /// Suits repeated state changes. It does not throw when slot 2 is empty, and each call attaches
    /// a new instance, so observers of slot 2 see every change, even one that sets the same States
    /// again.
    /// </summary>
    public void ReplaceCellState(CellStates newStates) {
        var index = 2;
        var component = CreateComponent<CellState>(index);
        component.States = newStates;
        ReplaceComponent(index, component);
    }

    public void RemoveCellState() {
        RemoveComponent(2);
    }

    public CellState CreateCellState() {
        return CreateComponent<CellState>(2);
    }

    public void AddCellState(CellState _component) {
        AddComponent(2, _component);
    }

    public void ReplaceCellState(CellState _component) {
        ReplaceComponent(2, _component);
    }

    /// <summary>
    /// Slot 3 bundles two unlock lists, one of TerrainType and one of BuildingType, in a single
    /// component.
    /// </summary>
    public ClaimLandEffect claimLandEffect { get { return (ClaimLandEffect)GetComponent(3); } }
    public bool hasClaimLandEffect { get { return HasComponent(3); } }

    /// <summary>
    /// Both lists are stored by reference as given. A null argument leaves that field null, because
    /// nothing here checks or defaults either list.
    /// </summary>
    public void AddClaimLandEffect(System.Collections.Generic.List<TerrainType> newUnlocksTerrain, System.Collections.Generic.List<BuildingType> newUnlocksBuilding) {
        var index = 3;
        var component = CreateComponent<ClaimLandEffect>(index);
        component.UnlocksTerrain = newUnlocksTerrain;
        component.UnlocksBuilding = newUnlocksBuilding;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing back the same two list objects after editing them still builds a new component. This
    /// makes Entitas raise a replace event for an in-place list edit that would otherwise go
    /// unseen.
    /// </summary>
    public void ReplaceClaimLandEffect(System.Collections.Generic.List<TerrainType> newUnlocksTerrain, System.Collections.Generic.List<BuildingType> newUnlocksBuilding) {
        var index = 3;
        var component = CreateComponent<ClaimLandEffect>(index);
        component.UnlocksTerrain = newUnlocksTerrain;
        component.UnlocksBuilding = newUnlocksBuilding;
        ReplaceComponent(index, component);
    }

    public void RemoveClaimLandEffect() {
        RemoveComponent(3);
    }

    public ClaimLandEffect CreateClaimLandEffect() {
        return CreateComponent<ClaimLandEffect>(3);
    }

    public void AddClaimLandEffect(ClaimLandEffect _component) {
        AddComponent(3, _component);
    }

    public void ReplaceClaimLandEffect(ClaimLandEffect _component) {
        ReplaceComponent(3, _component);
    }

    /// <summary>
    /// Slot 4 carries a building under construction: its type, level, the two resource lists and
    /// the resource currently being worked on.
    /// </summary>
    public Construction construction { get { return (Construction)GetComponent(4); } }
    public bool hasConstruction { get { return HasComponent(4); } }

    /// <summary>
    /// Sets all five fields on a pooled instance before attaching it. ResourcesNeeded and
    /// ResourcesLeft are separate parameters, but nothing copies them. Passing one list as both
    /// makes them the same object: given [10, 5] for both, lowering Left[0] to 7 would also make
    /// Needed[0] read 7.
    /// </summary>
    public void AddConstruction(BuildingType newType, int newLevel, System.Collections.Generic.List<double> newResourcesNeeded, System.Collections.Generic.List<double> newResourcesLeft, ResourceType newCurrentResource) {
        var index = 4;
        var component = CreateComponent<Construction>(index);
        component.Type = newType;
        component.Level = newLevel;
        component.ResourcesNeeded = newResourcesNeeded;
        component.ResourcesLeft = newResourcesLeft;
        component.CurrentResource = newCurrentResource;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is overwritten, so changing only CurrentResource or Level still needs the other
    /// four values read from construction and passed back. Otherwise the lists or the type would be
    /// replaced by whatever arguments were given.
    /// </summary>
    public void ReplaceConstruction(BuildingType newType, int newLevel, System.Collections.Generic.List<double> newResourcesNeeded, System.Collections.Generic.List<double> newResourcesLeft, ResourceType newCurrentResource) {
        var index = 4;
        var component = CreateComponent<Construction>(index);
        component.Type = newType;
        component.Level = newLevel;
        component.ResourcesNeeded = newResourcesNeeded;
        component.ResourcesLeft = newResourcesLeft;
        component.CurrentResource = newCurrentResource;
        ReplaceComponent(index, component);
    }

    public void RemoveConstruction() {
        RemoveComponent(4);
    }

    /// <summary>
    /// The pooled instance may keep both lists from a previous construction. Assign fresh lists
    /// before attaching it, or two entities could end up sharing them.
    /// </summary>
    public Construction CreateConstruction() {
        return CreateComponent<Construction>(4);
    }

    public void AddConstruction(Construction _component) {
        AddComponent(4, _component);
    }

    public void ReplaceConstruction(Construction _component) {
        ReplaceComponent(4, _component);
    }

    /// <summary>
    /// Slot 5 holds a single float Time.
    /// </summary>
    public CurrentTime currentTime { get { return (CurrentTime)GetComponent(5); } }
    public bool hasCurrentTime { get { return HasComponent(5); } }

    public void AddCurrentTime(float newTime) {
        var index = 5;
        var component = CreateComponent<CurrentTime>(index);
        component.Time = newTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Calling this every frame does not grow the pool. Each call takes one instance from the pool
    /// and returns the one it replaces, so in steady use two instances alternate.
    /// </summary>
    public void ReplaceCurrentTime(float newTime) {
        var index = 5;
        var component = CreateComponent<CurrentTime>(index);
        component.Time = newTime;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentTime() {
        RemoveComponent(5);
    }

    public CurrentTime CreateCurrentTime() {
        return CreateComponent<CurrentTime>(5);
    }

    public void AddCurrentTime(CurrentTime _component) {
        AddComponent(5, _component);
    }

    public void ReplaceCurrentTime(CurrentTime _component) {
        ReplaceComponent(5, _component);
    }

    /// <summary>
    /// Slot 6 holds one GridPoint2 target. It is independent of GridMoverDestination in slot 14, so
    /// an entity can hold both at once.
    /// </summary>
    public EdgeMoveDestination edgeMoveDestination { get { return (EdgeMoveDestination)GetComponent(6); } }
    public bool hasEdgeMoveDestination { get { return HasComponent(6); } }

    /// <summary>
    /// GridPoint2 comes from the Gamelogic.Grids2 library and is stored exactly as passed, with no
    /// check that it lies on any grid.
    /// </summary>
    public void AddEdgeMoveDestination(Gamelogic.Grids2.GridPoint2 newDestination) {
        var index = 6;
        var component = CreateComponent<EdgeMoveDestination>(index);
        component.Destination = newDestination;
        AddComponent(index, component);
    }

    public void ReplaceEdgeMoveDestination(Gamelogic.Grids2.GridPoint2 newDestination) {
        var index = 6;
        var component = CreateComponent<EdgeMoveDestination>(index);
        component.Destination = newDestination;
        ReplaceComponent(index, component);
    }

    public void RemoveEdgeMoveDestination() {
        RemoveComponent(6);
    }

    public EdgeMoveDestination CreateEdgeMoveDestination() {
        return CreateComponent<EdgeMoveDestination>(6);
    }

    public void AddEdgeMoveDestination(EdgeMoveDestination _component) {
        AddComponent(6, _component);
    }

    public void ReplaceEdgeMoveDestination(EdgeMoveDestination _component) {
        ReplaceComponent(6, _component);
    }

    /// <summary>
    /// Slot 7 combines two GridPoint2 side values, the current hex and two floats for progress and
    /// direction along the current side.
    /// </summary>
    public EdgeMover edgeMover { get { return (EdgeMover)GetComponent(7); } }
    public bool hasEdgeMover { get { return HasComponent(7); } }

    /// <summary>
    /// No field is validated or clamped here. A CurrentSideProgress or CurrentSideDirection outside
    /// whatever range the movement code expects is stored unchanged.
    /// </summary>
    public void AddEdgeMover(Gamelogic.Grids2.GridPoint2 newDestinationHexSide, Gamelogic.Grids2.GridPoint2 newCurrentHex, Gamelogic.Grids2.GridPoint2 newCurrentHexSide, float newCurrentSideProgress, float newCurrentSideDirection) {
        var index = 7;
        var component = CreateComponent<EdgeMover>(index);
        component.DestinationHexSide = newDestinationHexSide;
        component.CurrentHex = newCurrentHex;
        component.CurrentHexSide = newCurrentHexSide;
        component.CurrentSideProgress = newCurrentSideProgress;
        component.CurrentSideDirection = newCurrentSideDirection;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call overwrites all five fields. Advancing only CurrentSideProgress still needs the
    /// other four values from edgeMover passed back, or the destination and hex data would be reset
    /// to the arguments.
    /// </summary>
    public void ReplaceEdgeMover(Gamelogic.Grids2.GridPoint2 newDestinationHexSide, Gamelogic.Grids2.GridPoint2 newCurrentHex, Gamelogic.Grids2.GridPoint2 newCurrentHexSide, float newCurrentSideProgress, float newCurrentSideDirection) {
        var index = 7;
        var component = CreateComponent<EdgeMover>(index);
        component.DestinationHexSide = newDestinationHexSide;
        component.CurrentHex = newCurrentHex;
        component.CurrentHexSide = newCurrentHexSide;
        component.CurrentSideProgress = newCurrentSideProgress;
        component.CurrentSideDirection = newCurrentSideDirection;
        ReplaceComponent(index, component);
    }

    public void RemoveEdgeMover() {
        RemoveComponent(7);
    }

    public EdgeMover CreateEdgeMover() {
        return CreateComponent<EdgeMover>(7);
    }

    public void AddEdgeMover(EdgeMover _component) {
        AddComponent(7, _component);
    }

    public void ReplaceEdgeMover(EdgeMover _component) {
        ReplaceComponent(7, _component);
    }

    /// <summary>
    /// Slot 8 stores the current State together with its Type, both using types nested in FsmData.
    /// </summary>
    public FsmData fsmData { get { return (FsmData)GetComponent(8); } }
    public bool hasFsmData { get { return HasComponent(8); } }

    public void AddFsmData(FsmData.FsmState newState, FsmData.FsmType newType) {
        var index = 8;
        var component = CreateComponent<FsmData>(index);
        component.State = newState;
        component.Type = newType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Type is overwritten along with State. Changing just the state means passing fsmData.Type
    /// back in, or the entity's machine type changes too.
    /// </summary>
    public void ReplaceFsmData(FsmData.FsmState newState, FsmData.FsmType newType) {
        var index = 8;
        var component = CreateComponent<FsmData>(index);
        component.State = newState;
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveFsmData() {
        RemoveComponent(8);
    }

    public FsmData CreateFsmData() {
        return CreateComponent<FsmData>(8);
    }

    public void AddFsmData(FsmData _component) {
        AddComponent(8, _component);
    }

    public void ReplaceFsmData(FsmData _component) {
        ReplaceComponent(8, _component);
    }

    /// <summary>
    /// Slot 9 is separate from FsmData in slot 8. An entity can therefore hold a pending NextState
    /// while its current State stays unchanged until other code applies the transition and removes
    /// this component.
    /// </summary>
    public FsmTransition fsmTransition { get { return (FsmTransition)GetComponent(9); } }
    public bool hasFsmTransition { get { return HasComponent(9); } }

    /// <summary>
    /// Entitas throws on a second Add while a transition is still pending. ReplaceFsmTransition
    /// overwrites a pending request instead, and the last request wins.
    /// </summary>
    public void AddFsmTransition(FsmData.FsmState newNextState) {
        var index = 9;
        var component = CreateComponent<FsmTransition>(index);
        component.NextState = newNextState;
        AddComponent(index, component);
    }

    public void ReplaceFsmTransition(FsmData.FsmState newNextState) {
        var index = 9;
        var component = CreateComponent<FsmTransition>(index);
        component.NextState = newNextState;
        ReplaceComponent(index, component);
    }

    public void RemoveFsmTransition() {
        RemoveComponent(9);
    }

    public FsmTransition CreateFsmTransition() {
        return CreateComponent<FsmTransition>(9);
    }

    public void AddFsmTransition(FsmTransition _component) {
        AddComponent(9, _component);
    }

    public void ReplaceFsmTransition(FsmTransition _component) {
        ReplaceComponent(9, _component);
    }

    /// <summary>
    /// Slot 10 pairs a float Multiplier with the BuildingType it targets.
    /// </summary>
    public GlobalCartCapacityBoost globalCartCapacityBoost { get { return (GlobalCartCapacityBoost)GetComponent(10); } }
    public bool hasGlobalCartCapacityBoost { get { return HasComponent(10); } }

    /// <summary>
    /// Multiplier is stored as given, so zero or negative values are accepted. One entity holds at
    /// most one such boost, so boosts for several building types need several entities.
    /// </summary>
    public void AddGlobalCartCapacityBoost(float newMultiplier, BuildingType newBuildingType) {
        var index = 10;
        var component = CreateComponent<GlobalCartCapacityBoost>(index);
        component.Multiplier = newMultiplier;
        component.BuildingType = newBuildingType;
        AddComponent(index, component);
    }

    public void ReplaceGlobalCartCapacityBoost(float newMultiplier, BuildingType newBuildingType) {
        var index = 10;
        var component = CreateComponent<GlobalCartCapacityBoost>(index);
        component.Multiplier = newMultiplier;
        component.BuildingType = newBuildingType;
        ReplaceComponent(index, component);
    }

    public void RemoveGlobalCartCapacityBoost() {
        RemoveComponent(10);
    }

    public GlobalCartCapacityBoost CreateGlobalCartCapacityBoost() {
        return CreateComponent<GlobalCartCapacityBoost>(10);
    }

    public void AddGlobalCartCapacityBoost(GlobalCartCapacityBoost _component) {
        AddComponent(10, _component);
    }

    public void ReplaceGlobalCartCapacityBoost(GlobalCartCapacityBoost _component) {
        ReplaceComponent(10, _component);
    }

    /// <summary>
    /// Slot 11 holds a single float Multiplier with no target type, unlike the cart and production
    /// boosts.
    /// </summary>
    public GlobalPrestigeBoost globalPrestigeBoost { get { return (GlobalPrestigeBoost)GetComponent(11); } }
    public bool hasGlobalPrestigeBoost { get { return HasComponent(11); } }

    public void AddGlobalPrestigeBoost(float newMultiplier) {
        var index = 11;
        var component = CreateComponent<GlobalPrestigeBoost>(index);
        component.Multiplier = newMultiplier;
        AddComponent(index, component);
    }

    public void ReplaceGlobalPrestigeBoost(float newMultiplier) {
        var index = 11;
        var component = CreateComponent<GlobalPrestigeBoost>(index);
        component.Multiplier = newMultiplier;
        ReplaceComponent(index, component);
    }

    public void RemoveGlobalPrestigeBoost() {
        RemoveComponent(11);
    }

    public GlobalPrestigeBoost CreateGlobalPrestigeBoost() {
        return CreateComponent<GlobalPrestigeBoost>(11);
    }

    public void AddGlobalPrestigeBoost(GlobalPrestigeBoost _component) {
        AddComponent(11, _component);
    }

    public void ReplaceGlobalPrestigeBoost(GlobalPrestigeBoost _component) {
        ReplaceComponent(11, _component);
    }

    /// <summary>
    /// Slot 12 pairs a multiplier with both a BuildingType and a ResourceType.
    /// </summary>
    public GlobalProductionBoost globalProductionBoost { get { return (GlobalProductionBoost)GetComponent(12); } }
    public bool hasGlobalProductionBoost { get { return HasComponent(12); } }

    /// <summary>
    /// All three fields are assigned on every Add and Replace, so none keeps a value left in the
    /// pooled instance from its earlier use.
    /// </summary>
    public void AddGlobalProductionBoost(float newMultiplier, BuildingType newBuildingType, ResourceType newResourceType) {
        var index = 12;
        var component = CreateComponent<GlobalProductionBoost>(index);
        component.Multiplier = newMultiplier;
        component.BuildingType = newBuildingType;
        component.ResourceType = newResourceType;
        AddComponent(index, component);
    }

    public void ReplaceGlobalProductionBoost(float newMultiplier, BuildingType newBuildingType, ResourceType newResourceType) {
        var index = 12;
        var component = CreateComponent<GlobalProductionBoost>(index);
        component.Multiplier = newMultiplier;
        component.BuildingType = newBuildingType;
        component.ResourceType = newResourceType;
        ReplaceComponent(index, component);
    }

    public void RemoveGlobalProductionBoost() {
        RemoveComponent(12);
    }

    public GlobalProductionBoost CreateGlobalProductionBoost() {
        return CreateComponent<GlobalProductionBoost>(12);
    }

    public void AddGlobalProductionBoost(GlobalProductionBoost _component) {
        AddComponent(12, _component);
    }

    public void ReplaceGlobalProductionBoost(GlobalProductionBoost _component) {
        ReplaceComponent(12, _component);
    }

	/// <summary>
	/// One static instance serves every entity carrying this flag in slot 13. It is never created
	/// through the pool here and carries no data, so it must not be given per-entity fields.
	/// </summary>
	static readonly GlobalResourceProvider globalResourceProviderComponent = new GlobalResourceProvider();

    /// <summary>
    /// The getter only tests slot 13. The setter compares with the current state first, so setting
    /// true twice, or false on an entity without the flag, does nothing instead of hitting
    /// Entitas's duplicate-add or missing-remove exceptions.
    /// </summary>
    public bool isGlobalResourceProvider {
        get { return HasComponent(13); }
        set {
            if (value != isGlobalResourceProvider) {
                var index = 13;
                if (value) {
                    AddComponent(index, globalResourceProviderComponent);
 
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 14 holds a GridPoint2 Destination, independent of the edge-move target in slot 6.
    /// </summary>
    public GridMoverDestination gridMoverDestination { get { return (GridMoverDestination)GetComponent(14); } }
    public bool hasGridMoverDestination { get { return HasComponent(14); } }

    public void AddGridMoverDestination(Gamelogic.Grids2.GridPoint2 newDestination) {
        var index = 14;
        var component = CreateComponent<GridMoverDestination>(index);
        component.Destination = newDestination;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace is the call to use when a destination may already be set. AddGridMoverDestination
    /// throws if slot 14 is filled.
    /// </summary>
    public void ReplaceGridMoverDestination(Gamelogic.Grids2.GridPoint2 newDestination) {
        var index = 14;
        var component = CreateComponent<GridMoverDestination>(index);
        component.Destination = newDestination;
        ReplaceComponent(index, component);
    }

    public void RemoveGridMoverDestination() {
        RemoveComponent(14);
    }

    public GridMoverDestination CreateGridMoverDestination() {
        return CreateComponent<GridMoverDestination>(14);
    }

    public void AddGridMoverDestination(GridMoverDestination _component) {
        AddComponent(14, _component);
    }

    public void ReplaceGridMoverDestination(GridMoverDestination _component) {
        ReplaceComponent(14, _component);
    }

	/// <summary>
	/// A shared, data-free instance for the flag in slot 15. Every hidden entity references this
	/// same object.
	/// </summary>
	static readonly Hidden hiddenComponent = new Hidden();

    /// <summary>
    /// Toggling is idempotent for the same reason as the other flag setters. Only a real change
    /// from false to true or true to false reaches Entitas and raises an add or remove event.
    /// </summary>
    public bool isHidden {
        get { return HasComponent(15); }
        set {
            if (value != isHidden) {
                var index = 15;
                if (value) {
                    AddComponent(index, hiddenComponent);
 
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 16 stores an int in Data. No range is enforced, so zero or negative levels are stored
    /// as given.
    /// </summary>
    public Level level { get { return (Level)GetComponent(16); } }
    public bool hasLevel { get { return HasComponent(16); } }

    public void AddLevel(int newData) {
        var index = 16;
        var component = CreateComponent<Level>(index);
        component.Data = newData;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same number still swaps in a new instance and raises a replace event.
    /// Comparing with level.Data first is the way to avoid events when nothing changed.
    /// </summary>
    public void ReplaceLevel(int newData) {
        var index = 16;
        var component = CreateComponent<Level>(index);
        component.Data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveLevel() {
        RemoveComponent(16);
    }

    public Level CreateLevel() {
        return CreateComponent<Level>(16);
    }

    public void AddLevel(Level _component) {
        AddComponent(16, _component);
    }

    public void ReplaceLevel(Level _component) {
        ReplaceComponent(16, _component);
    }

    /// <summary>
    /// Slot 17 stores a LockStates value in Value.
    /// </summary>
    public LockState lockState { get { return (LockState)GetComponent(17); } }
    public bool hasLockState { get { return HasComponent(17); } }

    public void AddLockState(LockStates newValue) {
        var index = 17;
        var component = CreateComponent<LockState>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLockState(LockStates newValue) {
        var index = 17;
        var component = CreateComponent<LockState>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLockState() {
        RemoveComponent(17);
    }

    public LockState CreateLockState() {
        return CreateComponent<LockState>(17);
    }

    public void AddLockState(LockState _component) {
        AddComponent(17, _component);
    }

    public void ReplaceLockState(LockState _component) {
        ReplaceComponent(17, _component);
    }

    /// <summary>
    /// Slot 18 stores an int Value and nothing else.
    /// </summary>
    public MapVersion mapVersion { get { return (MapVersion)GetComponent(18); } }
    public bool hasMapVersion { get { return HasComponent(18); } }

    public void AddMapVersion(int newValue) {
        var index = 18;
        var component = CreateComponent<MapVersion>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapVersion(int newValue) {
        var index = 18;
        var component = CreateComponent<MapVersion>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapVersion() {
        RemoveComponent(18);
    }

    public MapVersion CreateMapVersion() {
        return CreateComponent<MapVersion>(18);
    }

    public void AddMapVersion(MapVersion _component) {
        AddComponent(18, _component);
    }

    public void ReplaceMapVersion(MapVersion _component) {
        ReplaceComponent(18, _component);
    }

    /// <summary>
    /// Vector2 is a Unity struct, so MoveVector holds a copy of the argument. Assigning
    /// mover.MoveVector on the returned component changes the stored value without an Entitas
    /// event.
    /// </summary>
    public Mover mover { get { return (Mover)GetComponent(19); } }
    public bool hasMover { get { return HasComponent(19); } }

    public void AddMover(UnityEngine.Vector2 newMoveVector) {
        var index = 19;
        var component = CreateComponent<Mover>(index);
        component.MoveVector = newMoveVector;
        AddComponent(index, component);
    }

    public void ReplaceMover(UnityEngine.Vector2 newMoveVector) {
        var index = 19;
        var component = CreateComponent<Mover>(index);
        component.MoveVector = newMoveVector;
        ReplaceComponent(index, component);
    }

    public void RemoveMover() {
        RemoveComponent(19);
    }

    public Mover CreateMover() {
        return CreateComponent<Mover>(19);
    }

    public void AddMover(Mover _component) {
        AddComponent(19, _component);
    }

    public void ReplaceMover(Mover _component) {
        ReplaceComponent(19, _component);
    }

    /// <summary>
    /// Stored as a Vector2, while Position in slot 23 is a Vector3. Unity's implicit conversion
    /// drops z in one direction and sets it to 0 in the other: a Position of (3, 4, 7) read as a
    /// Vector2 is (3, 4).
    /// </summary>
    public MoverDestination moverDestination { get { return (MoverDestination)GetComponent(20); } }
    public bool hasMoverDestination { get { return HasComponent(20); } }

    public void AddMoverDestination(UnityEngine.Vector2 newDestination) {
        var index = 20;
        var component = CreateComponent<MoverDestination>(index);
        component.Destination = newDestination;
        AddComponent(index, component);
    }

    public void ReplaceMoverDestination(UnityEngine.Vector2 newDestination) {
        var index = 20;
        var component = CreateComponent<MoverDestination>(index);
        component.Destination = newDestination;
        ReplaceComponent(index, component);
    }

    public void RemoveMoverDestination() {
        RemoveComponent(20);
    }

    public MoverDestination CreateMoverDestination() {
        return CreateComponent<MoverDestination>(20);
    }

    public void AddMoverDestination(MoverDestination _component) {
        AddComponent(20, _component);
    }

    public void ReplaceMoverDestination(MoverDestination _component) {
        ReplaceComponent(20, _component);
    }

    /// <summary>
    /// Slot 21 stores a list of GridPoint2 in Data.
    /// </summary>
    public Path path { get { return (Path)GetComponent(21); } }
    public bool hasPath { get { return HasComponent(21); } }

    /// <summary>
    /// The list is kept by reference. An empty or null list is stored as is, and nothing here
    /// requires the path to contain any point.
    /// </summary>
    public void AddPath(System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newData) {
        var index = 21;
        var component = CreateComponent<Path>(index);
        component.Data = newData;
        AddComponent(index, component);
    }

    /// <summary>
    /// A new component is attached even when the same list object is passed, so consumers of slot
    /// 21 get a replace event after the list has been rebuilt in place.
    /// </summary>
    public void ReplacePath(System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newData) {
        var index = 21;
        var component = CreateComponent<Path>(index);
        component.Data = newData;
        ReplaceComponent(index, component);
    }

    public void RemovePath() {
        RemoveComponent(21);
    }

    public Path CreatePath() {
        return CreateComponent<Path>(21);
    }

    public void AddPath(Path _component) {
        AddComponent(21, _component);
    }

    public void ReplacePath(Path _component) {
        ReplaceComponent(21, _component);
    }

	/// <summary>
	/// The shared flag instance for slot 22, used the same way as the other flags.
	/// </summary>
	static readonly PlayerOwned playerOwnedComponent = new PlayerOwned();

    /// <summary>
    /// Setting isPlayerOwned to its current value is a no-op. Only real changes add or remove slot
    /// 22.
    /// </summary>
    public bool isPlayerOwned {
        get { return HasComponent(22); }
        set {
            if (value != isPlayerOwned) {
                var index = 22;
                if (value) {
                    AddComponent(index, playerOwnedComponent);
 
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 23 stores a Vector3 in Pos, a Unity struct copied on assignment.
    /// </summary>
    public Position position { get { return (Position)GetComponent(23); } }
    public bool hasPosition { get { return HasComponent(23); } }

    public void AddPosition(UnityEngine.Vector3 newPos) {
        var index = 23;
        var component = CreateComponent<Position>(index);
        component.Pos = newPos;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace suits per-frame movement. Add throws once a position exists, and each Replace raises
    /// an event that observers of slot 23 can use.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newPos) {
        var index = 23;
        var component = CreateComponent<Position>(index);
        component.Pos = newPos;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(23);
    }

    public Position CreatePosition() {
        return CreateComponent<Position>(23);
    }

    public void AddPosition(Position _component) {
        AddComponent(23, _component);
    }

    public void ReplacePosition(Position _component) {
        ReplaceComponent(23, _component);
    }

	/// <summary>
	/// The static instance for slot 24. Its type name differs in style from the property name
	/// below, but both refer to this same slot.
	/// </summary>
	static readonly PrestigeProductionBoostComponent prestigeProductionBoostComponent = new PrestigeProductionBoostComponent();

    /// <summary>
    /// Same guarded toggle as the other flags. Only a real change reaches AddComponent or
    /// RemoveComponent.
    /// </summary>
    public bool isPrestigeProductionBoost {
        get { return HasComponent(24); }
        set {
            if (value != isPrestigeProductionBoost) {
                var index = 24;
                if (value) {
                    AddComponent(index, prestigeProductionBoostComponent);
 
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 25 holds a string Value. Null or empty strings are stored unchanged.
    /// </summary>
    public QuestTag questTag { get { return (QuestTag)GetComponent(25); } }
    public bool hasQuestTag { get { return HasComponent(25); } }

    public void AddQuestTag(string newValue) {
        var index = 25;
        var component = CreateComponent<QuestTag>(index);
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestTag(string newValue) {
        var index = 25;
        var component = CreateComponent<QuestTag>(index);
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestTag() {
        RemoveComponent(25);
    }

    public QuestTag CreateQuestTag() {
        return CreateComponent<QuestTag>(25);
    }

    public void AddQuestTag(QuestTag _component) {
        AddComponent(25, _component);
    }

    public void ReplaceQuestTag(QuestTag _component) {
        ReplaceComponent(25, _component);
    }

    /// <summary>
    /// Slot 26 combines a Home point, a Route list and an int SpawnId.
    /// </summary>
    public ResourceCollector resourceCollector { get { return (ResourceCollector)GetComponent(26); } }
    public bool hasResourceCollector { get { return HasComponent(26); } }

    /// <summary>
    /// Route is stored by reference. Keeping the same list across collectors makes them share one
    /// route, so an edit through one entity is seen by all.
    /// </summary>
    public void AddResourceCollector(Gamelogic.Grids2.GridPoint2 newHome, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newRoute, int newSpawnId) {
        var index = 26;
        var component = CreateComponent<ResourceCollector>(index);
        component.Home = newHome;
        component.Route = newRoute;
        component.SpawnId = newSpawnId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten on each call, so changing only Route still needs Home and SpawnId
    /// passed back from resourceCollector.
    /// </summary>
    public void ReplaceResourceCollector(Gamelogic.Grids2.GridPoint2 newHome, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newRoute, int newSpawnId) {
        var index = 26;
        var component = CreateComponent<ResourceCollector>(index);
        component.Home = newHome;
        component.Route = newRoute;
        component.SpawnId = newSpawnId;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceCollector() {
        RemoveComponent(26);
    }

    public ResourceCollector CreateResourceCollector() {
        return CreateComponent<ResourceCollector>(26);
    }

    public void AddResourceCollector(ResourceCollector _component) {
        AddComponent(26, _component);
    }

    public void ReplaceResourceCollector(ResourceCollector _component) {
        ReplaceComponent(26, _component);
    }

    /// <summary>
    /// Slot 27 holds two independent ints, Limit and Spawned.
    /// </summary>
    public ResourceCollectorHome resourceCollectorHome { get { return (ResourceCollectorHome)GetComponent(27); } }
    public bool hasResourceCollectorHome { get { return HasComponent(27); } }

    public void AddResourceCollectorHome(int newLimit, int newSpawned) {
        var index = 27;
        var component = CreateComponent<ResourceCollectorHome>(index);
        component.Limit = newLimit;
        component.Spawned = newSpawned;
        AddComponent(index, component);
    }

    /// <summary>
    /// Nothing here keeps Spawned at or below Limit. A call with Spawned 4 and Limit 3 is stored
    /// unchanged, so any such check happens before calling.
    /// </summary>
    public void ReplaceResourceCollectorHome(int newLimit, int newSpawned) {
        var index = 27;
        var component = CreateComponent<ResourceCollectorHome>(index);
        component.Limit = newLimit;
        component.Spawned = newSpawned;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceCollectorHome() {
        RemoveComponent(27);
    }

    public ResourceCollectorHome CreateResourceCollectorHome() {
        return CreateComponent<ResourceCollectorHome>(27);
    }

    public void AddResourceCollectorHome(ResourceCollectorHome _component) {
        AddComponent(27, _component);
    }

    public void ReplaceResourceCollectorHome(ResourceCollectorHome _component) {
        ReplaceComponent(27, _component);
    }

    /// <summary>
    /// Slot 28 holds a list of per-second amounts.
    /// </summary>
    public ResourceConsumer resourceConsumer { get { return (ResourceConsumer)GetComponent(28); } }
    public bool hasResourceConsumer { get { return HasComponent(28); } }

    /// <summary>
    /// The list is stored by reference. Changing a rate in place is invisible to Entitas observers
    /// until ReplaceResourceConsumer is called.
    /// </summary>
    public void AddResourceConsumer(System.Collections.Generic.List<double> newAmountPerSecond) {
        var index = 28;
        var component = CreateComponent<ResourceConsumer>(index);
        component.AmountPerSecond = newAmountPerSecond;
        AddComponent(index, component);
    }

    public void ReplaceResourceConsumer(System.Collections.Generic.List<double> newAmountPerSecond) {
        var index = 28;
        var component = CreateComponent<ResourceConsumer>(index);
        component.AmountPerSecond = newAmountPerSecond;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceConsumer() {
        RemoveComponent(28);
    }

    public ResourceConsumer CreateResourceConsumer() {
        return CreateComponent<ResourceConsumer>(28);
    }

    public void AddResourceConsumer(ResourceConsumer _component) {
        AddComponent(28, _component);
    }

    public void ReplaceResourceConsumer(ResourceConsumer _component) {
        ReplaceComponent(28, _component);
    }

    /// <summary>
    /// Slot 29 holds a list of bools in Data. Nothing here ties its length to the amounts held in
    /// other components.
    /// </summary>
    public ResourceConsumptionStalled resourceConsumptionStalled { get { return (ResourceConsumptionStalled)GetComponent(29); } }
    public bool hasResourceConsumptionStalled { get { return HasComponent(29); } }

    public void AddResourceConsumptionStalled(System.Collections.Generic.List<bool> newData) {
        var index = 29;
        var component = CreateComponent<ResourceConsumptionStalled>(index);
        component.Data = newData;
        AddComponent(index, component);
    }

    public void ReplaceResourceConsumptionStalled(System.Collections.Generic.List<bool> newData) {
        var index = 29;
        var component = CreateComponent<ResourceConsumptionStalled>(index);
        component.Data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceConsumptionStalled() {
        RemoveComponent(29);
    }

    public ResourceConsumptionStalled CreateResourceConsumptionStalled() {
        return CreateComponent<ResourceConsumptionStalled>(29);
    }

    public void AddResourceConsumptionStalled(ResourceConsumptionStalled _component) {
        AddComponent(29, _component);
    }

    public void ReplaceResourceConsumptionStalled(ResourceConsumptionStalled _component) {
        ReplaceComponent(29, _component);
    }

    /// <summary>
    /// Slot 30 groups three lists, ResourceInbox, ConsumptionPerSecond and SupplyCommitment, in one
    /// component.
    /// </summary>
    public ResourceConverter resourceConverter { get { return (ResourceConverter)GetComponent(30); } }
    public bool hasResourceConverter { get { return HasComponent(30); } }

    /// <summary>
    /// Three separate list references are stored as given. Passing the same list for two parameters
    /// makes those fields the same object.
    /// </summary>
    public void AddResourceConverter(System.Collections.Generic.List<double> newResourceInbox, System.Collections.Generic.List<double> newConsumptionPerSecond, System.Collections.Generic.List<double> newSupplyCommitment) {
        var index = 30;
        var component = CreateComponent<ResourceConverter>(index);
        component.ResourceInbox = newResourceInbox;
        component.ConsumptionPerSecond = newConsumptionPerSecond;
        component.SupplyCommitment = newSupplyCommitment;
        AddComponent(index, component);
    }

    /// <summary>
    /// Because all three lists are reassigned, updating only ResourceInbox still needs the other
    /// two lists from resourceConverter passed back.
    /// </summary>
    public void ReplaceResourceConverter(System.Collections.Generic.List<double> newResourceInbox, System.Collections.Generic.List<double> newConsumptionPerSecond, System.Collections.Generic.List<double> newSupplyCommitment) {
        var index = 30;
        var component = CreateComponent<ResourceConverter>(index);
        component.ResourceInbox = newResourceInbox;
        component.ConsumptionPerSecond = newConsumptionPerSecond;
        component.SupplyCommitment = newSupplyCommitment;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceConverter() {
        RemoveComponent(30);
    }

    public ResourceConverter CreateResourceConverter() {
        return CreateComponent<ResourceConverter>(30);
    }

    public void AddResourceConverter(ResourceConverter _component) {
        AddComponent(30, _component);
    }

    public void ReplaceResourceConverter(ResourceConverter _component) {
        ReplaceComponent(30, _component);
    }

	/// <summary>
	/// The data-free shared instance for the flag in slot 31.
	/// </summary>
	static readonly ResourceLimitReached resourceLimitReachedComponent = new ResourceLimitReached();

    /// <summary>
    /// Guarded like the other flag setters. Assigning true again while the limit flag is already
    /// set neither throws nor raises a second add event.
    /// </summary>
    public bool isResourceLimitReached {
        get { return HasComponent(31); }
        set {
            if (value != isResourceLimitReached) {
                var index = 31;
                if (value) {
                    AddComponent(index, resourceLimitReachedComponent);
 
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 32 holds a list of double maxima in Max, stored by reference.
    /// </summary>
    public ResourceLimitTable resourceLimitTable { get { return (ResourceLimitTable)GetComponent(32); } }
    public bool hasResourceLimitTable { get { return HasComponent(32); } }

    public void AddResourceLimitTable(System.Collections.Generic.List<double> newMax) {
        var index = 32;
        var component = CreateComponent<ResourceLimitTable>(index);
        component.Max = newMax;
        AddComponent(index, component);
    }

    public void ReplaceResourceLimitTable(System.Collections.Generic.List<double> newMax) {
        var index = 32;
        var component = CreateComponent<ResourceLimitTable>(index);
        component.Max = newMax;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceLimitTable() {
        RemoveComponent(32);
    }

    public ResourceLimitTable CreateResourceLimitTable() {
        return CreateComponent<ResourceLimitTable>(32);
    }

    public void AddResourceLimitTable(ResourceLimitTable _component) {
        AddComponent(32, _component);
    }

    public void ReplaceResourceLimitTable(ResourceLimitTable _component) {
        ReplaceComponent(32, _component);
    }

    /// <summary>
    /// Slot 33 holds a GoalPos, a double Amount and a ResourceType.
    /// </summary>
    public ResourcePacket resourcePacket { get { return (ResourcePacket)GetComponent(33); } }
    public bool hasResourcePacket { get { return HasComponent(33); } }

    /// <summary>
    /// Amount is stored as given, so zero or negative amounts are accepted.
    /// </summary>
    public void AddResourcePacket(Gamelogic.Grids2.GridPoint2 newGoalPos, double newAmount, ResourceType newType) {
        var index = 33;
        var component = CreateComponent<ResourcePacket>(index);
        component.GoalPos = newGoalPos;
        component.Amount = newAmount;
        component.Type = newType;
        AddComponent(index, component);
    }

    public void ReplaceResourcePacket(Gamelogic.Grids2.GridPoint2 newGoalPos, double newAmount, ResourceType newType) {
        var index = 33;
        var component = CreateComponent<ResourcePacket>(index);
        component.GoalPos = newGoalPos;
        component.Amount = newAmount;
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveResourcePacket() {
        RemoveComponent(33);
    }

    public ResourcePacket CreateResourcePacket() {
        return CreateComponent<ResourcePacket>(33);
    }

    public void AddResourcePacket(ResourcePacket _component) {
        AddComponent(33, _component);
    }

    public void ReplaceResourcePacket(ResourcePacket _component) {
        ReplaceComponent(33, _component);
    }

    /// <summary>
    /// Slot 34 pairs a list of per-second amounts with a float CycleTime.
    /// </summary>
    public ResourceProducer resourceProducer { get { return (ResourceProducer)GetComponent(34); } }
    public bool hasResourceProducer { get { return HasComponent(34); } }

    /// <summary>
    /// CycleTime is not checked. A zero or negative cycle time is stored as passed, and so is an
    /// empty or null amount list.
    /// </summary>
    public void AddResourceProducer(System.Collections.Generic.List<double> newAmountPerSecond, float newCycleTime) {
        var index = 34;
        var component = CreateComponent<ResourceProducer>(index);
        component.AmountPerSecond = newAmountPerSecond;
        component.CycleTime = newCycleTime;
        AddComponent(index, component);
    }

    public void ReplaceResourceProducer(System.Collections.Generic.List<double> newAmountPerSecond, float newCycleTime) {
        var index = 34;
        var component = CreateComponent<ResourceProducer>(index);
        component.AmountPerSecond = newAmountPerSecond;
        component.CycleTime = newCycleTime;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceProducer() {
        RemoveComponent(34);
    }

    public ResourceProducer CreateResourceProducer() {
        return CreateComponent<ResourceProducer>(34);
    }

    public void AddResourceProducer(ResourceProducer _component) {
        AddComponent(34, _component);
    }

    public void ReplaceResourceProducer(ResourceProducer _component) {
        ReplaceComponent(34, _component);
    }

    /// <summary>
    /// Slot 35 holds one Amount and one ResourceType. An entity can carry only one request at a
    /// time.
    /// </summary>
    public ResourceRequest resourceRequest { get { return (ResourceRequest)GetComponent(35); } }
    public bool hasResourceRequest { get { return HasComponent(35); } }

    /// <summary>
    /// Entitas throws on a second Add while a request is pending. ReplaceResourceRequest overwrites
    /// it instead, so a second request replaces the first rather than adding to it.
    /// </summary>
    public void AddResourceRequest(double newAmount, ResourceType newType) {
        var index = 35;
        var component = CreateComponent<ResourceRequest>(index);
        component.Amount = newAmount;
        component.Type = newType;
        AddComponent(index, component);
    }

    public void ReplaceResourceRequest(double newAmount, ResourceType newType) {
        var index = 35;
        var component = CreateComponent<ResourceRequest>(index);
        component.Amount = newAmount;
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceRequest() {
        RemoveComponent(35);
    }

    public ResourceRequest CreateResourceRequest() {
        return CreateComponent<ResourceRequest>(35);
    }

    public void AddResourceRequest(ResourceRequest _component) {
        AddComponent(35, _component);
    }

    public void ReplaceResourceRequest(ResourceRequest _component) {
        ReplaceComponent(35, _component);
    }

    /// <summary>
    /// Slot 36 holds a list of double amounts, stored by reference.
    /// </summary>
    public ResourceTable resourceTable { get { return (ResourceTable)GetComponent(36); } }
    public bool hasResourceTable { get { return HasComponent(36); } }

    public void AddResourceTable(System.Collections.Generic.List<double> newAmount) {
        var index = 36;
        var component = CreateComponent<ResourceTable>(index);
        component.Amount = newAmount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace is what announces a change in the stored amounts. Editing resourceTable.Amount in
    /// place updates the numbers but raises no Entitas event.
    /// </summary>
    public void ReplaceResourceTable(System.Collections.Generic.List<double> newAmount) {
        var index = 36;
        var component = CreateComponent<ResourceTable>(index);
        component.Amount = newAmount;
        ReplaceComponent(index, component);
    }

    public void RemoveResourceTable() {
        RemoveComponent(36);
    }

    public ResourceTable CreateResourceTable() {
        return CreateComponent<ResourceTable>(36);
    }

    public void AddResourceTable(ResourceTable _component) {
        AddComponent(36, _component);
    }

    public void ReplaceResourceTable(ResourceTable _component) {
        ReplaceComponent(36, _component);
    }

    /// <summary>
    /// Slot 37 stores a single TerrainType in Type.
    /// </summary>
    public Terrain terrain { get { return (Terrain)GetComponent(37); } }
    public bool hasTerrain { get { return HasComponent(37); } }

    public void AddTerrain(TerrainType newType) {
        var index = 37;
        var component = CreateComponent<Terrain>(index);
        component.Type = newType;
        AddComponent(index, component);
    }

    public void ReplaceTerrain(TerrainType newType) {
        var index = 37;
        var component = CreateComponent<Terrain>(index);
        component.Type = newType;
        ReplaceComponent(index, component);
    }

    public void RemoveTerrain() {
        RemoveComponent(37);
    }

    public Terrain CreateTerrain() {
        return CreateComponent<Terrain>(37);
    }

    public void AddTerrain(Terrain _component) {
        AddComponent(37, _component);
    }

    public void ReplaceTerrain(Terrain _component) {
        ReplaceComponent(37, _component);
    }

    /// <summary>
    /// Slot 38 pairs a Grid2 of TerrainType, from Gamelogic.Grids2, with an int Radius.
    /// </summary>
    public TerrainData terrainData { get { return (TerrainData)GetComponent(38); } }
    public bool hasTerrainData { get { return HasComponent(38); } }

    /// <summary>
    /// The grid and the radius are stored independently, and nothing here checks that Radius
    /// matches the grid's extent.
    /// </summary>
    public void AddTerrainData(Gamelogic.Grids2.Grid2<TerrainType> newData, int newRadius) {
        var index = 38;
        var component = CreateComponent<TerrainData>(index);
        component.Data = newData;
        component.Radius = newRadius;
        AddComponent(index, component);
    }

    public void ReplaceTerrainData(Gamelogic.Grids2.Grid2<TerrainType> newData, int newRadius) {
        var index = 38;
        var component = CreateComponent<TerrainData>(index);
        component.Data = newData;
        component.Radius = newRadius;
        ReplaceComponent(index, component);
    }

    public void RemoveTerrainData() {
        RemoveComponent(38);
    }

    public TerrainData CreateTerrainData() {
        return CreateComponent<TerrainData>(38);
    }

    public void AddTerrainData(TerrainData _component) {
        AddComponent(38, _component);
    }

    public void ReplaceTerrainData(TerrainData _component) {
        ReplaceComponent(38, _component);
    }

    /// <summary>
    /// Slot 39 holds a Grid2 whose cells reference other GameEntity objects. Removing this
    /// component drops only the grid reference, not the entities it points to.
    /// </summary>
    public TerrainEntityGrid terrainEntityGrid { get { return (TerrainEntityGrid)GetComponent(39); } }
    public bool hasTerrainEntityGrid { get { return HasComponent(39); } }

    public void AddTerrainEntityGrid(Gamelogic.Grids2.Grid2<GameEntity> newGrid) {
        var index = 39;
        var component = CreateComponent<TerrainEntityGrid>(index);
        component.Grid = newGrid;
        AddComponent(index, component);
    }

    public void ReplaceTerrainEntityGrid(Gamelogic.Grids2.Grid2<GameEntity> newGrid) {
        var index = 39;
        var component = CreateComponent<TerrainEntityGrid>(index);
        component.Grid = newGrid;
        ReplaceComponent(index, component);
    }

    public void RemoveTerrainEntityGrid() {
        RemoveComponent(39);
    }

    public TerrainEntityGrid CreateTerrainEntityGrid() {
        return CreateComponent<TerrainEntityGrid>(39);
    }

    public void AddTerrainEntityGrid(TerrainEntityGrid _component) {
        AddComponent(39, _component);
    }

    public void ReplaceTerrainEntityGrid(TerrainEntityGrid _component) {
        ReplaceComponent(39, _component);
    }

    /// <summary>
    /// Slot 40 uses the fully qualified Code.Features.Timestamp type for its three floats.
    /// </summary>
    public Code.Features.Timestamp timestamp { get { return (Code.Features.Timestamp)GetComponent(40); } }
    public bool hasTimestamp { get { return HasComponent(40); } }

    /// <summary>
    /// CreationTime, Offset and Time are stored as three separate values. Nothing here derives one
    /// from the others, so each is set exactly as passed.
    /// </summary>
    public void AddTimestamp(float newCreationTime, float newOffset, float newTime) {
        var index = 40;
        var component = CreateComponent<Code.Features.Timestamp>(index);
        component.CreationTime = newCreationTime;
        component.Offset = newOffset;
        component.Time = newTime;
        AddComponent(index, component);
    }

    public void ReplaceTimestamp(float newCreationTime, float newOffset, float newTime) {
        var index = 40;
        var component = CreateComponent<Code.Features.Timestamp>(index);
        component.CreationTime = newCreationTime;
        component.Offset = newOffset;
        component.Time = newTime;
        ReplaceComponent(index, component);
    }

    public void RemoveTimestamp() {
        RemoveComponent(40);
    }

    public Code.Features.Timestamp CreateTimestamp() {
        return CreateComponent<Code.Features.Timestamp>(40);
    }

    public void AddTimestamp(Code.Features.Timestamp _component) {
        AddComponent(40, _component);
    }

    public void ReplaceTimestamp(Code.Features.Timestamp _component) {
        ReplaceComponent(40, _component);
    }

    /// <summary>
    /// Slot 41 holds a string Id, stored unchanged even when null or empty.
    /// </summary>
    public TrackingId trackingId { get { return (TrackingId)GetComponent(41); } }
    public bool hasTrackingId { get { return HasComponent(41); } }

    public void AddTrackingId(string newId) {
        var index = 41;
        var component = CreateComponent<TrackingId>(index);
        component.Id = newId;
        AddComponent(index, component);
    }

    public void ReplaceTrackingId(string newId) {
        var index = 41;
        var component = CreateComponent<TrackingId>(index);
        component.Id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveTrackingId() {
        RemoveComponent(41);
    }

    public TrackingId CreateTrackingId() {
        return CreateComponent<TrackingId>(41);
    }

    public void AddTrackingId(TrackingId _component) {
        AddComponent(41, _component);
    }

    public void ReplaceTrackingId(TrackingId _component) {
        ReplaceComponent(41, _component);
    }

    /// <summary>
    /// Slot 42 references a Unity GameObject in Go.
    /// </summary>
    public Code.Features.View view { get { return (Code.Features.View)GetComponent(42); } }
    public bool hasView { get { return HasComponent(42); } }

    public void AddView(UnityEngine.GameObject newGo) {
        var index = 42;
        var component = CreateComponent<Code.Features.View>(index);
        component.Go = newGo;
        AddComponent(index, component);
    }

    public void ReplaceView(UnityEngine.GameObject newGo) {
        var index = 42;
        var component = CreateComponent<Code.Features.View>(index);
        component.Go = newGo;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Only detaches the component. Nothing here destroys the GameObject, which remains in the
    /// scene unless destroyed separately.
    /// </summary>
    public void RemoveView() {
        RemoveComponent(42);
    }

    public Code.Features.View CreateView() {
        return CreateComponent<Code.Features.View>(42);
    }

    public void AddView(Code.Features.View _component) {
        AddComponent(42, _component);
    }

    public void ReplaceView(Code.Features.View _component) {
        ReplaceComponent(42, _component);
    }

    /// <summary>
    /// Slot 44 holds a float Amount. Its members sit before the Waiting flag in this class, but the
    /// slot number is what decides storage.
    /// </summary>
    public WaitTimeOvershoot waitTimeOvershoot { get { return (WaitTimeOvershoot)GetComponent(44); } }
    public bool hasWaitTimeOvershoot { get { return HasComponent(44); } }

    /// <summary>
    /// The value is stored unchanged, so negative amounts are accepted.
    /// </summary>
    public void AddWaitTimeOvershoot(float newAmount) {
        var index = 44;
        var component = CreateComponent<WaitTimeOvershoot>(index);
        component.Amount = newAmount;
        AddComponent(index, component);
    }

    public void ReplaceWaitTimeOvershoot(float newAmount) {
        var index = 44;
        var component = CreateComponent<WaitTimeOvershoot>(index);
        component.Amount = newAmount;
        ReplaceComponent(index, component);
    }

    public void RemoveWaitTimeOvershoot() {
        RemoveComponent(44);
    }

    public WaitTimeOvershoot CreateWaitTimeOvershoot() {
        return CreateComponent<WaitTimeOvershoot>(44);
    }

    public void AddWaitTimeOvershoot(WaitTimeOvershoot _component) {
        AddComponent(44, _component);
    }

    public void ReplaceWaitTimeOvershoot(WaitTimeOvershoot _component) {
        ReplaceComponent(44, _component);
    }

	/// <summary>
	/// The shared flag instance for slot 43, the slot just before WaitTimeOvershoot's.
	/// </summary>
	static readonly Waiting waitingComponent = new Waiting();

    /// <summary>
    /// The getter tests slot 43, and the setter only adds or removes it when the value actually
    /// changes. Repeated assignments of the same state are therefore harmless.
    /// </summary>
    public bool isWaiting {
        get { return HasComponent(43); }
        set {
            if (value != isWaiting) {
                var index = 43;
                if (value) {
                    AddComponent(index, waitingComponent);
 
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
