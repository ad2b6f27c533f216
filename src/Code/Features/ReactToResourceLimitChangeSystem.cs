/*
 * Rechecks the StorageFull flag whenever an entity's resource limit table is added, replaced or
 * removed, and clears the flag once no resource is at its limit.
 */
using System.Collections.Generic;
using Entitas;

namespace Code.Features
{
    public class ReactToResourceLimitChangeSystem : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ReactToResourceLimitChangeSystem(Contexts _contexts) : base(_contexts.game)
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
            // Replacing the limit table is also collected, so raising a limit can clear
            // StorageFull. An entity whose limit table was removed still passes, but the check
            // then does nothing.
            return _context.CreateCollector(GameMatcher.ResourceLimitTable, GroupEvent.AddedOrRemoved);
        }
    }
}
