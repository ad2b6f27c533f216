using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    /// <summary>
    /// A tap in world space, before it is turned into a grid cell.
    /// </summary>
    [Input]
    public class WorldTouchInput : IComponent
    {
        public Vector3 Position;
    }

    /// <summary>
    /// A tap on a grid cell.
    /// </summary>
    [Input]
    public class GridTouchInput : IComponent
    {
        public GridPoint2 Gridpoint;
    }

    /// <summary>
    /// While any of these exist, only taps on their cells are accepted.
    /// </summary>
    [Input]
    public class GridInputWhiteList : IComponent
    {
        public GridPoint2 Allowed;
    }

    /// <summary>
    /// The selected hex.
    /// </summary>
    [Input]
    [Unique]
    public class SelectedGridCell : IComponent
    {
        public GridPoint2 CellPos;
    }

    /// <summary>
    /// Cells where quests forbid building.
    /// </summary>
    [Input]
    [Unique]
    public class RestrictBuildInput : IComponent
    {
        public List<GridPoint2> Restrictions;
    }
}
