/*
 * Rebuilds the cached production multipliers whenever a GlobalProductionBoost is added or removed,
 * or an entity carrying one gains or loses PlayerOwned. Every run starts from neutral values and
 * multiplies in all current boosters, so the cache never depends on which entity triggered the
 * run. Each booster targets one building type, one resource type or everything. The result is
 * written to the unique AggregatedGlobalProductionBoosts component.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using Entitas;

namespace Code.Features.Quests
{
    public class AggregatedGlobalProductionBoostsSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> boosters;

        public AggregatedGlobalProductionBoostsSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            // Initialize must run before the first Execute, which iterates this group.
            boosters = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.GlobalProductionBoost));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return new Collector<GameEntity>(new IGroup<GameEntity>[]
                {
                    _context.GetGroup(Matcher<GameEntity>.AllOf(
                        GameMatcher.GlobalProductionBoost,
                        GameMatcher.PlayerOwned)),
                    _context.GetGroup(GameMatcher.GlobalProductionBoost)
                },
                new[] {GroupEvent.AddedOrRemoved, GroupEvent.AddedOrRemoved});
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            // When a cache exists, its list and dictionary are reset and reused, and the Replace
            // below stores them again.
            var hasCache = contexts.cache.hasAggregatedGlobalProductionBoosts;

            var resourceMultipliers = hasCache
                ? contexts.cache.aggregatedGlobalProductionBoosts.ResourceMultipliers
                : ResourceTools.CreateResourceMultiplierList();

            resourceMultipliers.Fill(1);

            var buildingMultipliers = hasCache
                ? contexts.cache.aggregatedGlobalProductionBoosts.BuildingMultipliers
                : new Dictionary<BuildingType, float>();
            buildingMultipliers.Clear();

            var globalMultiplier = 1f;
            foreach (var entity in boosters.GetEntities())
            {
                // Terrain entities count only when player owned; non-terrain boosters count
                // regardless of ownership.
                if (entity.hasTerrain && !entity.isPlayerOwned)
                {
                    // Only player owned boosters are supported atm.
                    continue;
                }

                var productionBooster = entity.globalProductionBoost;

                if (productionBooster.Multiplier == 0)
                {
                    continue; // Buildings can permanently disabled production by settings its multiplier to 0. Skip killing timeloops and infinite bonus.
                }

                // Count acts as a no-target marker. A booster with a building type applies to that
                // building only; otherwise one with a resource type applies to that resource;
                // otherwise it scales everything. For example, two boosters on one building at 1.5
                // and 2 give 3.
                if (productionBooster.BuildingType != BuildingType.Count)
                {
                    var oldMult = !buildingMultipliers.ContainsKey(productionBooster.BuildingType)
                        ? 1
                        : buildingMultipliers[productionBooster.BuildingType];
                    buildingMultipliers[productionBooster.BuildingType] =
                        oldMult * productionBooster.Multiplier;
                }
                else if (productionBooster.ResourceType != ResourceType.Count)
                {
                    resourceMultipliers[(int) productionBooster.ResourceType] *= productionBooster.Multiplier;
                }
                else
                {
                    globalMultiplier *= productionBooster.Multiplier;
                }
            }

            contexts.cache.ReplaceAggregatedGlobalProductionBoosts(buildingMultipliers,
                resourceMultipliers, globalMultiplier);
        }
    }
}
