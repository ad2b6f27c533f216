/*
 * Applies state-change actions. Each action entity with SetStateAction that gains Execute finds
 * its quest through QuestIdRef and replaces the quest's State with the action's value. Execute is
 * left set on the action, so it is collected again only after Execute is removed and added once
 * more.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using static Code.Features.Quests.State;
using Random = UnityEngine.Random;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class SetStateActionSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public SetStateActionSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.Execute, QuestMatcher.SetStateAction));
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.isEnabled;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity e in _entities)
            {
                States newState = e.setStateAction.NewState;
                QuestEntity quest = contexts.quest.GetEntityWithQuestId(e.questIdRef.Value);
                // Replace adds the component if it is missing and otherwise overwrites it, so the
                // previous state is discarded.
                quest.ReplaceState(newState);
            }
        }
    }
}
