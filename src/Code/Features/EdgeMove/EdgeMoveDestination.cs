/*
 * Entitas game component that stores one grid point as the target of an edge move.
 */
using System;
using Code.Lib;
using Entitas;
using FullSerializer;
using Gamelogic.Grids2;

namespace Code.Features.EdgeMove
{
    [Serializable]
    [Game]
    [fsObject("1")]
    public class EdgeMoveDestination : IComponent
    {
        public GridPoint2 Destination;
    }
}
