/*
 * Each frame zeroes one reusable buffer, adds every global resource provider's
 * ResourceLimitTable.Max into it element-wise, and replaces the unique TotalAvailableStorage only
 * when the totals differ from the stored ones, so listeners see no replace on unchanged frames.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Sums the ResourceLimitTable of every global resource provider into the unique
    /// TotalAvailableStorage. Recounted each frame and replaced only on a change.
    /// </summary>
    public class UpdateTotalAvailableStorageSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> providers;
        private readonly List<double> sum = ResourceTools.CreateResourceList();

        public UpdateTotalAvailableStorageSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            providers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceLimitTable, GameMatcher.GlobalResourceProvider));
            // Seeds an empty list so Execute can read totalAvailableStorage.Amount on the first
            // frame without a has-check.
            contexts.viewModel.ReplaceTotalAvailableStorage(ResourceTools.CreateResourceList());
        }

        public void Execute()
        {
            sum.Fill(0.0);
            foreach (var provider in providers.GetEntities())
            {
                UpdateTotalAvailableResourcesSystem.SumInto(sum, provider.resourceLimitTable.Max);
            }

            if (!UpdateTotalAvailableResourcesSystem.IsSame(contexts.viewModel.totalAvailableStorage.Amount, sum))
            {
                // The buffer is copied because it is zeroed and refilled next frame; storing it
                // directly would change the published totals in place, and IsSame would then
                // always match.
                contexts.viewModel.ReplaceTotalAvailableStorage(new List<double>(sum));
            }
        }
    }
}
