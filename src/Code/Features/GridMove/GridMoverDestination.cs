/*
 * Entitas game component naming the grid point an entity should move toward, serializable through
 * FullSerializer.
 */
using Gamelogic.Grids2;
using System;
using Code.Lib;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using FullSerializer;

namespace Code.Features.GridMove
{
    [Serializable]
    [Game]
    [fsObject("1")]
    public class GridMoverDestination : IComponent
    {
        public GridPoint2 Destination;
    }
}
