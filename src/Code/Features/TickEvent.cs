/*
 * Game-events component carrying the time elapsed in one tick as DeltaTime.
 */
using Entitas;

namespace Code.Features
{
    [GameEvents]
    public class TickEvent:  IComponent
    {
        public float DeltaTime;
    }
}
