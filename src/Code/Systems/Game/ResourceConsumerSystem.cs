/*
 * Runs once per frame and charges the game time elapsed since the previous call. Each owned
 * consumer's need for each resource is drawn from the global storages in group order until it is
 * met or they run dry. Only after all consumers are charged do the touched storages get their
 * table replaced, once each, so each reactive system sees a single change per storage per frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// Takes each owned consumer's upkeep (rate times elapsed game time) from the global storages
    /// and marks the resources it could not get in ResourceConsumptionStalled. On converters that
    /// flag belongs to the inbox check, so it is left alone there.
    /// </summary>
    public class ResourceConsumerSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;
        private IGroup<GameEntity> consumers;
        private IGroup<GameEntity> providers;
        /// <summary>
        /// A negative value means there was no previous frame, so the first Execute only records
        /// the time.
        /// </summary>
        private float lastTime = -1;

        public ResourceConsumerSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            consumers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceConsumer, GameMatcher.PlayerOwned));
            providers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.GlobalResourceProvider, GameMatcher.ResourceTable));
        }

        public void Execute()
        {
            if (!contexts.game.hasCurrentTime)
            {
                return;
            }

            // Time going backwards (a load resets it to 0) counts as no time passed.
            var now = contexts.game.currentTime.Time;
            // For example, lastTime 10 and now 10.5 give 0.5. After a load, now 0 is less than
            // lastTime 10, which gives 0.
            var deltaTime = lastTime < 0 || now < lastTime ? 0 : now - lastTime;
            lastTime = now;
            if (deltaTime <= 0 || consumers.count == 0)
            {
                return;
            }

            var changed = new HashSet<GameEntity>();
            foreach (var consumer in consumers.GetEntities())
            {
                var perSecond = consumer.resourceConsumer.AmountPerSecond;
                var lacking = new List<bool>(new bool[ResourceTools.NUMRES]);
                for (var i = 0; i < perSecond.Count && i < lacking.Count; i++)
                {
                    var needed = perSecond[i] * deltaTime;
                    // Storages are drained in order. For example, a need of 3 takes 2 from a
                    // storage holding 2, then 1 from the next one.
                    foreach (var provider in providers.GetEntities())
                    {
                        if (needed <= 0)
                        {
                            break;
                        }

                        var table = provider.resourceTable.Amount;
                        var taken = Math.Min(needed, table[i]);
                        if (taken > 0)
                        {
                            table[i] -= taken;
                            needed -= taken;
                            changed.Add(provider);
                        }
                    }

                    // Whatever was available has already been taken, so a partial supply still
                    // empties the storages even though the resource is marked lacking.
                    lacking[i] = needed > 0;
                }

                // Converters still pay upkeep here, but their stall flag is set only by the inbox
                // check.
                if (consumer.hasResourceConverter)
                {
                    continue;
                }

                if (!lacking.Contains(true))
                {
                    if (consumer.hasResourceConsumptionStalled)
                    {
                        consumer.RemoveResourceConsumptionStalled();
                    }
                }
                else if (!consumer.hasResourceConsumptionStalled || !consumer.resourceConsumptionStalled.Data.SequenceEqual(lacking))
                {
                    // The flag is replaced only when the pattern differs, so a steady shortage
                    // does not raise Added each frame and re-trigger the pause system.
                    consumer.ReplaceResourceConsumptionStalled(lacking);
                }
            }

            foreach (var provider in changed)
            {
                // The amounts were changed in place, so replacing the component with its own list
                // is what raises the change events.
                provider.ReplaceResourceTable(provider.resourceTable.Amount);
            }
        }
    }
}
