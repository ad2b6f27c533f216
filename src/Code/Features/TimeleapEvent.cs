/*
 * Game-events component asking for production to be fast-forwarded by LeapTimeSeconds.
 */
using Entitas;

namespace Code.Features
{
    
    [GameEvents]
    public class TimeLeapEvent : IComponent
    {
        public double LeapTimeSeconds;
    }
}
