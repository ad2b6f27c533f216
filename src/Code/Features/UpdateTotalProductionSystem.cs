using System.Collections.Generic;
using Code.Tools;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Sums the per-second rate of every resource producer into the unique TotalProduction, plus
    /// its virtual resources folded into the base ones. Recounted each frame and replaced only on
    /// a change.
    /// </summary>
    public class UpdateTotalProductionSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> producers;
        private readonly List<double> sum = ResourceTools.CreateResourceList();

        public UpdateTotalProductionSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            producers = contexts.game.GetGroup(GameMatcher.ResourceProducer);
            contexts.viewModel.ReplaceTotalProduction(ResourceTools.CreateResourceList(), ResourceTools.CreateResourceList());
        }

        public void Execute()
        {
            sum.Fill(0.0);
            foreach (var producer in producers.GetEntities())
            {
                UpdateTotalAvailableResourcesSystem.SumInto(sum, producer.resourceProducer.AmountPerSecond);
            }

            if (UpdateTotalAvailableResourcesSystem.IsSame(contexts.viewModel.totalProduction.Amount, sum))
            {
                return;
            }

            var amount = new List<double>(sum);
            var normalized = ResourceTools.CreateResourceList();
            ResourceTools.SummarizeVirtual(amount, normalized);
            contexts.viewModel.ReplaceTotalProduction(amount, normalized);
        }
    }
}
