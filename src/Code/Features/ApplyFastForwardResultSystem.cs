/*
 * Credits the resources produced during a fast forward to the game world once the result is marked
 * for applying. The system fires when the unique ApplyFastforwardResultEvent marker is added to a
 * game-events entity, and it also needs that entity to carry the result data. For each producing
 * cell, the per-resource amounts go into the nearest entity that is a positioned building acting
 * as both a global resource provider and a resource collector home. The resources are doubled
 * while the double flag is set. The event entity is destroyed afterwards.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// Stores the resources produced during a fast forward in the closest resource provider.
    /// </summary>
    public class ApplyFastForwardResultSystem : ReactiveSystem<GameEventsEntity>
    {
        readonly Contexts contexts;
        IGroup<GameEventsEntity> leapGroup;
        IGroup<ResourceCollectorsEntity> transportScheduleGroup;

        /// <summary>
        /// Collects from the gameEvents context, since the marker and the result data both live on
        /// game-events entities.
        /// </summary>
        public ApplyFastForwardResultSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        protected override ICollector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            // Only the marker being added triggers a pass. Adding the result data alone does
            // nothing until the marker is set on the same entity.
            return _context.CreateCollector(GameEventsMatcher.ApplyFastforwardResultEvent.Added());
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            // An entity with the marker but no result data is not processed here and is not
            // destroyed.
            return _entity.hasFastforwardResultEvent && _entity.isApplyFastforwardResultEvent;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            foreach (var e in _entities)
            {
                ApplyLeap(e);
                // Destroying the entity frees the unique marker, so a later fast forward can add
                // it again.
                contexts.gameEvents.DestroyEntity(e);
            }
        }

        void ApplyLeap(GameEventsEntity _leapEvent)
        {
            // Keys are grid cells, and each value is indexed by the numeric value of ResourceType.
            foreach (var entry in _leapEvent.fastforwardResultEvent.ResourcesProducedPerCell)
            {
                var res = entry.Value;

                var cell = contexts.game.GetGridEntity(entry.Key);
                // Find closest source that produces the resources
                var closestSource = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Position,
                                                   GameMatcher.Building,
                                                   GameMatcher.GlobalResourceProvider,
                                                   GameMatcher.ResourceCollectorHome)).FindClosest(entry.Key,
                                                                                                   _entity => true);

                // If there is no such source then give them at the shrine - should never happen
                if (closestSource == null) closestSource = contexts.game.GetGridEntity(GridPoint2.Zero);

                // Every resource is credited, and each one is doubled while IsDoubleActive is set.
                for (var index = 0; index < (int)ResourceType.Count; index++)
                {
                    // The loop index is used both as the position in the amounts and as the
                    // resource type passed on to storage.
                    var resourceValue = res[index];
                    // For example, 7 produced with doubling active stores 14.
                    if (_leapEvent.fastforwardResultEvent.IsDoubleActive) resourceValue *= 2;
                    // Zero and negative amounts are skipped, so they never reach storage.
                    if (resourceValue > 0)
                    {
                        // The producing cell is passed as the origin and the provider's cell
                        // position as the destination.
                        EconomyUtils.TryStoreInCell(contexts,
                                                    closestSource,
                                                    resourceValue,
                                                    index,
                                                    entry.Key,
                                                    closestSource.GetCellPosition(),
                                                    true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks a fast forward result as ready to be applied.
    /// </summary>
    [GameEvents, Unique]
    public class ApplyFastforwardResultEvent : IComponent
    {
    }
}
