// Stand-in for Gamelogic Grids 2's GridPoint2 (an integer grid point), written from the game's callers.
using System;

namespace Gamelogic.Grids2
{
    /// <summary>
    /// An immutable integer point; on the pointy hex grid these are axial coordinates.
    /// </summary>
    public readonly struct GridPoint2 : IEquatable<GridPoint2>
    {
        public static readonly GridPoint2 Zero = new GridPoint2(0, 0);

        public int X { get; }
        public int Y { get; }

        public GridPoint2(int _x, int _y)
        {
            X = _x;
            Y = _y;
        }

        public static GridPoint2 operator +(GridPoint2 _a, GridPoint2 _b)
        {
            return new GridPoint2(_a.X + _b.X, _a.Y + _b.Y);
        }

        public static GridPoint2 operator -(GridPoint2 _a, GridPoint2 _b)
        {
            return new GridPoint2(_a.X - _b.X, _a.Y - _b.Y);
        }

        public static bool operator ==(GridPoint2 _a, GridPoint2 _b)
        {
            return _a.X == _b.X && _a.Y == _b.Y;
        }

        public static bool operator !=(GridPoint2 _a, GridPoint2 _b)
        {
            return !(_a == _b);
        }

        public bool Equals(GridPoint2 _other)
        {
            return this == _other;
        }

        public override bool Equals(object _obj)
        {
            return _obj is GridPoint2 other && this == other;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y);
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ")";
        }
    }
}
