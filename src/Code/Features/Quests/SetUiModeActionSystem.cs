/*
 * Switches the game UI when an action asks for it. Normal hides the current view and Upgrade opens
 * the upgrade view, both through the UI controller singleton. Execute is cleared afterwards.
 */
using System;
using System.Collections.Generic;
using Code.Lib;
using Code.UI;
using Entitas;
using JetBrains.Annotations;
using UnityEngine;


namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class SetUiModeActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public SetUiModeActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.SetUiModeAction, QuestMatcher.Execute));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                switch (e.setUiModeAction.Mode)
                {
                    case GameUiMode.Mode.Normal:
                        UiController.Instance.HideCurrent();
                        break;
                    case GameUiMode.Mode.Upgrade:
                        UiController.Instance.ShowUpgradeView(0);
                        break;
                    // Any other mode throws, which ends the batch before Execute is cleared on
                    // this entity or on later ones.
                    default:
                        throw new NotImplementedException();
                }


                // Clearing Execute lets the same action run again when Execute is added again.
                e.isExecute = false;
            }
        }
    }
}
