/*
 * Saved prestige multiplier, defaulting to the neutral value 1.
 */
using System;
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [Serializable]
    [Game]
    [fsObject("1")]
    public class GlobalPrestigeBoost : IComponent
    {
        public float Multiplier = 1f;
    }
}
