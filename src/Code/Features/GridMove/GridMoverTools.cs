/*
 * Helper that picks the next grid cell one step toward a target cell, starting from a world
 * position.
 */
using Code.Tools;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features.GridMove
{
    public static class GridMoverTools
    {
        public static GridPoint2 NextHexCellToGoal(GridPoint2 _destGridPos, Vector3 _currentPos)
        {
            GridPoint2 gridForBuilding = _currentPos.ToGridPoint2Trunc();

            GridPoint2 between = _destGridPos - gridForBuilding;

            int xDirection = System.Math.Sign(between.X);
            int yDirection = System.Math.Sign(between.Y);

            // Each axis moves by the sign of its difference, so from (3,4) toward (5,2) the next
            // cell is (4,3). Once the goal is reached, it returns the same cell.
            return gridForBuilding + new GridPoint2(xDirection, yDirection);
        }
    }
}
