/*
 * Singleton view-model component holding the building type being placed and three lists of grid
 * points: possible, locked and occupied tiles.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;

namespace Code.Features
{
    [ViewModel, Unique]
    public class PossibleBuildLocationInfo : IComponent
    {
        public BuildingType Type;
        public List<GridPoint2> PossibleTiles;
        public List<GridPoint2> LockedPossibleTiles;
        public List<GridPoint2> OccupiedPossibleTiles;
    }
}
