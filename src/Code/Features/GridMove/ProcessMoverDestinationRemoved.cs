using System.Collections.Generic;
using Entitas;

namespace Code.Features.GridMove
{
    /// <summary>
    /// When a mover reaches its waypoint it gets the next cell of its Path. At the goal cell the
    /// Path and the GridMoverDestination are removed; that removal is what the owner (the cart
    /// state machine) waits for.
    /// </summary>
    public class ProcessMoverDestinationRemoved : ReactiveSystem<GameEntity>
    {
        public ProcessMoverDestinationRemoved(Contexts _contexts) : base(_contexts.game)
        {
        }

        protected override bool Filter(GameEntity _entity)
        {
            // A replaced waypoint also raises Removed, so only movers without one pass.
            return _entity.isEnabled && !_entity.hasMoverDestination && _entity.hasGridMoverDestination
                   && _entity.hasPosition;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var goal = e.gridMoverDestination.Destination;
                if (ResourceCollectorTools.ToCell(e.position.Pos) == goal)
                {
                    if (e.hasPath)
                    {
                        e.RemovePath();
                    }

                    e.RemoveGridMoverDestination();
                    continue;
                }

                e.AddMoverDestination(ProcessGridMoverDestinationAdded.NextWaypoint(e, goal));
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.MoverDestination, GroupEvent.Removed);
        }
    }
}
