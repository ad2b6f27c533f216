// Stand-in for Gamelogic Grids 2's PointyHexPoint and Algorithms (hex neighbours, distance, spiral, flood fill), written from the game's callers.
using System;
using System.Collections.Generic;

namespace Gamelogic.Grids2
{
    /// <summary>
    /// Pointy hex geometry in axial coordinates.
    /// </summary>
    public static class PointyHexPoint
    {
        /// <summary>
        /// The six edge neighbour offsets, in order around the cell.
        /// </summary>
        public static readonly IReadOnlyList<GridPoint2> Directions = new[]
        {
            new GridPoint2(1, 0),
            new GridPoint2(0, 1),
            new GridPoint2(-1, 1),
            new GridPoint2(-1, 0),
            new GridPoint2(0, -1),
            new GridPoint2(1, -1),
        };

        public static IEnumerable<GridPoint2> GetOrthogonalNeighbors(GridPoint2 _point)
        {
            foreach (var direction in Directions)
            {
                yield return _point + direction;
            }
        }

        /// <summary>
        /// Hex distance from the origin: max(|x|, |y|, |x+y|).
        /// </summary>
        public static int ManhattanNorm(GridPoint2 _point)
        {
            return Math.Max(Math.Max(Math.Abs(_point.X), Math.Abs(_point.Y)), Math.Abs(_point.X + _point.Y));
        }

        /// <summary>
        /// The origin, then rings 1 to ringCount-1 around it. Points past the grid's edge are
        /// yielded too; callers check Contains.
        /// </summary>
        public static IEnumerable<GridPoint2> GetSpiralIterator<T>(this Grid2<T> _grid, GridPoint2 _origin, int _ringCount)
        {
            if (_ringCount < 1)
            {
                yield break;
            }

            yield return _origin;
            for (int ring = 1; ring < _ringCount; ring++)
            {
                var point = new GridPoint2(_origin.X + Directions[4].X * ring, _origin.Y + Directions[4].Y * ring);
                foreach (var direction in Directions)
                {
                    for (int step = 0; step < ring; step++)
                    {
                        yield return point;
                        point += direction;
                    }
                }
            }
        }
    }

    public static class Algorithms
    {
        /// <summary>
        /// Flood fill from the start point over the neighbours the function gives, keeping only
        /// points inside the grid.
        /// </summary>
        public static HashSet<GridPoint2> GetConnectedSet<T>(Grid2<T> _grid, GridPoint2 _start, Func<GridPoint2, IEnumerable<GridPoint2>> _getNeighbours)
        {
            var result = new HashSet<GridPoint2> { _start };
            var open = new Queue<GridPoint2>();
            open.Enqueue(_start);
            while (open.Count > 0)
            {
                foreach (var neighbour in _getNeighbours(open.Dequeue()))
                {
                    if (_grid.Contains(neighbour) && result.Add(neighbour))
                    {
                        open.Enqueue(neighbour);
                    }
                }
            }
            return result;
        }
    }
}
