/*
 * Keeps the input context's RestrictBuildInput list of blocked cell positions in step with quest
 * actions. Each enabled quest entity that gains Execute while holding a ForbidBuildOnHexAction has
 * its Tag looked up among game entities, and that entity's cell position is taken. When Allow is
 * set the position is removed from the list; otherwise it is added.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests.Extensions
{
	[UsedImplicitly]
	public class ForbidBuildOnHexActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
	{
		private readonly Contexts contexts;

		public ForbidBuildOnHexActionSystem( Contexts _contexts )
			: base( _contexts.quest )
		{
			contexts = _contexts;
		}

		public void Initialize() {}


		protected override Collector<QuestEntity> GetTrigger( IContext<QuestEntity> _context )
		{
			return _context.CreateCollector( QuestMatcher.AllOf( QuestMatcher.ForbidBuildOnHexAction, QuestMatcher.Execute ), GroupEvent.Added );
		}

		protected override bool Filter( QuestEntity _entity )
		{
			return _entity.isEnabled;
		}

		protected override void Execute( List<QuestEntity> _entities )
		{
			foreach ( var a in _entities )
			{
				var action = a.forbidBuildOnHexAction;
				var iCtx = contexts.input;
				if ( action.Allow )
				{
					if ( iCtx.hasRestrictBuildInput )
					{
						var rbInput = iCtx.restrictBuildInput;
						// Allow removes the tagged cell; if that empties the list, the component
						// itself is removed, so no restriction remains rather than an empty one.
						rbInput.Restrictions.Remove( contexts.game.GetEntityWithQuestTag( action.Tag ).GetCellPosition() );
						if ( rbInput.Restrictions.Count == 0 )
						{
							iCtx.RemoveRestrictBuildInput();
						}
						else
						{
							// The list was edited in place; Replace with it so the component
							// change is raised again.
							iCtx.ReplaceRestrictBuildInput( rbInput.Restrictions );
						}
					}
				}
				else
				{
					// Forbidding reuses the current list when there is one. The Contains check
					// keeps a cell from being listed twice, e.g. forbidding the same tag on two
					// steps still leaves one entry, which one Allow then clears.
					var list = iCtx.hasRestrictBuildInput
						? iCtx.restrictBuildInput.Restrictions
						: new List<Gamelogic.Grids2.GridPoint2>();
					Gamelogic.Grids2.GridPoint2 cp = contexts.game.GetEntityWithQuestTag( action.Tag ).GetCellPosition();
					if ( !list.Contains( cp ) )
					{
						list.Add( cp );
					}
					// Replace adds the component when it was absent.
					iCtx.ReplaceRestrictBuildInput( list );
				}
			}
		}
	}
}
