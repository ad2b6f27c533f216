// Stand-in for Gamelogic Grids 2's Grid2<T> (cells stored over a shape), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Gamelogic.Grids2
{
    /// <summary>
    /// One cell per point of its shape; every grid keeps its own cells even when shapes are shared.
    /// </summary>
    public class Grid2<T> : IEnumerable<Grid2<T>.PointCellPair>
    {
        public struct PointCellPair
        {
            public T cell;
        }

        readonly IExplicitShape<GridPoint2> shape;
        readonly T[] cells;

        public Grid2(IExplicitShape<GridPoint2> _shape)
        {
            shape = _shape;
            cells = new T[_shape.Bounds.Size.X * _shape.Bounds.Size.Y];
        }

        public IEnumerable<GridPoint2> Points => shape.Points;

        /// <summary>
        /// Follows the shape, not its bounding rectangle.
        /// </summary>
        public bool Contains(GridPoint2 _point)
        {
            return shape.Contains(_point);
        }

        /// <summary>
        /// Reading a point outside the shape gives default(T); writing one throws.
        /// </summary>
        public T this[GridPoint2 _point]
        {
            get
            {
                return Contains(_point) ? cells[Index(_point)] : default(T);
            }
            set
            {
                if (!Contains(_point))
                {
                    throw new ArgumentOutOfRangeException(nameof(_point), _point, "Point is outside the grid");
                }
                cells[Index(_point)] = value;
            }
        }

        int Index(GridPoint2 _point)
        {
            var bounds = shape.Bounds;
            return (_point.X - bounds.Position.X) + (_point.Y - bounds.Position.Y) * bounds.Size.X;
        }

        public IEnumerator<PointCellPair> GetEnumerator()
        {
            foreach (var point in shape.Points)
            {
                yield return new PointCellPair { cell = cells[Index(point)] };
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
