/*
 * Singleton view-model component with no fields, used only as a presence flag.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    [ViewModel, Unique]
    public class GlobalBuildInfoRequired : IComponent
    {
    }
}
