/*
 * Moves freshly generated resources into storage. For each new ResourceGeneratedEvent it looks up
 * the game entity at the event's grid position and hands the amount and resource index to
 * EconomyUtils.TryStoreInCell.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Game
{
    public class StoreGeneratedResourcesSystem : ReactiveSystem<GameEventsEntity>
    {
        private readonly Contexts contexts;

        public StoreGeneratedResourcesSystem(Contexts _contexts) : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEventsEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var rge = e.resourceGeneratedEvent;
                // An entity must exist at the event position, since its cell position is read
                // without a check.
                var entity = contexts.game.GetGridEntity(rge.Position);
                var pos = entity.GetCellPosition();
                EconomyUtils.TryStoreInCell(contexts, entity, rge.Amount, (int)rge.Type, rge.Position, pos, false);
            }
        }

        protected override Collector<GameEventsEntity> GetTrigger(IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.ResourceGeneratedEvent, GroupEvent.Added);
        }
    }
}
