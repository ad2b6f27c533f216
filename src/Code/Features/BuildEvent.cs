/*
 * Game event recording that a building of a given type at a grid cell has reached a new level.
 */
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
    [GameEvents]
    public class BuildEvent : IComponent
    {
        public BuildingType Type;
        public GridPoint2 Position;
        public int NewLevel;
    }
}
