/*
 * Marker component with no data, attachable to quest-context entities.
 */
using Entitas;

namespace Code.Features.Quests
{
    [Quest]
    public class AndCondition : IComponent
    {
    }
}
