/*
 * Data-free marker component for quest-context entities.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class OrCondition : IComponent
    {
    }
}
