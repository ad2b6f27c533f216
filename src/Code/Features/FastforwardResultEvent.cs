/*
 * Unique game-events component carrying a fast-forward outcome: totals, per-cell amounts, covered
 * seconds and whether doubling applied.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;

namespace Code.Features
{
    [GameEvents]
    [Unique]
    public class FastforwardResultEvent : IComponent
    {
        public List<double> ResourcesGained;
        public Dictionary<GridPoint2, List<double>> ResourcesProducedPerCell;
        public float TimespanSeconds;
        public bool IsDoubleActive;
    }
}
