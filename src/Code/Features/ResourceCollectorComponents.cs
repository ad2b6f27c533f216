using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;
using FullSerializer;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    /// <summary>
    /// A cart: its home warehouse, the cells it still has to visit and its index among the home's
    /// carts.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceCollector : IComponent
    {
        public GridPoint2 Home;
        public List<GridPoint2> Route;
        public int SpawnId;
    }

    /// <summary>
    /// On a building that owns carts: how many it may have and how many are spawned.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceCollectorHome : IComponent
    {
        public int Limit;
        public int Spawned;
    }

    /// <summary>
    /// Cargo on its way to GoalPos.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourcePacket : IComponent
    {
        public GridPoint2 GoalPos;
        public double Amount;
        public ResourceType Type;
    }

    /// <summary>
    /// A request for an amount of one resource.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceRequest : IComponent
    {
        public double Amount;
        public ResourceType Type;
    }

    /// <summary>
    /// Current velocity in the XZ plane.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class Mover : IComponent
    {
        public Vector2 MoveVector;
    }

    /// <summary>
    /// The next waypoint in the XZ plane.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class MoverDestination : IComponent
    {
        public Vector2 Destination;
    }

    /// <summary>
    /// Set when the cart routes must be recomputed.
    /// </summary>
    [ResourceCollectors]
    [Unique]
    public class ResourceCollectionScheduleDirty : IComponent
    {
    }

    /// <summary>
    /// SpawnIds of the carts waiting at each cell.
    /// </summary>
    [ResourceCollectors]
    [Unique]
    public class ResourceCollectorsWaiting : IComponent
    {
        public Dictionary<GridPoint2, List<int>> WaitingCollectors;
    }

    /// <summary>
    /// Transport rate per second that the cart schedule guarantees per producer and per storage.
    /// </summary>
    [ResourceCollectors]
    [Unique]
    public class ResourceTransportCommitment : IComponent
    {
        public Dictionary<GridPoint2, double> AmountPerSecondPerProducer;
        public Dictionary<GridPoint2, double> AmountPerSecondPerStorage;
    }
}
