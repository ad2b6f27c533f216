/*
 * Lets a quest step highlight a tagged hex. For each enabled quest entity that gains Execute with
 * a HighlightHexAction, the system passes the tag and MoveCamera flag to the
 * TutorialHighlightController singleton and then clears Execute.
 */
using System.Collections.Generic;
using Code.Lib;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
	[Quest]
	public class HighlightHexAction : IComponent {public string Tag; public bool MoveCamera;}

	[UsedImplicitly]
	public class HighlightHexActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
	{
		private readonly Contexts contexts;

		public HighlightHexActionSystem( Contexts _contexts )
			: base( _contexts.quest )
		{
			contexts = _contexts;
		}

		public void Initialize() {}


		protected override Collector<QuestEntity> GetTrigger( IContext<QuestEntity> _context )
		{
			return _context.CreateCollector( QuestMatcher.AllOf( QuestMatcher.HighlightHexAction, QuestMatcher.Execute ), GroupEvent.Added );
		}

		protected override bool Filter( QuestEntity _entity )
		{
			return _entity.isEnabled;
		}

		protected override void Execute( List<QuestEntity> _entities )
		{
			foreach ( var a in _entities )
			{
				Singleton<TutorialHighlightController>.Instance.HighlightCell( a.highlightHexAction.Tag, a.highlightHexAction.MoveCamera );
				// Clearing Execute marks the action done, so it runs again only if Execute is set
				// anew.
				a.isExecute = false;
			}
		}
	}
}
