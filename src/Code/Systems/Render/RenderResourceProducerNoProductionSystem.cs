using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Render
{
    /// <summary>
    /// Hides the production part of a visible cell panel while its producer is paused (storage
    /// full or inputs missing) and shows it while it runs. Checked every frame, since the panel
    /// turns its parts back on when it is enabled.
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

                var view = viewModel.cellStateViewLink.View;
                if (view.ProductionInfoVisible != e.isWaiting)
                {
                    view.ProductionInfoVisible = e.isWaiting;
                }
            }
        }
    }
}
