/*
 * Marker that triggers the system handling an action entity.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class Execute : IComponent
    {
    }
}
