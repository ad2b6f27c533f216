using System.Collections.Generic;
using Code.Features;
using Code.Systems.Game;
using Code.Tools;
using Entitas;

namespace Code.Systems.Render
{
    /// <summary>
    /// Shows the icon of the produced resource on the cell's state panel whenever the producer is
    /// added or changed. Runs after CreateCellStateUiSystem, so a new panel is already there.
    /// </summary>
    public class RenderResourceProductionInfoSystem : ReactiveSystem<GameEntity>
    {
        public RenderResourceProductionInfoSystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasResourceProducer;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var viewModel = e.GetViewModel();
                if (viewModel == null || !viewModel.hasCellStateViewLink)
                {
                    continue;
                }

                viewModel.cellStateViewLink.View.SetProductionType(ResourceProducerTools.ProducedResource(e));
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.ResourceProducer, GroupEvent.Added);
        }
    }
}
