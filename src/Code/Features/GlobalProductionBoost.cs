/*
 * Saved production multiplier; BuildingType and ResourceType default to Count, and Multiplier
 * defaults to a neutral 1.
 */
using System;
using Entitas;
using FullSerializer;

namespace Code.Features
{
    [Serializable]
    [Game]
    [fsObject("1")]
    public class GlobalProductionBoost : IComponent
    {
        public float Multiplier = 1f;
        public BuildingType BuildingType = BuildingType.Count;
        public ResourceType ResourceType = ResourceType.Count;
    }
}
