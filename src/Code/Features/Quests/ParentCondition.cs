/*
 * Indexed id of the parent condition, which groups sibling subconditions for lookup.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Api;

namespace Code.Features.Quests
{
    [Quest]
    public class ParentCondition : IComponent
    {
        [EntityIndex]
        public string ConditionId;
    }
}
