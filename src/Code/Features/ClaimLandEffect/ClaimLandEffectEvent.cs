/*
 * Game event carrying the cell whose claim-effect popup should be shown.
 */
using Entitas;

namespace Code.Features.ClaimLandEffect
{
    [GameEvents]
    public class ClaimLandEffectEvent : IComponent
    {
        public GameEntity Cell;
    }
}
