using System;
using System.Collections.Generic;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// A* over a grid that reuses the working sets of a PathFinderContext, so a search allocates
    /// only its result list.
    /// </summary>
    public static class PathFinder
    {
        /// <summary>
        /// Returns the cells from _start to _goal, both included, or null when the goal cannot be
        /// reached. Only cells inside the grid are tested with _isAccessible; the start cell itself
        /// is never tested, so a mover standing on a blocked cell can still leave it.
        /// </summary>
        public static IEnumerable<GridPoint2> AStar<TCell>(
            Grid2<TCell> _grid,
            GridPoint2 _start,
            GridPoint2 _goal,
            Func<GridPoint2, GridPoint2, float> _heuristic,
            Func<GridPoint2, bool> _isAccessible,
            Func<GridPoint2, IEnumerable<GridPoint2>> _neighbours,
            Func<GridPoint2, GridPoint2, float> _cost,
            PathFinderContext<GridPoint2> _ctx)
        {
            _ctx.closedSet.Clear();
            _ctx.openSet.Clear();
            _ctx.cameFrom.Clear();
            _ctx.gScore.Clear();
            _ctx.fScore.Clear();

            if (!_grid.Contains(_goal) || (_start != _goal && !_isAccessible(_goal)))
            {
                return null;
            }

            _ctx.openSet.Add(_start);
            _ctx.gScore[_start] = 0;
            _ctx.fScore[_start] = _heuristic(_start, _goal);

            while (_ctx.openSet.Count > 0)
            {
                // The open set stays small on this map (at most a few hundred owned cells), so a
                // linear scan for the lowest score is enough.
                var current = default(GridPoint2);
                var best = float.MaxValue;
                foreach (var p in _ctx.openSet)
                {
                    var f = _ctx.fScore[p];
                    if (f < best)
                    {
                        best = f;
                        current = p;
                    }
                }

                if (current == _goal)
                {
                    return ReconstructPath(_ctx, current);
                }

                _ctx.openSet.Remove(current);
                _ctx.closedSet.Add(current);

                // The neighbour list is filled before it is walked, so the callbacks never see a
                // half-updated open set.
                _ctx.currentNeighbors.Clear();
                foreach (var n in _neighbours(current))
                {
                    if (_grid.Contains(n) && !_ctx.closedSet.Contains(n) && _isAccessible(n))
                    {
                        _ctx.currentNeighbors.Add(n);
                    }
                }

                foreach (var n in _ctx.currentNeighbors)
                {
                    var tentative = _ctx.gScore[current] + _cost(current, n);
                    float known;
                    if (_ctx.gScore.TryGetValue(n, out known) && tentative >= known)
                    {
                        continue;
                    }

                    _ctx.cameFrom[n] = current;
                    _ctx.gScore[n] = tentative;
                    _ctx.fScore[n] = tentative + _heuristic(n, _goal);
                    _ctx.openSet.Add(n);
                }
            }

            return null;
        }

        private static List<GridPoint2> ReconstructPath(PathFinderContext<GridPoint2> _ctx, GridPoint2 _end)
        {
            var path = new List<GridPoint2> { _end };
            var current = _end;
            while (_ctx.cameFrom.TryGetValue(current, out current))
            {
                path.Add(current);
            }

            path.Reverse();
            return path;
        }
    }
}
