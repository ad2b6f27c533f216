using System;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Tools
{
    /// <summary>
    /// Hex grid helpers. Grid points are axial coordinates; world space is the XZ plane of a
    /// pointy hex layout with a corner radius of 1, x = sqrt(3) * (X + Y / 2), z = 1.5 * Y.
    /// </summary>
    public static class GridExt
    {
        /// <summary>
        /// The six edge neighbours of a cell, as offsets.
        /// </summary>
        public static readonly GridPoint2[] NEIGHBOURS =
        {
            new GridPoint2(1, 0), new GridPoint2(-1, 0), new GridPoint2(0, 1),
            new GridPoint2(0, -1), new GridPoint2(1, -1), new GridPoint2(-1, 1)
        };

        /// <summary>
        /// The same offsets walked clockwise seen from above (east, south-east, south-west, west,
        /// north-west, north-east); side i of a cell faces NEIGHBOURS_CLOCKWISE[i].
        /// </summary>
        public static readonly GridPoint2[] NEIGHBOURS_CLOCKWISE =
        {
            new GridPoint2(1, 0), new GridPoint2(1, -1), new GridPoint2(0, -1),
            new GridPoint2(-1, 0), new GridPoint2(-1, 1), new GridPoint2(0, 1)
        };

        /// <summary>
        /// The cell itself followed by its six neighbours.
        /// </summary>
        public static readonly GridPoint2[] SELF_AND_NEIGHBOURS =
        {
            new GridPoint2(0, 0), new GridPoint2(1, 0), new GridPoint2(-1, 0), new GridPoint2(0, 1),
            new GridPoint2(0, -1), new GridPoint2(1, -1), new GridPoint2(-1, 1)
        };

        /// <summary>
        /// Corner i is shared by sides i and i + 1 of NEIGHBOURS_CLOCKWISE, as an XZ offset from the
        /// cell centre (angles 330, 270, 210, 150, 90 and 30 degrees).
        /// </summary>
        public static readonly Vector2[] HEX_POINTS = CreateHexPoints();

        static Vector2[] CreateHexPoints()
        {
            var points = new Vector2[6];
            for (int i = 0; i < 6; ++i)
            {
                double angle = (330 - 60 * i) * Math.PI / 180.0;
                points[i] = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            }

            return points;
        }

        /// <summary>
        /// Grid-space position to cell; positions hold exact integers, so truncation is safe.
        /// </summary>
        public static GridPoint2 ToGridPoint2Trunc(this Vector3 _gridSpace)
        {
            return new GridPoint2((int)_gridSpace.x, (int)_gridSpace.y);
        }

        public static GridPoint2 ToGridPoint2Round(this Vector3 _gridSpace)
        {
            return new GridPoint2((int)Math.Round(_gridSpace.x), (int)Math.Round(_gridSpace.y));
        }

        /// <summary>
        /// World position of a cell centre, raised or lowered by its cached elevation if known.
        /// </summary>
        public static Vector3 GetWorldPosition(this GridPoint2 _point, Contexts _contexts)
        {
            var render = _contexts.render;
            Vector3 world = render.terrainMap.Map.GridToWorld(_point);
            float height;
            if (render.hasCellElevationCache && render.cellElevationCache.Data.TryGetValue(_point, out height))
            {
                world.y += height;
            }

            return world;
        }
    }
}
