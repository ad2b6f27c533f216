/*
 * Action data: the state to assign to the referenced quest.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class SetStateAction : IComponent
    {
        public State.States NewState;
    }
}
