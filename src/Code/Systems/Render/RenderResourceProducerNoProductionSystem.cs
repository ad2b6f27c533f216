using Code.Features;
using Code.Systems.Game;
using Code.Tools;
using Entitas;

namespace Code.Systems.Render
{
    /// <summary>
    /// Hides the production part of a visible cell panel while its producer is paused for missing
    /// inputs or upkeep, and shows it otherwise. Checked every frame, since the panel turns its
    /// parts back on when it is enabled.
    /// </summary>
    public class RenderResourceProducerNoProductionSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> producers;

        public RenderResourceProducerNoProductionSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            producers = contexts.game.GetGroup(GameMatcher.ResourceProducer);
        }

        public void Execute()
        {
            foreach (var e in producers.GetEntities())
            {
                var viewModel = e.GetViewModel();
                if (viewModel == null || !viewModel.hasCellStateViewLink || !viewModel.isVisible)
                {
                    continue;
                }

                // A full cell keeps it: tapping it collects the stock.
                var view = viewModel.cellStateViewLink.View;
                var visible = !ResourceProducerTools.IsStalled(e);
                if (view.ProductionInfoVisible != visible)
                {
                    view.ProductionInfoVisible = visible;
                }
            }
        }
    }
}
