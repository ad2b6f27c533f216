/*
 * Runs highlight-UI actions. For each action entity that gains Execute, it asks the tutorial
 * highlight controller singleton to highlight the tagged UI element, passing whether the rest of
 * the UI should be blocked. It then clears Execute so the action can be triggered again later.
 */
using System.Collections.Generic;
using Code.Lib;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class HighlightUiActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public HighlightUiActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.HighlightUiAction, QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                TutorialHighlightController.Instance.HighlightUi(e.highlightUiAction.Tag, e.highlightUiAction.BlockRest);
                // Clearing Execute removes the entity from the matched group, so adding Execute
                // again collects it anew.
                e.isExecute = false;
            }
        }
    }
}
