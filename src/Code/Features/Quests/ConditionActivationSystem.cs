/*
 * Copies a step's listening state onto its conditions. When a step entity with a StepId starts or
 * stops listening, each entity referencing that step id through StepIdRef and carrying a
 * ConditionId gets the same Listening flag. That flag feeds the condition systems, whose groups
 * require Listening.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    [UsedImplicitly]
    public class ConditionActivationSystem : ReactiveSystem<QuestEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public ConditionActivationSystem(Contexts _contexts) : base(_contexts.quest)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<QuestEntity> GetTrigger(IContext<QuestEntity> _context)
        {
            // AddedOrRemoved covers both turning listening on and turning it off.
            return _context.CreateCollector(QuestMatcher.AllOf(QuestMatcher.StepId, QuestMatcher.Listening),
                                            GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(QuestEntity _entity)
        {
            return _entity.hasStepId;
        }

        protected override void Execute(List<QuestEntity> _entities)
        {
            foreach (QuestEntity entity in _entities)
            {
                System.Collections.Generic.HashSet<QuestEntity> conditions =
                    contexts.quest.GetEntitiesWithStepIdRef(entity.stepId.Value);

                foreach (QuestEntity condition in conditions)
                {
                    // Other entities sharing the StepIdRef, such as actions, are left untouched;
                    // only condition entities follow the step.
                    if (condition.hasConditionId)
                    {
                        // isListening is read at Execute time, so if it toggled twice before the
                        // batch ran, the latest value wins.
                        condition.isListening = entity.isListening;
                    }
                }
            }
        }
    }
}
