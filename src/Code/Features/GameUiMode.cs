/*
 * Unique view-model component holding the current UI mode as bit flags, so one value can match
 * several modes at once.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
	[ViewModel]
	[Unique]
	public class GameUiMode : IComponent
	{
		[System.FlagsAttribute]
		public enum Mode
		{
			Fastforward				= 1 << 0,
			Loading					= 1 << 1,
			MapBuildupAnimation		= 1 << 2, // the animation when the game starts
			Normal					= 1 << 3,
			Link					= 1 << 4,
			BuildLocationHighlight	= 1 << 5,
			Upgrade					= 1 << 6,
			MapEdit					= 1 << 7,
			ResetGame				= 1 << 8,
		};

		public Mode Value;
	}
}
