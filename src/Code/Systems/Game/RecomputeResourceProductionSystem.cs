using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Keeps ResourceProducer (and ResourceConsumer for upkeep) of each owned building in line
    /// with its type and level, and of all producers when the aggregated production boosts change.
    /// Cells that produce nothing lose both and their running cycle.
    /// </summary>
    public class RecomputeResourceProductionSystem : ReactiveSystem<GameEntity>, IInitializeSystem, ITearDownSystem
    {
        private readonly Contexts contexts;
        private IGroup<CacheEntity> boosts;

        public RecomputeResourceProductionSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            boosts = contexts.cache.GetGroup(CacheMatcher.AggregatedGlobalProductionBoosts);
            boosts.OnEntityAdded += OnBoostsChanged;
        }

        public void TearDown()
        {
            if (boosts != null)
            {
                boosts.OnEntityAdded -= OnBoostsChanged;
            }
        }

        /// <summary>
        /// Set and replace both raise Added, so every change of the boosts reaches here.
        /// </summary>
        private void OnBoostsChanged(IGroup<CacheEntity> _group, CacheEntity _entity, int _index, IComponent _component)
        {
            foreach (var e in contexts.game.GetGroup(GameMatcher.ResourceProducer).GetEntities())
            {
                UpdateProduction(e);
            }
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                UpdateProduction(e);
            }
        }

        private void UpdateProduction(GameEntity _cell)
        {
            List<double> perSecond = null;
            float cycleTime = 0;
            if (_cell.hasBuilding && _cell.hasLevel && _cell.isPlayerOwned
                && BalanceTools.BalanceData.BuildingProductionBaseTable.ContainsKey(_cell.building.Data))
            {
                var type = _cell.building.Data;
                var level = _cell.level.Data;
                cycleTime = BalanceTools.BuildingProductionTime(type, level);
                // Copied: BalanceTools hands out a shared buffer.
                perSecond = new List<double>(BalanceTools.BuildingProduction(contexts, type, level));
            }

            if (perSecond == null || cycleTime <= 0 || !perSecond.Any(a => a > 0))
            {
                RemoveProduction(_cell);
                return;
            }

            // An unchanged producer is left alone, so its dependants are not triggered again.
            if (!_cell.hasResourceProducer
                || _cell.resourceProducer.CycleTime != cycleTime
                || !_cell.resourceProducer.AmountPerSecond.SequenceEqual(perSecond))
            {
                _cell.ReplaceResourceProducer(perSecond, cycleTime);
            }

            var sustenance = BalanceTools.BuildingSustenance(_cell.building.Data, _cell.level.Data);
            if (sustenance.Any(a => a > 0))
            {
                _cell.ReplaceResourceConsumer(new List<double>(sustenance));
            }
            else if (_cell.hasResourceConsumer)
            {
                _cell.RemoveResourceConsumer();
            }
        }

        private static void RemoveProduction(GameEntity _cell)
        {
            if (_cell.hasResourceProducer)
            {
                ResourceProducerTools.StopCycle(_cell);
                // A cycle that ended this frame is dropped with the producer.
                if (_cell.hasWaitTimeOvershoot)
                {
                    _cell.RemoveWaitTimeOvershoot();
                }

                _cell.RemoveResourceProducer();
            }

            if (_cell.hasResourceConsumer)
            {
                _cell.RemoveResourceConsumer();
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
