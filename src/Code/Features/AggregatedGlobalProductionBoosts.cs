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
    public class AggregatedGlobalProductionBoosts : IComponent
    {
        /// <summary>
        /// Multiplier per building type; types without an entry have no boost.
        /// </summary>
        public Dictionary<BuildingType, float> BuildingMultipliers;
        /// <summary>
        /// Resource multipliers, held as a list rather than keyed by type.
        /// </summary>
        public List<float> ResourceMultipliers;
        public float GlobalMultipliers;
    }
}
