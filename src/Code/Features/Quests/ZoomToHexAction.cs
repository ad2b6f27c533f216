/*
 * Action data: quest tag of the cell the camera should zoom to.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class ZoomToHexAction : IComponent
    {
        public string Tag;
    }
}
