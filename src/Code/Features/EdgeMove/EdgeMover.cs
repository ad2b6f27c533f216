/*
 * Entitas game component that holds each entity's edge-move state: the target side, the current
 * hex and side, and float progress and direction along that side.
 */
using System;
using Code.Lib;
using Entitas;
using FullSerializer;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features.EdgeMove
{
    [Serializable]
    [Game]
    [fsObject("1")]
    public class EdgeMover : IComponent
    {
        public GridPoint2 DestinationHexSide;
        public GridPoint2 CurrentHex;
        public GridPoint2 CurrentHexSide;
        public float CurrentSideProgress;
        public float CurrentSideDirection;
    }
}
