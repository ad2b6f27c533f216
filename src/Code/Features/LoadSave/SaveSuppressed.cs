/*
 * AppState component whose presence makes unforced saves skip writing.
 */
using Entitas;
using Entitas.CodeGenerator.Api;
namespace Code.Features.LoadSave {
[AppState]
public class SaveSuppressed : IComponent {
	public string Reason;
}
}
