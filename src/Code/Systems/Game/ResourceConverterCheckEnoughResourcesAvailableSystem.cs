using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// On every inbox change, marks in ResourceConsumptionStalled which inputs lack a full batch,
    /// or removes it when all are there. The producer systems pause and restart on this flag.
    /// </summary>
    public class ResourceConverterCheckEnoughResourcesAvailableSystem : ReactiveSystem<GameEntity>
    {
        /// <summary>
        /// Tolerance for inboxes filled in fractional steps.
        /// </summary>
        private const double EPSILON = 1e-9;

        public ResourceConverterCheckEnoughResourcesAvailableSystem(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasResourceConverter && _entity.hasBuilding && _entity.hasLevel;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var batch = BalanceTools.ConverterResourcesRequiredPerCycle(e.building.Data, e.level.Data);
                var inbox = e.resourceConverter.ResourceInbox;
                var lacking = new List<bool>(new bool[ResourceTools.NUMRES]);
                for (var i = 0; i < lacking.Count && i < inbox.Count && i < batch.Count; i++)
                {
                    lacking[i] = batch[i] > 0 && inbox[i] + EPSILON < batch[i];
                }

                if (!lacking.Contains(true))
                {
                    if (e.hasResourceConsumptionStalled)
                    {
                        e.RemoveResourceConsumptionStalled();
                    }
                }
                else if (!e.hasResourceConsumptionStalled || !e.resourceConsumptionStalled.Data.SequenceEqual(lacking))
                {
                    e.ReplaceResourceConsumptionStalled(lacking);
                }
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.ResourceConverter, GroupEvent.Added);
        }
    }
}
