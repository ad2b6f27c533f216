// Stand-in for Gamelogic Grids 2's shapes (ImplicitShape, GridRect, IExplicitShape), written from the game's callers.
using System;
using System.Collections.Generic;

namespace Gamelogic.Grids2
{
    /// <summary>
    /// A rectangle of grid points given by its minimum corner and its size.
    /// </summary>
    public readonly struct GridRect
    {
        public GridPoint2 Position { get; }
        public GridPoint2 Size { get; }

        public GridRect(GridPoint2 _position, GridPoint2 _size)
        {
            Position = _position;
            Size = _size;
        }

        public bool Contains(GridPoint2 _point)
        {
            return _point.X >= Position.X && _point.X < Position.X + Size.X
                && _point.Y >= Position.Y && _point.Y < Position.Y + Size.Y;
        }
    }

    /// <summary>
    /// A finite set of points inside known bounds; grids are built over one.
    /// </summary>
    public interface IExplicitShape<TPoint>
    {
        GridRect Bounds { get; }
        IEnumerable<TPoint> Points { get; }
        bool Contains(TPoint _point);
    }

    /// <summary>
    /// A shape given only by a membership test.
    /// </summary>
    public sealed class ImplicitShape
    {
        readonly Func<GridPoint2, bool> contains;

        ImplicitShape(Func<GridPoint2, bool> _contains)
        {
            contains = _contains;
        }

        /// <summary>
        /// The points whose hex distance from the origin is below the radius, so radius r holds
        /// 3r(r-1)+1 points.
        /// </summary>
        public static ImplicitShape Hexagon(int _radius)
        {
            return new ImplicitShape(_point => PointyHexPoint.ManhattanNorm(_point) < _radius);
        }

        public bool Contains(GridPoint2 _point)
        {
            return contains(_point);
        }

        /// <summary>
        /// The points of this shape that lie inside the bounds.
        /// </summary>
        public IExplicitShape<GridPoint2> ToExplicit(GridRect _bounds)
        {
            return new ExplicitShape(this, _bounds);
        }

        sealed class ExplicitShape : IExplicitShape<GridPoint2>
        {
            readonly ImplicitShape shape;
            readonly GridPoint2[] points;

            public ExplicitShape(ImplicitShape _shape, GridRect _bounds)
            {
                shape = _shape;
                Bounds = _bounds;
                var list = new List<GridPoint2>();
                for (int y = _bounds.Position.Y; y < _bounds.Position.Y + _bounds.Size.Y; y++)
                {
                    for (int x = _bounds.Position.X; x < _bounds.Position.X + _bounds.Size.X; x++)
                    {
                        var point = new GridPoint2(x, y);
                        if (_shape.Contains(point))
                        {
                            list.Add(point);
                        }
                    }
                }
                points = list.ToArray();
            }

            public GridRect Bounds { get; }

            public IEnumerable<GridPoint2> Points => points;

            public bool Contains(GridPoint2 _point)
            {
                return Bounds.Contains(_point) && shape.Contains(_point);
            }
        }
    }
}
