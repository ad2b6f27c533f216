/*
 * Applies each new BuildEvent to the terrain cell at its position: the cell is unlocked, given its
 * building type and level, and marked as player-owned. Collector and village buildings become
 * global resource providers with their own resource table. When a cell with a ClaimLandEffect
 * reaches level 1, the buildings and terrain it lists are unlocked in the meta-state and a
 * ClaimLandEffectEvent is raised. A village reaching level 1 gets its starting resources.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Systems.Game
{
    public class BuildEventProcessor : ReactiveSystem<GameEventsEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        private List<double> resourceCostWorkTable = null;


        public BuildEventProcessor(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        public void Initialize()
        {
            resourceCostWorkTable = ResourceTools.CreateResourceList();
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            foreach (var gameEvent in _entities)
            {
                var buildEvent = gameEvent.buildEvent;
                GridPoint2 position = buildEvent.Position;
                GameEntity tEntity = contexts.game.EnsureGridEntity(position);
                int newLevel = buildEvent.NewLevel;
                // Building unlocks the cell; removing LockState also makes
                // UpdateCellElevationCacheSystem recompute heights.
                if (tEntity.hasLockState)
                {
                    tEntity.RemoveLockState();
                }

                // Recomputed on every build event, so switching to a non-collector type clears the
                // flag, though an existing resource table is kept.
                tEntity.isGlobalResourceProvider = BalanceTools.IsCollectorBuilding(buildEvent.Type) ||
                                                   buildEvent.Type == BuildingType.Village;

                if (tEntity.isGlobalResourceProvider && !tEntity.hasResourceTable)
                {
                    tEntity.AddResourceTable(ResourceTools.CreateResourceList());
                }

                // Permanent map buildings keep their level and type; events on them still unlock
                // the cell, apply effects and set ownership.
                if (!(tEntity.hasBuilding && GameRules.IsPermanentMapBuilding(tEntity.building.Data)))
                {
                    // Replacing the level fires the Level group's update event, which
                    // CellBoostActivationDetectorSystem turns into boost events.
                    tEntity.ReplaceLevel(newLevel);

                    // Replacing only when the type differs keeps Building collectors such as
                    // RenderBuildingSystem's from firing for an unchanged building.
                    if (!tEntity.hasBuilding || tEntity.building.Data != buildEvent.Type)
                    {
                        tEntity.ReplaceBuilding(buildEvent.Type);
                    }
                }

                // Unlocks apply only on the first level, so further upgrades do not repeat them.
                if (tEntity.hasClaimLandEffect && buildEvent.NewLevel == 1)
                {
                    var state = contexts.gameMetaState.contentLockState;
                    // Falls back to a fresh dictionary when no not-yet-seen state exists yet.
                    var buildingState = contexts.gameMetaState.hasContentNotYetSeenState
                        ? contexts.gameMetaState.contentNotYetSeenState.BuildingState
                        : null;
                    if (buildingState == null)
                    {
                        buildingState = new Dictionary<BuildingType, bool>();
                    }

                    foreach (BuildingType type in tEntity.claimLandEffect.UnlocksBuilding)
                    {
                        // The existing lock-state dictionaries are edited in place, then the
                        // components are replaced below so listeners see the change.
                        state.LockState[type] = ContentLock.Unlocked;
                        buildingState[type] = true;
                    }

                    foreach (TerrainType type in tEntity.claimLandEffect.UnlocksTerrain)
                    {
                        state.TerrainState[type] = ContentLock.Unlocked;
                    }

                    contexts.gameMetaState.ReplaceContentLockState(state.LockState, state.TerrainState);
                    contexts.gameMetaState.ReplaceContentNotYetSeenState(buildingState);
                    contexts.gameEvents.CreateEntity().AddClaimLandEffectEvent(tEntity);
                }

                // Only the first village level seeds resources; resourceTable exists here because
                // a Village is always marked a global resource provider and gets a table above.
                if (buildEvent.Type == BuildingType.Village && newLevel == 1)
                {
                    var resources = tEntity.resourceTable;
                    // SetStartResources writes into the table's amounts, and the replace that
                    // follows publishes the edit.
                    BalanceTools.SetStartResources(resources.Amount);
                    tEntity.ReplaceResourceTable(resources);
                }

                tEntity.isPlayerOwned = true;
            }
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.BuildEvent, GroupEvent.Added);
        }
    }
}
