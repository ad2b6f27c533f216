// Stand-in for Gamelogic Grids 2's GridMap (grid space to world space), written from the game's callers.
using UnityEngine;

namespace Gamelogic.Grids2
{
    /// <summary>
    /// Places pointy hexes in the world's XZ plane: axial x runs along world x, axial y along
    /// world z, and the world y of a converted point is 0. Grid space keeps x and y in a vector's
    /// x and y. With cell radius 1 (centre to corner) neighbours are sqrt(3) apart.
    /// </summary>
    public class GridMap<TPoint>
    {
        static readonly float SQRT3 = Mathf.Sqrt(3);

        readonly float cellRadius;

        public GridMap(float _cellRadius = 1f)
        {
            cellRadius = _cellRadius;
        }

        public Vector3 GridToWorld(GridPoint2 _point)
        {
            return GridToWorld(new Vector2(_point.X, _point.Y));
        }

        public Vector3 GridToWorld(Vector3 _gridPoint)
        {
            return GridToWorld(new Vector2(_gridPoint.x, _gridPoint.y));
        }

        public Vector3 GridToWorld(Vector2 _gridPoint)
        {
            return new Vector3(cellRadius * SQRT3 * (_gridPoint.x + _gridPoint.y / 2), 0, cellRadius * 1.5f * _gridPoint.y);
        }

        /// <summary>
        /// The continuous grid position under a world point; its z is 0.
        /// </summary>
        public Vector3 WorldToGrid(Vector3 _worldPoint)
        {
            float y = _worldPoint.z / (1.5f * cellRadius);
            return new Vector3(_worldPoint.x / (SQRT3 * cellRadius) - y / 2, y, 0);
        }
    }
}
