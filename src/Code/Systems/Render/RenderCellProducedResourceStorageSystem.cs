/*
 * Reacts when an entity has both a producer and a resource table. For each such entity, the amount
 * of its produced resource goes to the cell panel found through its view model.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Systems.Game;
using Code.Tools;
using Entitas;

namespace Code.Systems.Render
{
    /// <summary>
    /// Writes the stored amount of the produced resource on the cell's state panel when the
    /// table or the producer changes.
    /// </summary>
    public class RenderCellProducedResourceStorageSystem : ReactiveSystem<GameEntity>
    {
        public RenderCellProducedResourceStorageSystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasResourceProducer && _entity.hasResourceTable;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var viewModel = e.GetViewModel();
                // Cells without a panel are skipped and only get a value on their next trigger.
                if (viewModel == null || !viewModel.hasCellStateViewLink)
                {
                    continue;
                }

                var type = ResourceProducerTools.ProducedResource(e);
                // ResourceType.Count means no produced resource and shows as 0 instead of indexing
                // past the table.
                var amount = type == ResourceType.Count ? 0.0 : e.resourceTable.Amount[(int)type];
                viewModel.cellStateViewLink.View.SetStoredResourceAmount(amount);
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // In Entitas, replacing either component also counts as Added, so each
            // ReplaceResourceTable refreshes the shown number.
            return _context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.ResourceProducer, GameMatcher.ResourceTable),
                GroupEvent.Added);
        }
    }
}
