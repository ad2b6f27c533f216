using System;
using Entitas;
using FullSerializer;

namespace Code.Features
{
    /// <summary>
    /// The entity is waiting for its Timestamp to pass.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class Waiting : IComponent
    {
    }

    /// <summary>
    /// Seconds a finished wait ran past its end, carried into the next wait.
    /// </summary>
    [Game]
    [fsObject("1")]
    [Serializable]
    public class WaitTimeOvershoot : IComponent
    {
        public float Amount;
    }
}
