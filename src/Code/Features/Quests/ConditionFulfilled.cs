/*
 * Marker set on a condition entity once its requirement is met.
 */
using Entitas;

namespace Code.Features.Quests
{
    [Quest]
    public class ConditionFulfilled : IComponent
    {
    }
}
