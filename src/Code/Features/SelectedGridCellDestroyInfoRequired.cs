/*
 * Unique view-model marker component with no data; only its presence matters.
 */
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[ViewModel, Unique]
	public class SelectedGridCellDestroyInfoRequired : IComponent
	{
	}
}
