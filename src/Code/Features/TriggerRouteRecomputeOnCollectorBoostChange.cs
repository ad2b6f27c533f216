/*
 * Sets the resourceCollectors context's schedule-dirty flag when the cache's aggregated global
 * cart capacity boosts are added, replaced or removed, so the next schedule rebuild uses the new
 * cart capacity.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    /// <summary>
    /// Asks for a new transport schedule when the aggregated cart capacity boosts change.
    /// </summary>
    public class TriggerRouteRecomputeOnCollectorBoostChange : ReactiveSystem<CacheEntity>
    {
        private readonly Contexts contexts;

        public TriggerRouteRecomputeOnCollectorBoostChange(Contexts _contexts) : base(_contexts.cache)
        {
            contexts = _contexts;
        }

        protected override Collector<CacheEntity> GetTrigger(IContext<CacheEntity> _context)
        {
            return _context.CreateCollector(CacheMatcher.AggregatedGlobalCartCapacityBoosts, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(CacheEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<CacheEntity> _entities)
        {
            // The collected list is ignored: any number of boost changes in one frame raise the
            // same single flag.
            contexts.resourceCollectors.isResourceCollectionScheduleDirty = true;
        }
    }
}
