/*
 * Removes game-event entities on the second tick after they are first seen, so each event stays
 * alive for one full tick; time-leap and fast-forward-result events are skipped and left to other
 * code.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

namespace Code.Systems.Game
{
    public class GameEventsCleanupSystem : ReactiveSystem<GameEventsEntity>
    {
        private readonly Contexts contexts;
        /// <summary>
        /// Creation indexes of events already seen on an earlier tick.
        /// </summary>
        private readonly HashSet<int> eventEnty = new HashSet<int>();

        public GameEventsCleanupSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.TickEvent, GroupEvent.Added);

        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            var context = contexts.gameEvents;
            // Scans every entity in the context, not just the collected tick entities. Example: an
            // event present at tick A is recorded, and at tick B it is destroyed and forgotten.
            foreach (var entity in context.GetEntities())
            {
                if (entity.hasTimeLeapEvent || entity.hasFastforwardResultEvent)
                {
                    continue;
                }

                if (eventEnty.Contains(entity.creationIndex))
                {
                    // destroy event
                    eventEnty.Remove(entity.creationIndex);
                    context.DestroyEntity(entity);
                }
                else
                {
                    eventEnty.Add(entity.creationIndex);
                }
            }
        }
    }
}
