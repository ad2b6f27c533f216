using System.Collections.Generic;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features.GridMove
{
    /// <summary>
    /// Turns a new grid destination into a Path over owned cells and the first waypoint. A mover
    /// that is between cells finishes its current step first, so the path starts at the cell it
    /// is heading for. Already at the goal, the destination is removed at once, which tells the
    /// owner the move is done.
    /// </summary>
    public class ProcessGridMoverDestinationAdded : ReactiveSystem<GameEntity>
    {
        private readonly Contexts contexts;

        public ProcessGridMoverDestinationAdded(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.isEnabled && _entity.hasGridMoverDestination && _entity.hasPosition;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            foreach (var e in _entities)
            {
                var goal = e.gridMoverDestination.Destination;
                var waypoint = e.hasMoverDestination ? e.moverDestination.Destination : Vector2.zero;
                var start = e.hasMoverDestination
                    ? ResourceCollectorTools.ToCell(new Vector3(waypoint.x, waypoint.y, 0))
                    : ResourceCollectorTools.ToCell(e.position.Pos);

                if (start == goal && !e.hasMoverDestination)
                {
                    if (e.hasPath)
                    {
                        e.RemovePath();
                    }

                    e.RemoveGridMoverDestination();
                    continue;
                }

                // The cached path is shared with every caller, so the mover gets its own copy
                // without the start cell. No path (or no map) leaves the list empty, and
                // ProcessMoverDestinationRemoved then steps straight towards the goal.
                var path = new List<GridPoint2>();
                var cached = contexts.game.hasTerrainEntityGrid ? contexts.GetPath(start, goal) : null;
                if (cached != null)
                {
                    for (var i = 1; i < cached.Count; i++)
                    {
                        path.Add(cached[i]);
                    }
                }

                e.ReplacePath(path);

                if (!e.hasMoverDestination)
                {
                    e.AddMoverDestination(NextWaypoint(e, goal));
                }
            }
        }

        /// <summary>
        /// Pops the next cell of the mover's Path, or steps straight towards the goal when the
        /// path is empty.
        /// </summary>
        public static Vector2 NextWaypoint(GameEntity _entity, GridPoint2 _goal)
        {
            GridPoint2 next;
            var path = _entity.hasPath ? _entity.path.Data : null;
            if (path != null && path.Count > 0)
            {
                next = path[0];
                path.RemoveAt(0);
            }
            else
            {
                var here = ResourceCollectorTools.ToGridSpace(ResourceCollectorTools.ToCell(_entity.position.Pos));
                next = GridMoverTools.NextHexCellToGoal(_goal, here);
            }

            return new Vector2(next.X, next.Y);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.GridMoverDestination, GroupEvent.Added);
        }
    }
}
