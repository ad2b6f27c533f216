using System.Collections.Generic;
using Code.Tools;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Sums the ResourceTable of every global resource provider into the unique
    /// TotalAvailableResources, plus its virtual resources folded into the base ones. Recounted
    /// each frame and replaced only on a change.
    /// </summary>
    public class UpdateTotalAvailableResourcesSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> providers;
        private readonly List<double> sum = ResourceTools.CreateResourceList();

        public UpdateTotalAvailableResourcesSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            providers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceTable, GameMatcher.GlobalResourceProvider));
            // Set before the first frame, as other view-model systems read it unguarded.
            contexts.viewModel.ReplaceTotalAvailableResources(ResourceTools.CreateResourceList(), ResourceTools.CreateResourceList());
        }

        public void Execute()
        {
            sum.Fill(0.0);
            foreach (var provider in providers.GetEntities())
            {
                SumInto(sum, provider.resourceTable.Amount);
            }

            if (IsSame(contexts.viewModel.totalAvailableResources.Amount, sum))
            {
                return;
            }

            var amount = new List<double>(sum);
            var normalized = ResourceTools.CreateResourceList();
            ResourceTools.SummarizeVirtual(amount, normalized);
            contexts.viewModel.ReplaceTotalAvailableResources(amount, normalized);
        }

        /// <summary>
        /// Adds _add element-wise; entries beyond the target's length are ignored.
        /// </summary>
        public static void SumInto(List<double> _target, List<double> _add)
        {
            for (var i = 0; i < _target.Count && i < _add.Count; i++)
            {
                _target[i] += _add[i];
            }
        }

        public static bool IsSame(List<double> _a, List<double> _b)
        {
            if (_a == null || _a.Count != _b.Count)
            {
                return false;
            }

            for (var i = 0; i < _a.Count; i++)
            {
                if (_a[i] != _b[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
