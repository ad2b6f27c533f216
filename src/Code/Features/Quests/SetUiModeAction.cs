/*
 * Action data: the UI mode to switch to.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class SetUiModeAction : IComponent
    {
        public GameUiMode.Mode Mode;
    }
}
