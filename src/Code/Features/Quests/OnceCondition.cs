/*
 * Marker for conditions that stop listening unless they are fulfilled when they start.
 */
using Entitas;

namespace Code.Features.Quests
{
    [Quest]
    public class OnceCondition : IComponent
    {
    }
}
