using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    /// <summary>
    /// This is a cache component, so it is not serialized into game state.
    /// The data it contains gets calculated based on the active boost components.
    /// </summary>
    [Unique, Cache]
    public class AggregatedGlobalCartCapacityBoosts : IComponent
    {
        /// <summary>
        /// Multiplier per building type.
        /// </summary>
        public Dictionary<BuildingType, float> BuildingMultipliers;
        /// <summary>
        /// Product of every boost whose BuildingType is Count, i.e. boosts that apply to all
        /// buildings; 1 when there are none.
        /// </summary>
        public float GlobalMultipliers;
    }
}
