/*
 * Rechecks the StorageFull flag whenever an entity's resource table is added, replaced or removed,
 * and clears the flag once no resource is at its limit.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    public class ReactToResourceAmountChangeSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ReactToResourceAmountChangeSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity) => true;

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (GameEntity e in _entities)
            {
                //If storage is released remove the StorageFull property.
                CellStateTools.CheckIfStorageStillFull(e);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // An Entitas AddedOrRemoved collector also collects replacements, so every amount
            // update triggers a recheck. An entity whose table was removed still passes, but the
            // check needs the table and does nothing.
            return _context.CreateCollector(GameMatcher.ResourceTable, GroupEvent.AddedOrRemoved);
        }
    }
}
