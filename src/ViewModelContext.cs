/// <summary>
/// View-model state for the UI; the unique components each live on at most one entity.
/// </summary>
public sealed partial class ViewModelContext : Entitas.Context<ViewModelEntity> {

    /// <summary>
    /// Builds the context with one component slot per ViewModelComponentsLookup index (25 in all)
    /// and a start creation index of 0. The ContextInfo labels the context "ViewModel" and labels
    /// each slot from the name and type arrays, which are in index order.
    /// </summary>
    public ViewModelContext()
        : base(
            ViewModelComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "ViewModel",
                ViewModelComponentsLookup.componentNames,
                ViewModelComponentsLookup.componentTypes
            )
        ) {
    }

    /// <summary>
    /// Null when no entity has GameUiMode; throws when more than one has.
    /// </summary>
    public ViewModelEntity gameUiModeEntity { get { return GetGroup(ViewModelMatcher.GameUiMode).GetSingleEntity(); } }
    /// <summary>
    /// Reads the component straight off the singleton entity with no null check. When no entity has
    /// GameUiMode this throws a NullReferenceException, so test hasGameUiMode first.
    /// </summary>
    public Code.Features.GameUiMode gameUiMode { get { return gameUiModeEntity.gameUiMode; } }
    /// <summary>
    /// Runs the group lookup again on every call. Like gameUiModeEntity, it throws if two entities
    /// ever carry GameUiMode.
    /// </summary>
    public bool hasGameUiMode { get { return gameUiModeEntity != null; } }

    /// <summary>
    /// Requires that no entity has GameUiMode yet. It puts the component on a brand-new entity and
    /// returns that entity, so the caller can add more components to it.
    /// </summary>
    public ViewModelEntity SetGameUiMode(Code.Features.GameUiMode.Mode newValue) {
        if (hasGameUiMode) {
            // Refusing here keeps the rule of at most one GameUiMode entity. A second one would
            // make every later gameUiModeEntity, gameUiMode or hasGameUiMode call throw.
            throw new Entitas.EntitasException("Could not set GameUiMode!\n" + this + " already has an entity with Code.Features.GameUiMode!",
                "You should check if the context already has a gameUiModeEntity before setting it or use context.ReplaceGameUiMode().");
        }
        // The entity has to exist before the component is added. Once AddGameUiMode has run, the
        // GameUiMode group contains the entity, so the next read of gameUiModeEntity finds it.
        var entity = CreateEntity();
        entity.AddGameUiMode(newValue);
        return entity;
    }

    /// <summary>
    /// Acts as set-or-update. When no entity exists it creates one through SetGameUiMode, and
    /// otherwise it changes the value on the existing entity. Callers need not check hasGameUiMode
    /// first, and this path never produces a second entity.
    /// </summary>
    public void ReplaceGameUiMode(Code.Features.GameUiMode.Mode newValue) {
        var entity = gameUiModeEntity;
        if (entity == null) {
            entity = SetGameUiMode(newValue);
        } else {
            // Updating in place keeps the same entity, so code that holds a reference to it still
            // sees the current mode.
            entity.ReplaceGameUiMode(newValue);
        }
    }

    /// <summary>
    /// Destroys the whole entity that carries GameUiMode, not just the component, so any other
    /// component put on that entity goes with it. Call it only when hasGameUiMode is true.
    /// </summary>
    public void RemoveGameUiMode() {
        DestroyEntity(gameUiModeEntity);
    }

    /// <summary>
    /// Null when no entity has GlobalBuildInfo; throws when more than one has.
    /// </summary>
    public ViewModelEntity globalBuildInfoEntity { get { return GetGroup(ViewModelMatcher.GlobalBuildInfo).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the singleton entity without a null check, just as gameUiMode does, so it needs
    /// hasGlobalBuildInfo to be true.
    /// </summary>
    public Code.Features.GlobalBuildInfo globalBuildInfo { get { return globalBuildInfoEntity.globalBuildInfo; } }
    public bool hasGlobalBuildInfo { get { return globalBuildInfoEntity != null; } }

    /// <summary>
    /// Takes the entry list as the component's value. A second call without RemoveGlobalBuildInfo
    /// in between throws, as SetGameUiMode does.
    /// </summary>
    public ViewModelEntity SetGlobalBuildInfo(System.Collections.Generic.List<Code.Features.GlobalBuildInfo.Entry> newBuildInfos) {
        if (hasGlobalBuildInfo) {
            throw new Entitas.EntitasException("Could not set GlobalBuildInfo!\n" + this + " already has an entity with Code.Features.GlobalBuildInfo!",
                "You should check if the context already has a globalBuildInfoEntity before setting it or use context.ReplaceGlobalBuildInfo().");
        }
        var entity = CreateEntity();
        entity.AddGlobalBuildInfo(newBuildInfos);
        return entity;
    }

    /// <summary>
    /// This is the usual way to publish a new entry list: the first call creates the entity, and
    /// later calls replace the list on that same entity.
    /// </summary>
    public void ReplaceGlobalBuildInfo(System.Collections.Generic.List<Code.Features.GlobalBuildInfo.Entry> newBuildInfos) {
        var entity = globalBuildInfoEntity;
        if (entity == null) {
            entity = SetGlobalBuildInfo(newBuildInfos);
        } else {
            entity.ReplaceGlobalBuildInfo(newBuildInfos);
        }
    }

    /// <summary>
    /// After the entity is destroyed the GlobalBuildInfo group is empty, so hasGlobalBuildInfo
    /// reads false and globalBuildInfo would throw.
    /// </summary>
    public void RemoveGlobalBuildInfo() {
        DestroyEntity(globalBuildInfoEntity);
    }

    /// <summary>
    /// Null when no entity has GlobalBuildInfoRequired; throws when more than one has.
    /// </summary>
    public ViewModelEntity globalBuildInfoRequiredEntity { get { return GetGroup(ViewModelMatcher.GlobalBuildInfoRequired).GetSingleEntity(); } }

    /// <summary>
    /// A flag singleton. True means some entity carries the GlobalBuildInfoRequired flag, and
    /// nothing is stored beyond that presence.
    /// </summary>
    public bool isGlobalBuildInfoRequired {
        get { return globalBuildInfoRequiredEntity != null; }
        set {
            var entity = globalBuildInfoRequiredEntity;
            // Acts only when the requested value differs from the current state. Setting true
            // while the flag entity exists, or false while none does, changes nothing, so no
            // duplicate entity is created and DestroyEntity is never given null.
            if (value != (entity != null)) {
                if (value) {
                    // Raises the flag on a new entity of its own rather than on any entity that
                    // already exists.
                    CreateEntity().isGlobalBuildInfoRequired = true;
                } else {
                    // Lowering the flag destroys the entity that carried it, together with
                    // anything else on that entity.
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has NextSettlementCost; throws when more than one has.
    /// </summary>
    public ViewModelEntity nextSettlementCostEntity { get { return GetGroup(ViewModelMatcher.NextSettlementCost).GetSingleEntity(); } }
    /// <summary>
    /// Throws a NullReferenceException when hasNextSettlementCost is false, because it reads
    /// through an entity that may be null.
    /// </summary>
    public Code.Features.NextSettlementCost nextSettlementCost { get { return nextSettlementCostEntity.nextSettlementCost; } }
    public bool hasNextSettlementCost { get { return nextSettlementCostEntity != null; } }

    /// <summary>
    /// Stores five values as one component on a new entity: the build cost list, the command state,
    /// the available and maximum resource lists, and the eta. It throws if a NextSettlementCost
    /// entity already exists.
    /// </summary>
    public ViewModelEntity SetNextSettlementCost(System.Collections.Generic.List<double> newBuildCost, Code.Features.IsBuildCommandExecutable.State newState, System.Collections.Generic.List<double> newAvailableResources, System.Collections.Generic.List<double> newMaxResources, double newEta) {
        if (hasNextSettlementCost) {
            throw new Entitas.EntitasException("Could not set NextSettlementCost!\n" + this + " already has an entity with Code.Features.NextSettlementCost!",
                "You should check if the context already has a nextSettlementCostEntity before setting it or use context.ReplaceNextSettlementCost().");
        }
        var entity = CreateEntity();
        entity.AddNextSettlementCost(newBuildCost, newState, newAvailableResources, newMaxResources, newEta);
        return entity;
    }

    /// <summary>
    /// Uses the same set-or-update logic as ReplaceGameUiMode and passes all five values unchanged
    /// to either SetNextSettlementCost or the entity-level replace.
    /// </summary>
    public void ReplaceNextSettlementCost(System.Collections.Generic.List<double> newBuildCost, Code.Features.IsBuildCommandExecutable.State newState, System.Collections.Generic.List<double> newAvailableResources, System.Collections.Generic.List<double> newMaxResources, double newEta) {
        var entity = nextSettlementCostEntity;
        if (entity == null) {
            entity = SetNextSettlementCost(newBuildCost, newState, newAvailableResources, newMaxResources, newEta);
        } else {
            entity.ReplaceNextSettlementCost(newBuildCost, newState, newAvailableResources, newMaxResources, newEta);
        }
    }

    /// <summary>
    /// Removes the cost by destroying its entity, so hasNextSettlementCost is false afterwards.
    /// </summary>
    public void RemoveNextSettlementCost() {
        DestroyEntity(nextSettlementCostEntity);
    }

    /// <summary>
    /// Null when no entity has PossibleBuildLocationInfo; throws when more than one has.
    /// </summary>
    public ViewModelEntity possibleBuildLocationInfoEntity { get { return GetGroup(ViewModelMatcher.PossibleBuildLocationInfo).GetSingleEntity(); } }
    /// <summary>
    /// Has no null check; it is valid only while hasPossibleBuildLocationInfo is true.
    /// </summary>
    public Code.Features.PossibleBuildLocationInfo possibleBuildLocationInfo { get { return possibleBuildLocationInfoEntity.possibleBuildLocationInfo; } }
    public bool hasPossibleBuildLocationInfo { get { return possibleBuildLocationInfoEntity != null; } }

    /// <summary>
    /// Holds one building type plus three lists of grid points. Because only one entity may carry
    /// this component, the context holds the build locations of a single type at a time.
    /// </summary>
    public ViewModelEntity SetPossibleBuildLocationInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newLockedPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newOccupiedPossibleTiles) {
        if (hasPossibleBuildLocationInfo) {
            throw new Entitas.EntitasException("Could not set PossibleBuildLocationInfo!\n" + this + " already has an entity with Code.Features.PossibleBuildLocationInfo!",
                "You should check if the context already has a possibleBuildLocationInfoEntity before setting it or use context.ReplacePossibleBuildLocationInfo().");
        }
        var entity = CreateEntity();
        entity.AddPossibleBuildLocationInfo(newType, newPossibleTiles, newLockedPossibleTiles, newOccupiedPossibleTiles);
        return entity;
    }

    /// <summary>
    /// Calling this with a different building type overwrites the previous type and all three tile
    /// lists on the existing entity.
    /// </summary>
    public void ReplacePossibleBuildLocationInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newLockedPossibleTiles, System.Collections.Generic.List<Gamelogic.Grids2.GridPoint2> newOccupiedPossibleTiles) {
        var entity = possibleBuildLocationInfoEntity;
        if (entity == null) {
            entity = SetPossibleBuildLocationInfo(newType, newPossibleTiles, newLockedPossibleTiles, newOccupiedPossibleTiles);
        } else {
            entity.ReplacePossibleBuildLocationInfo(newType, newPossibleTiles, newLockedPossibleTiles, newOccupiedPossibleTiles);
        }
    }

    /// <summary>
    /// Destroys the entity, so every tile list it held is dropped together with the type.
    /// </summary>
    public void RemovePossibleBuildLocationInfo() {
        DestroyEntity(possibleBuildLocationInfoEntity);
    }

    /// <summary>
    /// Null when no entity has PrestigeGainedOnReset; throws when more than one has.
    /// </summary>
    public ViewModelEntity prestigeGainedOnResetEntity { get { return GetGroup(ViewModelMatcher.PrestigeGainedOnReset).GetSingleEntity(); } }
    /// <summary>
    /// Returns a value of type PrestigeGainedOnResetComponent, although the members here drop the
    /// suffix. Like the other getters it dereferences the entity without a null check.
    /// </summary>
    public Code.Features.PrestigeGainedOnResetComponent prestigeGainedOnReset { get { return prestigeGainedOnResetEntity.prestigeGainedOnReset; } }
    public bool hasPrestigeGainedOnReset { get { return prestigeGainedOnResetEntity != null; } }

    /// <summary>
    /// newLandCount is the only int; the other six values are doubles. All seven go into one
    /// component on a new entity.
    /// </summary>
    public ViewModelEntity SetPrestigeGainedOnReset(double newTotal, double newFromLand, int newLandCount, double newShrineFactor, double newShrineCount, double newTowerFactor, double newTowerCount) {
        if (hasPrestigeGainedOnReset) {
            throw new Entitas.EntitasException("Could not set PrestigeGainedOnReset!\n" + this + " already has an entity with Code.Features.PrestigeGainedOnResetComponent!",
                "You should check if the context already has a prestigeGainedOnResetEntity before setting it or use context.ReplacePrestigeGainedOnReset().");
        }
        var entity = CreateEntity();
        entity.AddPrestigeGainedOnReset(newTotal, newFromLand, newLandCount, newShrineFactor, newShrineCount, newTowerFactor, newTowerCount);
        return entity;
    }

    /// <summary>
    /// Sends all seven values, in the same order, to whichever path runs, so their positions must
    /// match those in SetPrestigeGainedOnReset.
    /// </summary>
    public void ReplacePrestigeGainedOnReset(double newTotal, double newFromLand, int newLandCount, double newShrineFactor, double newShrineCount, double newTowerFactor, double newTowerCount) {
        var entity = prestigeGainedOnResetEntity;
        if (entity == null) {
            entity = SetPrestigeGainedOnReset(newTotal, newFromLand, newLandCount, newShrineFactor, newShrineCount, newTowerFactor, newTowerCount);
        } else {
            entity.ReplacePrestigeGainedOnReset(newTotal, newFromLand, newLandCount, newShrineFactor, newShrineCount, newTowerFactor, newTowerCount);
        }
    }

    /// <summary>
    /// Destroys the prestige entity; call it only when hasPrestigeGainedOnReset is true.
    /// </summary>
    public void RemovePrestigeGainedOnReset() {
        DestroyEntity(prestigeGainedOnResetEntity);
    }

    /// <summary>
    /// Null when no entity has SelectedBuildTypeForConstruction; throws when more than one has.
    /// </summary>
    public ViewModelEntity selectedBuildTypeForConstructionEntity { get { return GetGroup(ViewModelMatcher.SelectedBuildTypeForConstruction).GetSingleEntity(); } }
    /// <summary>
    /// Reads the selected building type's component, and throws when no entity carries one.
    /// </summary>
    public Code.Features.SelectedBuildTypeForConstruction selectedBuildTypeForConstruction { get { return selectedBuildTypeForConstructionEntity.selectedBuildTypeForConstruction; } }
    public bool hasSelectedBuildTypeForConstruction { get { return selectedBuildTypeForConstructionEntity != null; } }

    /// <summary>
    /// Only one building type can be selected for construction at a time; setting a second one
    /// without removing the first throws.
    /// </summary>
    public ViewModelEntity SetSelectedBuildTypeForConstruction(Code.Features.BuildingType newType) {
        if (hasSelectedBuildTypeForConstruction) {
            throw new Entitas.EntitasException("Could not set SelectedBuildTypeForConstruction!\n" + this + " already has an entity with Code.Features.SelectedBuildTypeForConstruction!",
                "You should check if the context already has a selectedBuildTypeForConstructionEntity before setting it or use context.ReplaceSelectedBuildTypeForConstruction().");
        }
        var entity = CreateEntity();
        entity.AddSelectedBuildTypeForConstruction(newType);
        return entity;
    }

    /// <summary>
    /// Switching the selected type goes through here, which updates the existing entity instead of
    /// creating a new one.
    /// </summary>
    public void ReplaceSelectedBuildTypeForConstruction(Code.Features.BuildingType newType) {
        var entity = selectedBuildTypeForConstructionEntity;
        if (entity == null) {
            entity = SetSelectedBuildTypeForConstruction(newType);
        } else {
            entity.ReplaceSelectedBuildTypeForConstruction(newType);
        }
    }

    /// <summary>
    /// Clearing the selection destroys its entity, so hasSelectedBuildTypeForConstruction becomes
    /// false.
    /// </summary>
    public void RemoveSelectedBuildTypeForConstruction() {
        DestroyEntity(selectedBuildTypeForConstructionEntity);
    }

    /// <summary>
    /// Null when no entity has SelectedGridCellBuildInfoRequired; throws when more than one has.
    /// </summary>
    public ViewModelEntity selectedGridCellBuildInfoRequiredEntity { get { return GetGroup(ViewModelMatcher.SelectedGridCellBuildInfoRequired).GetSingleEntity(); } }

    /// <summary>
    /// Presence flag for SelectedGridCellBuildInfoRequired. It follows the same create-or-destroy
    /// rule as isGlobalBuildInfoRequired.
    /// </summary>
    public bool isSelectedGridCellBuildInfoRequired {
        get { return selectedGridCellBuildInfoRequiredEntity != null; }
        set {
            var entity = selectedGridCellBuildInfoRequiredEntity;
            // Changes nothing when the flag already has the requested state, so repeated
            // assignments of the same value are harmless.
            if (value != (entity != null)) {
                if (value) {
                    // Creates a separate entity just to carry the flag.
                    CreateEntity().isSelectedGridCellBuildInfoRequired = true;
                } else {
                    // Destroying the flag entity also removes any other component placed on it.
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has SelectedGridCellClaimCost; throws when more than one has.
    /// </summary>
    public ViewModelEntity selectedGridCellClaimCostEntity { get { return GetGroup(ViewModelMatcher.SelectedGridCellClaimCost).GetSingleEntity(); } }
    /// <summary>
    /// Has no null check; read it only after hasSelectedGridCellClaimCost is true.
    /// </summary>
    public Code.Features.SelectedGridCellClaimCost selectedGridCellClaimCost { get { return selectedGridCellClaimCostEntity.selectedGridCellClaimCost; } }
    public bool hasSelectedGridCellClaimCost { get { return selectedGridCellClaimCostEntity != null; } }

    /// <summary>
    /// Stores the claim cost list on a new entity, and throws if a claim cost entity already
    /// exists.
    /// </summary>
    public ViewModelEntity SetSelectedGridCellClaimCost(System.Collections.Generic.List<double> newCost) {
        if (hasSelectedGridCellClaimCost) {
            throw new Entitas.EntitasException("Could not set SelectedGridCellClaimCost!\n" + this + " already has an entity with Code.Features.SelectedGridCellClaimCost!",
                "You should check if the context already has a selectedGridCellClaimCostEntity before setting it or use context.ReplaceSelectedGridCellClaimCost().");
        }
        var entity = CreateEntity();
        entity.AddSelectedGridCellClaimCost(newCost);
        return entity;
    }

    /// <summary>
    /// Replaces the cost list on the existing entity, or creates the entity when none exists.
    /// </summary>
    public void ReplaceSelectedGridCellClaimCost(System.Collections.Generic.List<double> newCost) {
        var entity = selectedGridCellClaimCostEntity;
        if (entity == null) {
            entity = SetSelectedGridCellClaimCost(newCost);
        } else {
            entity.ReplaceSelectedGridCellClaimCost(newCost);
        }
    }

    /// <summary>
    /// Destroys the claim cost entity; call it only when one exists.
    /// </summary>
    public void RemoveSelectedGridCellClaimCost() {
        DestroyEntity(selectedGridCellClaimCostEntity);
    }

    /// <summary>
    /// Null when no entity has SelectedGridCellDestroyInfo; throws when more than one has.
    /// </summary>
    public ViewModelEntity selectedGridCellDestroyInfoEntity { get { return GetGroup(ViewModelMatcher.SelectedGridCellDestroyInfo).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the singleton entity directly, so it throws when hasSelectedGridCellDestroyInfo
    /// is false.
    /// </summary>
    public Code.Features.SelectedGridCellDestroyInfo selectedGridCellDestroyInfo { get { return selectedGridCellDestroyInfoEntity.selectedGridCellDestroyInfo; } }
    public bool hasSelectedGridCellDestroyInfo { get { return selectedGridCellDestroyInfoEntity != null; } }

    /// <summary>
    /// Packs the building type and three lists (resources spent, resources returned, the old
    /// production boost) into one component on a new entity.
    /// </summary>
    public ViewModelEntity SetSelectedGridCellDestroyInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<double> newResourcesSpent, System.Collections.Generic.List<double> newResourcesReturned, System.Collections.Generic.List<double> newProductionBoostOld) {
        if (hasSelectedGridCellDestroyInfo) {
            throw new Entitas.EntitasException("Could not set SelectedGridCellDestroyInfo!\n" + this + " already has an entity with Code.Features.SelectedGridCellDestroyInfo!",
                "You should check if the context already has a selectedGridCellDestroyInfoEntity before setting it or use context.ReplaceSelectedGridCellDestroyInfo().");
        }
        var entity = CreateEntity();
        entity.AddSelectedGridCellDestroyInfo(newType, newResourcesSpent, newResourcesReturned, newProductionBoostOld);
        return entity;
    }

    /// <summary>
    /// Passes the four values through in the same order to whichever path runs, so at most one
    /// destroy-info entity exists.
    /// </summary>
    public void ReplaceSelectedGridCellDestroyInfo(Code.Features.BuildingType newType, System.Collections.Generic.List<double> newResourcesSpent, System.Collections.Generic.List<double> newResourcesReturned, System.Collections.Generic.List<double> newProductionBoostOld) {
        var entity = selectedGridCellDestroyInfoEntity;
        if (entity == null) {
            entity = SetSelectedGridCellDestroyInfo(newType, newResourcesSpent, newResourcesReturned, newProductionBoostOld);
        } else {
            entity.ReplaceSelectedGridCellDestroyInfo(newType, newResourcesSpent, newResourcesReturned, newProductionBoostOld);
        }
    }

    /// <summary>
    /// Destroys the destroy-info entity and everything on it.
    /// </summary>
    public void RemoveSelectedGridCellDestroyInfo() {
        DestroyEntity(selectedGridCellDestroyInfoEntity);
    }

    /// <summary>
    /// Null when no entity has SelectedGridCellDestroyInfoRequired; throws when more than one has.
    /// </summary>
    public ViewModelEntity selectedGridCellDestroyInfoRequiredEntity { get { return GetGroup(ViewModelMatcher.SelectedGridCellDestroyInfoRequired).GetSingleEntity(); } }

    /// <summary>
    /// Presence flag for SelectedGridCellDestroyInfoRequired, kept by the same
    /// compare-then-create-or-destroy setter as the other flags.
    /// </summary>
    public bool isSelectedGridCellDestroyInfoRequired {
        get { return selectedGridCellDestroyInfoRequiredEntity != null; }
        set {
            var entity = selectedGridCellDestroyInfoRequiredEntity;
            // Example: with no flag entity, assigning true creates one, assigning true again does
            // nothing, and assigning false destroys it.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isSelectedGridCellDestroyInfoRequired = true;
                } else {
                    DestroyEntity(entity);
                }
            }
        }
    }

    /// <summary>
    /// Null when no entity has SelectedGridCellResourceLinkInfo; throws when more than one has.
    /// </summary>
    public ViewModelEntity selectedGridCellResourceLinkInfoEntity { get { return GetGroup(ViewModelMatcher.SelectedGridCellResourceLinkInfo).GetSingleEntity(); } }
    /// <summary>
    /// Has no null check; it requires hasSelectedGridCellResourceLinkInfo to be true.
    /// </summary>
    public Code.Features.SelectedGridCellResourceLinkInfo selectedGridCellResourceLinkInfo { get { return selectedGridCellResourceLinkInfoEntity.selectedGridCellResourceLinkInfo; } }
    public bool hasSelectedGridCellResourceLinkInfo { get { return selectedGridCellResourceLinkInfoEntity != null; } }

    /// <summary>
    /// The set holds GameEntity instances from the game context, not ViewModel entities. It is
    /// stored on a new entity, and the call throws if one already exists.
    /// </summary>
    public ViewModelEntity SetSelectedGridCellResourceLinkInfo(System.Collections.Generic.HashSet<GameEntity> newViableTargets) {
        if (hasSelectedGridCellResourceLinkInfo) {
            throw new Entitas.EntitasException("Could not set SelectedGridCellResourceLinkInfo!\n" + this + " already has an entity with Code.Features.SelectedGridCellResourceLinkInfo!",
                "You should check if the context already has a selectedGridCellResourceLinkInfoEntity before setting it or use context.ReplaceSelectedGridCellResourceLinkInfo().");
        }
        var entity = CreateEntity();
        entity.AddSelectedGridCellResourceLinkInfo(newViableTargets);
        return entity;
    }

    /// <summary>
    /// Replaces the viable target set on the existing entity, or creates the entity when there is
    /// none.
    /// </summary>
    public void ReplaceSelectedGridCellResourceLinkInfo(System.Collections.Generic.HashSet<GameEntity> newViableTargets) {
        var entity = selectedGridCellResourceLinkInfoEntity;
        if (entity == null) {
            entity = SetSelectedGridCellResourceLinkInfo(newViableTargets);
        } else {
            entity.ReplaceSelectedGridCellResourceLinkInfo(newViableTargets);
        }
    }

    /// <summary>
    /// Destroys the link-info entity, so the stored target set is no longer reachable through this
    /// context.
    /// </summary>
    public void RemoveSelectedGridCellResourceLinkInfo() {
        DestroyEntity(selectedGridCellResourceLinkInfoEntity);
    }

    /// <summary>
    /// Null when no entity has TotalAvailableResources; throws when more than one has.
    /// </summary>
    public ViewModelEntity totalAvailableResourcesEntity { get { return GetGroup(ViewModelMatcher.TotalAvailableResources).GetSingleEntity(); } }
    /// <summary>
    /// Throws when no TotalAvailableResources entity exists, because of the unchecked dereference.
    /// </summary>
    public Code.Features.TotalAvailableResources totalAvailableResources { get { return totalAvailableResourcesEntity.totalAvailableResources; } }
    public bool hasTotalAvailableResources { get { return totalAvailableResourcesEntity != null; } }

    /// <summary>
    /// Stores two lists together in one component, the amounts and their normalized values, on a
    /// new entity.
    /// </summary>
    public ViewModelEntity SetTotalAvailableResources(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalizedAmount) {
        if (hasTotalAvailableResources) {
            throw new Entitas.EntitasException("Could not set TotalAvailableResources!\n" + this + " already has an entity with Code.Features.TotalAvailableResources!",
                "You should check if the context already has a totalAvailableResourcesEntity before setting it or use context.ReplaceTotalAvailableResources().");
        }
        var entity = CreateEntity();
        entity.AddTotalAvailableResources(newAmount, newNormalizedAmount);
        return entity;
    }

    /// <summary>
    /// Both lists are replaced together, so the pair always comes from the same call.
    /// </summary>
    public void ReplaceTotalAvailableResources(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalizedAmount) {
        var entity = totalAvailableResourcesEntity;
        if (entity == null) {
            entity = SetTotalAvailableResources(newAmount, newNormalizedAmount);
        } else {
            entity.ReplaceTotalAvailableResources(newAmount, newNormalizedAmount);
        }
    }

    /// <summary>
    /// Destroys the entity holding both lists.
    /// </summary>
    public void RemoveTotalAvailableResources() {
        DestroyEntity(totalAvailableResourcesEntity);
    }

    /// <summary>
    /// Null when no entity has TotalAvailableStorage; throws when more than one has.
    /// </summary>
    public ViewModelEntity totalAvailableStorageEntity { get { return GetGroup(ViewModelMatcher.TotalAvailableStorage).GetSingleEntity(); } }
    /// <summary>
    /// Like the other singleton getters, this requires its entity to exist.
    /// </summary>
    public Code.Features.TotalAvailableStorage totalAvailableStorage { get { return totalAvailableStorageEntity.totalAvailableStorage; } }
    public bool hasTotalAvailableStorage { get { return totalAvailableStorageEntity != null; } }

    /// <summary>
    /// Stores one list of storage amounts on a new entity, and throws if one already exists.
    /// </summary>
    public ViewModelEntity SetTotalAvailableStorage(System.Collections.Generic.List<double> newAmount) {
        if (hasTotalAvailableStorage) {
            throw new Entitas.EntitasException("Could not set TotalAvailableStorage!\n" + this + " already has an entity with Code.Features.TotalAvailableStorage!",
                "You should check if the context already has a totalAvailableStorageEntity before setting it or use context.ReplaceTotalAvailableStorage().");
        }
        var entity = CreateEntity();
        entity.AddTotalAvailableStorage(newAmount);
        return entity;
    }

    /// <summary>
    /// Creates the storage entity on the first call and updates it on later calls.
    /// </summary>
    public void ReplaceTotalAvailableStorage(System.Collections.Generic.List<double> newAmount) {
        var entity = totalAvailableStorageEntity;
        if (entity == null) {
            entity = SetTotalAvailableStorage(newAmount);
        } else {
            entity.ReplaceTotalAvailableStorage(newAmount);
        }
    }

    /// <summary>
    /// Destroys the storage entity; call it only after hasTotalAvailableStorage is true.
    /// </summary>
    public void RemoveTotalAvailableStorage() {
        DestroyEntity(totalAvailableStorageEntity);
    }

    /// <summary>
    /// Null when no entity has TotalProduction; throws when more than one has.
    /// </summary>
    public ViewModelEntity totalProductionEntity { get { return GetGroup(ViewModelMatcher.TotalProduction).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the production entity without a null check.
    /// </summary>
    public Code.Features.TotalProduction totalProduction { get { return totalProductionEntity.totalProduction; } }
    public bool hasTotalProduction { get { return totalProductionEntity != null; } }

    /// <summary>
    /// Takes the production amounts and their normalized values as two lists, stored together on a
    /// new entity.
    /// </summary>
    public ViewModelEntity SetTotalProduction(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalized) {
        if (hasTotalProduction) {
            throw new Entitas.EntitasException("Could not set TotalProduction!\n" + this + " already has an entity with Code.Features.TotalProduction!",
                "You should check if the context already has a totalProductionEntity before setting it or use context.ReplaceTotalProduction().");
        }
        var entity = CreateEntity();
        entity.AddTotalProduction(newAmount, newNormalized);
        return entity;
    }

    /// <summary>
    /// Replaces both production lists at once, or creates the entity through SetTotalProduction
    /// when none exists.
    /// </summary>
    public void ReplaceTotalProduction(System.Collections.Generic.List<double> newAmount, System.Collections.Generic.List<double> newNormalized) {
        var entity = totalProductionEntity;
        if (entity == null) {
            entity = SetTotalProduction(newAmount, newNormalized);
        } else {
            entity.ReplaceTotalProduction(newAmount, newNormalized);
        }
    }

    /// <summary>
    /// Destroys the production entity, so hasTotalProduction becomes false.
    /// </summary>
    public void RemoveTotalProduction() {
        DestroyEntity(totalProductionEntity);
    }

    /// <summary>
    /// Registers the primary index "GameEntity" that finds the view model of a game entity
    /// through its GameEntityLink. On removal the key comes from the removed link.
    /// </summary>
    public void CreateIndex() {
        // The index covers only entities in the GameEntityLink group. As a PrimaryEntityIndex it
        // maps each game entity to at most one view-model entity, and Entitas throws when a second
        // entity is added under a key that is already present.
        AddEntityIndex(new Entitas.PrimaryEntityIndex<ViewModelEntity, GameEntity>(
            "GameEntity",
            GetGroup(ViewModelMatcher.GameEntityLink),
            (_entity, _component) => {
                // The key getter receives the entity and a component. When that component is a
                // GameEntityLink, its Entity is the key; otherwise the key is read from the
                // entity's current link.
                var link = _component as Code.Features.GameEntityLink;
                // Example: linking view-model entity V to game entity G stores key G for V. When
                // the link is removed the old link is passed in, so G is found and its entry
                // dropped even though V no longer has a gameEntityLink to read.
                return link != null ? link.Entity : _entity.gameEntityLink.Entity;
            }));
    }
}
