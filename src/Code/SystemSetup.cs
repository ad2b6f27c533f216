/*
 * Builds the whole Entitas system tree for a run. CreateSystems adds features in a fixed order:
 * input, view models, simulation, quests, rendering and service systems, then cleanup. Entitas
 * initializes and executes them in that same order. The simulationOnly flag drops the render and
 * view-model indexes, view-model and render systems, two command-executable updaters and the
 * service systems. Input processing, simulation, quests and cleanup stay. loadSaveEnabled decides
 * whether load and save systems join the simulation feature. CreateSimulationSystems and
 * CreateRenderSystems append their feature to the Systems they are given rather than returning it.
 */
using Code.Features;
using Code.Features.GridMove;
using Code.Features.LoadSave;
using Code.Features.Quests;
using Code.Systems.Game;
using Code.Systems.Input;
using Code.Systems.Render;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code
{
    public static class SystemSetup
    {
        public static Entitas.Systems CreateSystems(Contexts _contexts, bool _simulationOnly, bool _loadSaveEnabled)
        {
            var systems = new Entitas.Systems();
            
            var context = _contexts;

            if (!_simulationOnly)
            {
                // A primary index maps a grid point to the single render entity there, keyed from
                // its Position; a primary index allows only one entity per key, and it is
                // registered only when rendering exists.
                context.render.AddEntityIndex(
                    new PrimaryEntityIndex<RenderEntity, GridPoint2>(
                        "Position",
                        context.render.GetGroup(RenderMatcher.Position),
                        (_entity, _component) =>
                        {
                            // When the index is handed the Position component being set, its Pos
                            // is used; otherwise the entity's current position component is read,
                            // both converted with ToGridPoint2Trunc.
                            switch (_component)
                            {
                                case Position cmp:
                                    return cmp.Pos.ToGridPoint2Trunc();

                                default:
                                    return _entity.position.Pos.ToGridPoint2Trunc();
                            }
                        }));
                // The view-model index is created before any view-model system below is
                // constructed.
                context.viewModel.CreateIndex();
            }
            
            // Simulation-only runs still process input commands, but in a plain Systems container
            // instead of a FreezableFeature, which also takes the contexts.
            var inputFeature = _simulationOnly ? new Entitas.Systems() : (Entitas.Systems)new FreezableFeature("Input", context);

            inputFeature
                .Add(new GridInputProcessor(context))
                .Add(new MapEditGridInputProcessor(context))
                .Add(new CollectInputCommandProcessor(context))
                .Add(new BuildInputCommandProcessor(context))
                .Add(new DestroyBuildingInputCommandProcessor(context))
                .Add(new CancelConstructionInputCommandProcessor(context));

            // These two executable-state updaters are added only when a presentation layer exists.
            if (!_simulationOnly)
            {
                inputFeature
                    .Add(new UpdateConstructionCommandExecutableSystem(context))
                    .Add(new UpdateDestroyCommandExecutableSystem(context));
            }
            
            systems.Add(inputFeature);

            // View-model systems run after input and before simulation within each frame, and only
            // outside simulation-only runs.
            if (!_simulationOnly)
            {
                var viewModelFeature = new PausableFeature("Viewmodels");
                viewModelFeature
                    .Add(new GameUiModeSetupSystem(context))
                    .Add(new UpdateTotalAvailableResourcesSystem(context))
                    .Add(new UpdateTotalAvailableStorageSystem(context))
                    .Add(new UpdateTotalProductionSystem(context))
                    .Add(new UpdateSelectedGridCellBuildInfoSystem(context))
                    .Add(new UpdateSelectedGridCellClaimCostSystem(context))
                    .Add(new UpdateSelectedGridCellDestroyInfoSystem(context))
                    .Add(new UpdateActionableCellInfo(context))
                    .Add(new UpdateNextSettlementCost(context))
                    .Add(new UpdateSelectedGridCellResourceLinkInfoSystem(context))
                    .Add(new UpdateGlobalBuildInfoSystem(context))
                    .Add(new UpdatePossibleBuildLocationInfoSystem(context))
                    .Add(new UpdatePrestigeGainedOnResetSystem(_contexts));
                systems.Add(viewModelFeature);
            }

            // Simulation is added in both modes, followed by quests, so quest systems run after
            // each frame's simulation step.
            CreateSimulationSystems(systems, context, _loadSaveEnabled);
            systems.Add(QuestSystems.CreateQuestSystems(context));
            
            // The render features plus the analytics, IronSource, Crashlytics, user-name, Firebase
            // and local-notification systems exist only when not simulation-only.
            if (!_simulationOnly)
            {
                CreateRenderSystems(systems, context);
                systems.Add(new AnalyticsSystem(context));
                systems.Add(new Code.Features.IronSourceSystem(context));
                systems.Add(new CrashlyticsSystem(context));
                systems.Add(new CreateUserNameSystem(context));
                systems.Add(new FirebaseSystem(context));
                systems.Add(new LocalNotificationsSystem(context));
            }

            // Cleanup is added last in both modes, so GameEventsCleanupSystem ages and destroys
            // events after every other system has run in that frame.
            var cleanupFeature = new FreezableFeature("Cleanup", _contexts);

            cleanupFeature
                .Add(new GameEventsCleanupSystem(context));

            systems.Add(cleanupFeature);

            return systems;
        }

        /// <summary>
        /// Reset, prestige and setup systems come first, then the optional load/save systems, then
        /// GameSetupNewContentSystem, so its Initialize runs after setup and loading have
        /// initialized.
        /// </summary>
        private static void CreateSimulationSystems(
            Entitas.Systems _systems,
            Contexts _contexts,
            bool _loadSaveEnabled)
        {
            var context = _contexts;

            var simulationFeature = new FreezableFeature("Simulation", _contexts);

            // ExecuteGameResetSystem is given the very feature it is being added to.
            simulationFeature
                .Add(new ApplyPrestigeOnResetSystem(_contexts))
                .Add(new ExecuteGameResetSystem(simulationFeature, _contexts))
                .Add(new GameSetupSystem(_contexts, _loadSaveEnabled))
                .Add(new ComputeFastForwardAmountSystem(_contexts))
                .Add(new ApplyFastForwardResultSystem(_contexts));

            // GameSetupSystem gets the same flag; GameLoadSystem receives the simulation feature
            // as both of its first two arguments.
            if (_loadSaveEnabled)
            {
                simulationFeature
                    .Add(new PreventSaveWithPendingTimewarpSystem(_contexts))
                    .Add(new GameLoadSystem(simulationFeature, simulationFeature, _contexts))
                    .Add(new GameSaveSystem(_contexts));
            }
            
            // Everything from here is added whatever the load/save flag, and the order of these
            // systems is the order they run each frame.
            simulationFeature
                .Add(new GameSetupNewContentSystem(_contexts))
                .Add(new CreateOrUpdateContentUnlockState(context))
                .Add(new InitCurrentTimeSystem(context))
                .Add(new CreatePrestigeSystem(context))
                .Add(new UpdatePrestigeProductionBoostSystem(context))
                .Add(new ProcessResourceCollectorHomeAdded(context))
                .Add(new ProcessResourceCollectorFsmSystem(context))
                .Add(new ProcessWaitingSystem(context))
                .Add(new MoverUpdateMoveVectorSystem(context))
                .Add(new MoveMoverSystem(context))
                .Add(new ProcessGridMoverDestinationAdded(context))
                .Add(new ProcessMoverDestinationRemoved(context))
                .Add(new BuildEventProcessor(context))
                .Add(new RevealTerrainSystem(context))
                .Add(new AggregatedGlobalProductionBoostsSystem(context))
                .Add(new AggregatedGlobalCartCapacityBoostsSystem(context))
                .Add(new AggregatedGlobalPrestigeBoostsSystem(context))
                .Add(new MakeNeighbouringCellsUnlockableSystem(context))
                .Add(new RecomputeResourceProductionSystem(context))
                .Add(new RecomputeResourceStorageSystem(context))
                .Add(new RecomputeWarehouseCollectorSystem(context))
                .Add(new ResourceConsumerSystem(context))
                .Add(new ConstructionResourcePullSystem(context))
                .Add(new ConstructionFinishedCheckerSystem(context))
                .Add(new RecomputeResourceConversionSystem(context))
                .Add(new ResourceConverterRemoveUsedResources(context))
                .Add(new ResourceConverterCheckEnoughResourcesAvailableSystem(context))
                .Add(new ResourceProducerAddedSystem(context))
                .Add(new ResourceProducerGenerateResourcesSystem(context))
                .Add(new ResourceProducerStorageNoLongerFullSystem(context))
                .Add(new ResourceProducerStorageFilledOrInboxEmptySystem(context))
                .Add(new StoreGeneratedResourcesSystem(context))
                .Add(new InvalidatePathCacheSystem(context))
                .Add(new RestartPathfinderSystem(context))
                .Add(new DeleteResourceCollectorScheduleOnMapChangeSystem(context))
                .Add(new TriggerRouteRecomputeOnCollectorChange(context))
                .Add(new TriggerRouteRecomputeOnCollectorBoostChange(context))
                .Add(new TriggerRouteRecomputeOnProducerChange(context))
                .Add(new TriggerRouteRecomputeOnLandOwnedChange(context))
                .Add(new ComputeResourceCollectorSchedule(context))
                .Add(new ReactToResourceAmountChangeSystem(context))
                .Add(new ReactToResourceLimitChangeSystem(context))
                .Add(new CellBoostActivationDetectorSystem(context))
                .Add(new TrackMaxLandSystem(context));
            
            _systems.Add(simulationFeature);
        }

        /// <summary>
        /// Presentation systems go into one PausableFeature named Render and then a separate
        /// EventRenderers feature, both appended after simulation and quests.
        /// </summary>
        private static void CreateRenderSystems(Entitas.Systems _systems, Contexts _contexts)
        {
            var context = _contexts;

            var renderFeature = new PausableFeature("Render");
            
            // UpdateGlobalShaderUniforms is the only system in this feature constructed without
            // the contexts.
            renderFeature
                .Add(new RenderMapSystem(context))
                .Add(new CullHexCellSystem(context))
                .Add(new UpdateCellElevationCacheSystem(context))
                .Add(new RenderCellElevationSystem(context))
                .Add(new CreateCellStateUiSystem(context))
                .Add(new CellStateViewVisibilitySystem(context))
                .Add(new RenderResourceProductionInfoSystem(context))
                .Add(new RenderCellStorageCapacitySystem(context))
                .Add(new RenderCellProducedResourceStorageSystem(context))
                .Add(new RenderResourceProducerTimerSystem(context))
                .Add(new RenderResourceProducerNoProductionSystem(context))
                .Add(new ShowResourceStorageFullSystem(context))
                .Add(new ShowStarvationSystem(context))
                .Add(new RenderBuildingSystem(context))
                .Add(new RenderConstructionSystem(context))
                .Add(new RenderConstructionProgressSystem(context))
                .Add(new RenderHexFieldLockStateSystem(context))
                .Add(new RenderGridSelectionSystem(context))
                .Add(new RenderResourceCollectorSystem(context))
                .Add(new RenderResourceCollectorHeadingSystem(context))
                .Add(new RenderResourceCollectorLoadSystem(context))
                .Add(new UpdateGlobalShaderUniforms())
                .Add(new RenderClaimButtonSystem(context))
                .Add(new RenderUpgradableIconSystem(context))
                .Add(new RenderCellLevelSystem(context))
                .Add(new CellLevelViewVisibilitySystem(context))
                .Add(new RenderResourceLinkButtonSystem(context))
                .Add(new RenderTerritoryBorderSystem(context))
                .Add(new RenderPossibleBuildLocationInfoSystem(context))
                .Add(new ShowFastForwardResultViewSystem(context))
                .Add(new ShowReallyReplaceExistingBuildingViewSystem(context))
                .Add(new OpenClaimLandMenuOnGridSelectionSystem(context))
                .Add(new OpenBuildMenuOnGridSelectionSystem(context))
                .Add(new CloseBuildMenuOnGridDeselectionSystem(context))
                .Add(new OpenBuildMenuIfConstructionFinishedOnSelectedCellSystem(context))
                .Add(new OpenUpgradeMenuOnGridSelectionSystem(context))
                .Add(new OpenUpgradeMenuIfConstructionFinishedOnSelectedCellSystem(context))
                .Add(new CloseUpgradeMenuOnGridDeselectionSystem(context))
                .Add(new ShowClaimLandEffectPopupViewSystem(context))
                .Add(new RenderTileClaimedEffectSystem(context))
                .Add(new RenderHiddenSystem(context));
            
            _systems.Add(renderFeature);

            var eventRenderFeature = new PausableFeature("EventRenderers");
            
            // The resource-transfer renderer sits in its own feature, run after every system in
            // the Render feature.
            eventRenderFeature
                .Add(new RenderResourceTransferSystem(context));

            _systems.Add(eventRenderFeature);

        }
    }
}
