using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// Build Type on the selected cell, or upgrade it by Amount levels. ForceReplace allows
    /// replacing a different building.
    /// </summary>
    [Input]
    public class BuildInputCommand : IComponent
    {
        public BuildingType Type;
        public int Amount;
        public bool ForceReplace;
    }

    /// <summary>
    /// Cancel the construction running on CellPos.
    /// </summary>
    [Input]
    public class CancelConstructionInputCommand : IComponent
    {
        public GridPoint2 CellPos;
    }

    /// <summary>
    /// A tap on the production panel of the cell at Pos.
    /// </summary>
    [Input]
    public class CollectInputCommand : IComponent
    {
        public GridPoint2 Pos;
    }

    /// <summary>
    /// Demolish the building or give back the land of the selected cell.
    /// </summary>
    [Input]
    public class DestroyBuildingInputCommand : IComponent
    {
    }
}
