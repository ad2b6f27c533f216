/*
 * Quest component listing the ids of the quest's steps.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class Quest : IComponent
    {
        public List<string> StepIds;
    }
}
