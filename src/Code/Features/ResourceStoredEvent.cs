/*
 * Game-events component reusing all fields of ResourceEvent without adding any.
 */
using Gamelogic.Grids2;

namespace Code.Features
{
    [GameEvents]
    public class ResourceStoredEvent: ResourceEvent
    {
        
    }
}
