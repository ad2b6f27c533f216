/*
 * Action data: tutorial message text, whether it shows a button, and a delay.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class ShowMessageAction : IComponent
    {
        public string Message;
        public bool Button;
        public float Delay;
    }
}
