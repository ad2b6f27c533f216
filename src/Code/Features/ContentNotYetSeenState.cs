using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

#pragma warning disable 1591

namespace Code.Features
{
    /// <summary>
    /// Stores which content has not yet been seen.
    /// </summary>
    [System.Serializable, GameMetaState, Unique, FullSerializer.fsObject("1")]
    public class ContentNotYetSeenState : IComponent
    {
        /// <summary>
        /// A building counts as unseen while its value is true.
        /// </summary>
        public Dictionary<BuildingType, bool> BuildingState;
    }
}
