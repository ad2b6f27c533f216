/*
 * At startup sets the unique CurrentTime to zero unless a value already exists, which it leaves
 * untouched.
 */
using Entitas;
using UnityEngine;


namespace Code.Features
{
	public class InitCurrentTimeSystem :  IInitializeSystem
	{
		private readonly Contexts contexts;

		public InitCurrentTimeSystem(Contexts _contexts)
		{
			contexts = _contexts;
		}


		public void Initialize()
		{
			if (!contexts.game.hasCurrentTime)
				contexts.game.SetCurrentTime(0);
		}
	}
}
