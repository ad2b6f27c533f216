/*
 * Declares per-cell resource state as serializable game components: amounts, per-resource limits,
 * and flags for full storage and for global providers. It also declares game-events components
 * that describe storage changes and transfers between grid positions.
 */
using System;
using System.Collections.Generic;
using Entitas;
using FullSerializer;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceLimitReached : IComponent{}
    
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceLimitTable : IComponent
    {
        public List<double> Max;
    }
    
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceTable : IComponent
    {
        public List<double> Amount;
    }
    
    [Game] [fsObject("1")] [Serializable]
    public class GlobalResourceProvider : IComponent { }
    
    
    [GameEvents]
    public class ResourceStorageDelta: IComponent
    {
        public List<double> Data;
        public GridPoint2 Position;
    }
    
    [GameEvents]
    public class ResourceTransferEvent: IComponent
    {
        public double Amount;
        /// <summary>
        /// When true, RenderResourceTransferSystem shows the full amount once and also animates it
        /// as ten staggered partial views.
        /// </summary>
        public bool Split;
        public ResourceType Type;
        public GridPoint2 Source;
        public GridPoint2 Destination;
    }
}
