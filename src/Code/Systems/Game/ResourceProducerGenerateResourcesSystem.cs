using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Game
{
    /// <summary>
    /// When a production cycle ends (Waiting removed with WaitTimeOvershoot), raises one
    /// ResourceGeneratedEvent per produced resource with rate times cycle time, then starts the
    /// next cycle from the overshoot unless the producer has to pause.
    /// </summary>
    public class ResourceProducerGenerateResourcesSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ResourceProducerGenerateResourcesSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasResourceProducer && _entity.hasWaitTimeOvershoot && _entity.hasPosition;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            var now = ResourceProducerTools.Now(contexts);
            foreach (var e in _entities)
            {
                var overshoot = e.waitTimeOvershoot.Amount;
                e.RemoveWaitTimeOvershoot();

                var producer = e.resourceProducer;
                var position = e.GetCellPosition();
                for (var i = 0; i < producer.AmountPerSecond.Count && i < ResourceTools.NUMRES; i++)
                {
                    var amount = producer.AmountPerSecond[i] * producer.CycleTime;
                    if (amount > 0)
                    {
                        contexts.gameEvents.CreateEntity().AddResourceGeneratedEvent((ResourceType)i, amount, position);
                    }
                }

                // A producer replaced in this frame may already have started a new cycle.
                if (!e.isWaiting && ResourceProducerTools.CanProduce(e))
                {
                    ResourceProducerTools.StartCycle(e, now, overshoot);
                }
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.Waiting, GroupEvent.Removed);
        }
    }
}
