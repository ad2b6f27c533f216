using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    /// <summary>
    /// This is a cache component, so it is not serialized into game state.
    /// The data it contains gets calculated based on the active boost components.
    /// </summary>
    [Unique, Cache]
    public class AggregatedGlobalPrestigeBoosts : IComponent
    {
        /// <summary>
        /// Product of all counted prestige boosts; 1 when there are none.
        /// </summary>
        public float GlobalMultipliers;
    }
}
