/*
 * Declares a quest-context component that holds a string tag and a boolean Allow flag, with no
 * behaviour of its own.
 */
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;
namespace Code.Features.Quests
{
#pragma warning disable 0649

    [Quest]
    public class ForbidBuildOnHexAction : IComponent
    {
        public string Tag;
        public bool Allow;
    }

#pragma warning restore 0649
}
