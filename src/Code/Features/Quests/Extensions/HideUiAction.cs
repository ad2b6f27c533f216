/*
 * Lets quest steps hide or reveal tutorial UI elements by tag. HideUiAction holds the tag and a
 * Hide flag. The reactive system picks up enabled quest entities that gain Execute while holding
 * that component, calls Hide or Unhide on the TutorialUiHiderController singleton, and then clears
 * Execute.
 */
using System.Collections.Generic;
using Code.Lib;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
	[Quest]
	public class HideUiAction : IComponent {public string Tag; public bool Hide;}

	[UsedImplicitly]
	public class HideUiActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
	{
		private readonly Contexts contexts;

		public HideUiActionSystem( Contexts _contexts )
			: base( _contexts.quest )
		{
			contexts = _contexts;
		}

		public void Initialize() {}


		protected override Collector<QuestEntity> GetTrigger( IContext<QuestEntity> _context )
		{
			return _context.CreateCollector( QuestMatcher.AllOf( QuestMatcher.HideUiAction, QuestMatcher.Execute ), GroupEvent.Added );
		}

		protected override bool Filter( QuestEntity _entity )
		{
			return _entity.isEnabled;
		}

		protected override void Execute( List<QuestEntity> _entities )
		{
			foreach ( var a in _entities )
			{
				if ( a.hideUiAction.Hide )
				{
					Singleton<TutorialUiHiderController>.Instance.Hide( a.hideUiAction.Tag );
				}
				else
				{
					Singleton<TutorialUiHiderController>.Instance.Unhide( a.hideUiAction.Tag );
				}
				// Clearing Execute marks the action handled, so only a fresh Execute set counts as
				// a new Added event and runs it again.
				a.isExecute = false;
			}
		}
	}
}
