/*
 * Turns tutorial highlighting off from a quest step. For each enabled quest entity that gains
 * Execute with the marker component HighlightOffAction, the system calls StopHighlight on the
 * TutorialHighlightController singleton and clears Execute. The HighlightUiAction component is
 * declared here as well.
 */
using System.Collections.Generic;
using Code.Lib;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests 
{
	[Quest]
	public class HighlightOffAction : IComponent {}

	[UsedImplicitly]
	public class HighlightOffActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
	{
		private readonly Contexts contexts;

		public HighlightOffActionSystem( Contexts _contexts )
			: base( _contexts.quest )
		{
			contexts = _contexts;
		}

		public void Initialize() {}


		protected override Collector<QuestEntity> GetTrigger( IContext<QuestEntity> _context )
		{
			return _context.CreateCollector( QuestMatcher.AllOf( QuestMatcher.HighlightOffAction, QuestMatcher.Execute ), GroupEvent.Added );
		}

		protected override bool Filter( QuestEntity _entity )
		{
			return _entity.isEnabled;
		}

		protected override void Execute( List<QuestEntity> _entities )
		{
			foreach ( var a in _entities )
			{
				Singleton<TutorialHighlightController>.Instance.StopHighlight();
				a.isExecute = false;
			}
		}
	}

	/// <summary>
	/// Filled by _ActionHighlightUi, where BlockRest defaults to true.
	/// </summary>
	[Quest]
	public class HighlightUiAction : IComponent {public string Tag; public bool BlockRest;}
}
