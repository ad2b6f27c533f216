/*
 * Recomputes the converter component whenever a cell gains or loses Building, Level or
 * PlayerOwned. For an owned converter, the per-second input rate is the batch for the building's
 * type and level divided by its cycle time. The inbox and commitment lists already on the cell are
 * passed on unchanged. Cells that no longer qualify lose the converter instead.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Gives owned converter buildings (BalanceData.ResourceConverterTable) a ResourceConverter
    /// whose ConsumptionPerSecond is one input batch per production cycle. The inbox and the
    /// supply commitment survive level changes; other cells lose the converter and its stall flag.
    /// </summary>
    public class RecomputeResourceConversionSystem : ReactiveSystem<GameEntity>
    {
        public RecomputeResourceConversionSystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                // Missing building, level or ownership, or a type that is not a converter, sends
                // the cell to cleanup.
                if (!e.hasBuilding || !e.hasLevel || !e.isPlayerOwned || !BalanceTools.IsConverter(e.building.Data))
                {
                    if (e.hasResourceConverter)
                    {
                        e.RemoveResourceConverter();
                        // A cell that still has a ResourceConsumer keeps the flag, because
                        // ResourceConsumerSystem maintains it on non-converters.
                        if (e.hasResourceConsumptionStalled && !e.hasResourceConsumer)
                        {
                            e.RemoveResourceConsumptionStalled();
                        }
                    }

                    continue;
                }

                var type = e.building.Data;
                var level = e.level.Data;
                var cycleTime = BalanceTools.BuildingProductionTime(type, level);
                var batch = BalanceTools.ConverterResourcesRequiredPerCycle(type, level);
                var perSecond = ResourceTools.CreateResourceList();
                // The loop is bounded by both lists. For example, a batch of 8 wood with a
                // 4-second cycle gives 2 per second. A non-positive cycle time gives 0 instead of
                // dividing by it.
                for (var i = 0; i < perSecond.Count && i < batch.Count; i++)
                {
                    perSecond[i] = cycleTime > 0 ? batch[i] / cycleTime : 0;
                }

                var inbox = e.hasResourceConverter ? e.resourceConverter.ResourceInbox : ResourceTools.CreateResourceList();
                var commitment = e.hasResourceConverter
                    ? e.resourceConverter.SupplyCommitment
                    : ResourceTools.CreateResourceList();
                // A replace also raises Added, so
                // ResourceConverterCheckEnoughResourcesAvailableSystem rechecks the inbox against
                // the new batch.
                e.ReplaceResourceConverter(inbox, perSecond, commitment);
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(
                Matcher<GameEntity>.AnyOf(GameMatcher.Building, GameMatcher.Level, GameMatcher.PlayerOwned),
                GroupEvent.AddedOrRemoved);
        }
    }
}
