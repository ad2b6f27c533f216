/*
 * Unique, data-free appState flag marking that loading is in progress.
 */
using Entitas.CodeGenerator.Api;
using Entitas;

namespace Code
{
    [AppState]
    [Unique]
    public class Loading : IComponent
    {
    }
}
