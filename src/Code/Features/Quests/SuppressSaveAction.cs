/*
 * Action data: a reason string and whether to start or end suppression.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class SuppressSaveAction : IComponent
    {
        public string Reason;
        public bool Activate;
    }
}
