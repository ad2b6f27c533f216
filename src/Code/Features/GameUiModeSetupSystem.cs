/*
 * Initialize-time system that sets the unique view-model UI mode to Normal when the systems start.
 */
using Entitas;

namespace Code.Features
{
	public class GameUiModeSetupSystem : IInitializeSystem
	{
		private readonly Contexts contexts;
		
		public GameUiModeSetupSystem(Contexts _contexts)
		{
			contexts = _contexts;
		}

		public void Initialize()
		{
			contexts.viewModel.SetGameUiMode(GameUiMode.Mode.Normal);
		}
	}
}
