/*
 * Reacts to Waiting being removed, but only on converters that finished a cycle. It subtracts one
 * batch for the current type and level from the inbox in place. It then replaces the converter so
 * the next batch is checked.
 */
using System;
using System.Collections.Generic;
using Code.Features;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// When a converter finishes a cycle (Waiting removed with WaitTimeOvershoot), takes one input
    /// batch out of its inbox. Replacing the converter lets
    /// ResourceConverterCheckEnoughResourcesAvailableSystem check the next batch.
    /// </summary>
    public class ResourceConverterRemoveUsedResources : ReactiveSystem<GameEntity>
    {
        public ResourceConverterRemoveUsedResources(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            // WaitTimeOvershoot separates a finished cycle from a pause by StopCycle. This filter
            // needs it still present, so the system must run before
            // ResourceProducerGenerateResourcesSystem removes it.
            return _entity.hasResourceConverter && _entity.hasResourceProducer && _entity.hasWaitTimeOvershoot
                   && _entity.hasBuilding && _entity.hasLevel;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var converter = e.resourceConverter;
                var batch = BalanceTools.ConverterResourcesRequiredPerCycle(e.building.Data, e.level.Data);
                var inbox = converter.ResourceInbox;
                for (var i = 0; i < inbox.Count && i < batch.Count; i++)
                {
                    // For example, an inbox of 5 and a batch of 3 leave 2. An inbox of 2 is
                    // clamped to 0.
                    inbox[i] = Math.Max(0, inbox[i] - batch[i]);
                }

                e.ReplaceResourceConverter(inbox, converter.ConsumptionPerSecond, converter.SupplyCommitment);
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Waiting, GroupEvent.Removed);
        }
    }
}
