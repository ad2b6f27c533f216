/*
 * Game-events component announcing that a cell's building reached a boost level.
 */
using Entitas;

namespace Code.Systems.Input
{
    [GameEvents]
    public class BoostLevelChangedEvent : IComponent
    {
        public GameEntity Cell;
        public int BoostLevelUnlocked;
    }
}
