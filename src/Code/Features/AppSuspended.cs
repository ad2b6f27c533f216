/*
 * Declares a unique, field-less Entitas component in the app-state context.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    [Unique]
    [AppState]
    public class AppSuspended : IComponent
    {
    }
}
