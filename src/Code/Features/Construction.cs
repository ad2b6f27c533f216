/*
 * Serialized game component for a cell's pending build: the target type and level, the
 * per-resource amounts required and still owed, and the resource currently being pulled.
 */
using System.Collections.Generic;
using Entitas;

#pragma warning disable 1591

namespace Code.Features
{
    [System.Serializable, Game, FullSerializer.fsObject("1")]
    public class Construction : IComponent
    {
        public BuildingType Type;
        public int Level;
        public List<double> ResourcesNeeded;
        public List<double> ResourcesLeft;
        public ResourceType CurrentResource;
    }
}
