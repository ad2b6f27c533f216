/*
 * Rebuilds the combined cart capacity multipliers from the whole GlobalCartCapacityBoost group on
 * every trigger and ignores which entities were collected. A rebuild is triggered when any boost
 * is added or removed, or when PlayerOwned changes on a boost entity. Initialize must run before
 * Execute because it creates the group that Execute reads.
 */
using Entitas;

namespace Code.Features.Quests
{
    /// <summary>
    /// This System aggregates all Boosts of type GlobalCartCapacityBoost
    /// and saves the result into the AggregatedGlobalCartCapacityBoosts.
    /// This allows for easier lookup later during calculations.
    /// </summary>
    public class AggregatedGlobalCartCapacityBoostsSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        /// <summary>
        /// Holds every boost entity, including unowned terrain ones that Execute skips.
        /// </summary>
        IGroup<GameEntity> boosters;

        public AggregatedGlobalCartCapacityBoostsSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }


        public void Initialize()
        {
            boosters = contexts.game.GetGroup(
                GameMatcher.AllOf(
                    GameMatcher.GlobalCartCapacityBoost
                ));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // This group fires when PlayerOwned is added to or removed from a boost entity, which
            // decides whether a terrain boost counts.
            var _trigger = new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(
                        GameMatcher.AllOf(
                            GameMatcher.GlobalCartCapacityBoost,
                            GameMatcher.PlayerOwned
                        )),
                    _context.GetGroup(
                        GameMatcher.GlobalCartCapacityBoost)
                },
                new[] { GroupEvent.AddedOrRemoved, GroupEvent.AddedOrRemoved }
            );
            return _trigger;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> _entities)
        {
            var hasCache = contexts.cache.hasAggregatedGlobalCartCapacityBoosts;
            // When the cache already exists, its dictionary is cleared and refilled in place, so
            // anything holding that reference sees the new values.
            var buildingMultipliers = hasCache
                ? contexts.cache.aggregatedGlobalCartCapacityBoosts.BuildingMultipliers
                : new System.Collections.Generic.Dictionary<BuildingType, float>();
            buildingMultipliers.Clear();

            float globalMult = 1f;
            foreach (var booster in boosters.GetEntities())
            {
                // A boost on terrain counts only once the player owns that tile; boosts on other
                // entities always count.
                if (booster.hasTerrain && !booster.isPlayerOwned) continue;
                var boost = booster.globalCartCapacityBoost;
                // A zero multiplier is skipped instead of zeroing the product.
                if (boost.Multiplier == 0) continue;


                // Count marks an unscoped boost that multiplies the global value; any other type
                // multiplies that type's entry, starting from 1. Example: global boosts 1.5 and 2
                // give 3, and two 1.2 boosts on one type give 1.44.
                if (boost.BuildingType != BuildingType.Count)
                {
                    var buildingMult = buildingMultipliers.ContainsKey(boost.BuildingType)
                        ? buildingMultipliers[boost.BuildingType]
                        : 1f;
                    buildingMultipliers[boost.BuildingType] = buildingMult * boost.Multiplier;
                }
                else
                {
                    globalMult *= boost.Multiplier;
                }
            }
            contexts.cache.ReplaceAggregatedGlobalCartCapacityBoosts(buildingMultipliers, globalMult);
        }
    }
}
