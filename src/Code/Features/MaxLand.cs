/*
 * Unique meta-state record of the most land tiles the player has owned.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    [GameMetaState, Unique]
    public class MaxLand : IComponent 
    {
        public int Value;
    }
}
