/*
 * Serializable game-context component that carries a string identifier for an entity.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features
{
    [System.Serializable]
    [Game]
    public class TrackingId : IComponent
    {
        public string Id;
    }
}
