/*
 * Serializable component listing the terrain and building types a cell unlocks when claimed; the
 * claim popup reads it.
 */
using System.Collections.Generic;
using Entitas;
using FullSerializer;

namespace Code.Features.ClaimLandEffect
{
    [System.Serializable]
    [Game, fsObject("1")]
    public class ClaimLandEffect : IComponent
    {
        public List<TerrainType> UnlocksTerrain;
        public List<BuildingType> UnlocksBuilding;
    }
}
