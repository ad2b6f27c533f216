/*
 * Marker for quest entities that condition systems are watching.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace Code.Features.Quests
{
    [Quest]
    public class Listening : IComponent
    {
    }
}
