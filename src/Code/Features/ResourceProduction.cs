using System;
using System.Collections.Generic;
using Entitas;
using FullSerializer;

namespace Code.Features
{
    /// <summary>
    /// Production per second for each resource index, paid out in cycles of CycleTime seconds.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceProducer : IComponent
    {
        public List<double> AmountPerSecond;
        public float CycleTime;
    }

    /// <summary>
    /// Upkeep per second for each resource index.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceConsumer : IComponent
    {
        public List<double> AmountPerSecond;
    }

    /// <summary>
    /// Per resource index, whether the upkeep could not be paid.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceConsumptionStalled : IComponent
    {
        public List<bool> Data;
    }

    /// <summary>
    /// A producer that turns delivered inputs into its output. Lists are indexed by resource.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class ResourceConverter : IComponent
    {
        /// <summary>
        /// Inputs delivered and not yet used.
        /// </summary>
        public List<double> ResourceInbox;
        public List<double> ConsumptionPerSecond;
        /// <summary>
        /// Input rate per second that the transport schedule has promised.
        /// </summary>
        public List<double> SupplyCommitment;
    }
}
