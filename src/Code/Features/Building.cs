/*
 * Serializable game-context component storing which building type a cell holds.
 */
using Entitas;
using Entitas.CodeGenerator;
using FullSerializer;

namespace Code.Features
{
    [System.Serializable]
    [Game]
    [fsObject("1")]
    public class Building : IComponent
    {
        public BuildingType Data;
    }
}
