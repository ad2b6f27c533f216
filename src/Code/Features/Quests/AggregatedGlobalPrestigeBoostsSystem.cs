/*
 * Multiplies together all counting GlobalPrestigeBoost multipliers and writes the product to the
 * AggregatedGlobalPrestigeBoosts cache singleton. The product is rebuilt from the full group
 * whenever any boost is added or removed, or PlayerOwned changes on one. Initialize must run
 * before Execute so that the group exists.
 */
using Entitas;

namespace Code.Features.Quests
{
    /// <summary>
    /// This System aggregates all Boosts of type GlobalPrestigeBoost
    /// and saves the result into the AggregatedGlobalPrestigeBoosts.
    /// This allows for easier lookup later during calculations.
    /// </summary>
    public class AggregatedGlobalPrestigeBoostsSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        IGroup<GameEntity> boosters;

        public AggregatedGlobalPrestigeBoostsSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }


        public void Initialize()
        {
            boosters = contexts.game.GetGroup(
                GameMatcher.AllOf(
                    GameMatcher.GlobalPrestigeBoost
                ));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // The PlayerOwned group catches ownership changes, which decide whether a terrain
            // boost counts.
            var _trigger = new Collector<GameEntity>(
                new[]
                {
                    _context.GetGroup(
                        GameMatcher.AllOf(
                            GameMatcher.GlobalPrestigeBoost,
                            GameMatcher.PlayerOwned
                        )),
                    _context.GetGroup(
                        GameMatcher.GlobalPrestigeBoost)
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
            // Starts at the neutral 1, so with no counting boosts the cache holds 1.
            float globalMult = 1f;
            foreach (var booster in boosters.GetEntities())
            {
                // A terrain boost counts only when the player owns it; boosts on other entities
                // always count.
                if (booster.hasTerrain && !booster.isPlayerOwned) continue;
                var boost = booster.globalPrestigeBoost;
                // Zero is skipped instead of zeroing the product, and 1 would not change it.
                // Example: boosts of 1.1, 0 and 2 give 2.2.
                if (boost.Multiplier == 0 || boost.Multiplier == 1f) continue;
                globalMult *= boost.Multiplier;
            }
            contexts.cache.ReplaceAggregatedGlobalPrestigeBoosts(globalMult);
        }
    }
}
