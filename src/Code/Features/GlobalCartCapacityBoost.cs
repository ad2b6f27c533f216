/*
 * Saved cart capacity multiplier for one building type, or for every type when BuildingType stays
 * Count.
 */
using System;
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [Serializable]
    [Game]
    [fsObject("1")]
    public class GlobalCartCapacityBoost : IComponent
    {
        public float Multiplier = 1f;
        public BuildingType BuildingType = BuildingType.Count;
    }
}
