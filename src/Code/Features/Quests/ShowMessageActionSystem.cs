/*
 * Drives the tutorial message box from actions. A null or empty message hides the box's game
 * object. Any other text activates the box and passes the text, the button flag and the delay to
 * the tutorial message singleton. Execute is cleared on each processed action so it can fire
 * again.
 */
using System.Collections.Generic;
using Code.Lib;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class ShowMessageActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public ShowMessageActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.ShowMessageAction, QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                // An action with an empty message is the way to close the message box.
                if (string.IsNullOrEmpty(e.showMessageAction.Message))
                {
                    TutorialMessage.Instance.gameObject.SetActive(false);
                }
                else
                {
                    TutorialMessage.Instance.gameObject.SetActive(true);
                    TutorialMessage.Instance.SetText(e.showMessageAction.Message, e.showMessageAction.Button,
                                                     e.showMessageAction.Delay);
                }

                // Clearing Execute removes the action from the matched group, so adding Execute
                // again collects it anew.
                e.isExecute = false;
            }
        }
    }
}
