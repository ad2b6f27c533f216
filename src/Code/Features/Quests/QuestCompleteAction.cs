/*
 * Marker for an action entity that completes its referenced quest.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class QuestCompleteAction : IComponent
    {
    }
}
