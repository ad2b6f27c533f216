/*
 * Editable per-cell map data serialized with FullSerializer. Each grid point maps to a record
 * holding terrain, building, global boosts and a prestige boost. Get creates records on first
 * access.
 */
using System.Collections.Generic;
using FullSerializer;
using Gamelogic.Grids2;

namespace Code.Features
{
    [fsObject("1")]
    public class MapResourceFileData
    {
        public class MapResourcePoint
        {
            /// <summary>
            /// Count is used as the "no terrain" value, and Building uses it the same way.
            /// </summary>
            public TerrainType Terrain = TerrainType.Count;
            public BuildingType Building = BuildingType.Count;
            public List<GlobalProductionBoost> ProdBoosts;
            public List<GlobalCartCapacityBoost> CartBoosts;
            public float PrestigeBoost;
        }

        public Dictionary<GridPoint2, MapResourcePoint> Map;
        public int Version;

        /// <summary>
        /// Get never returns null. A missing point gets a new default record inserted into Map. Map
        /// itself must be non-null.
        /// </summary>
        public MapResourcePoint Get(GridPoint2 pos)
        {
            if (Map.ContainsKey(pos)) {
                return Map[pos];
            }

            Map[pos] = new MapResourcePoint();
            return Map[pos];
        }
    }
}
