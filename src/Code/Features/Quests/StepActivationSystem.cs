using System.Collections.Generic;
using System.Linq;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    /// <summary>
    /// Moves quests from step to step: a listening step whose top-level conditions are all
    /// fulfilled runs its activation actions, stops listening and its next steps start listening.
    /// The ids of the listening steps are kept in the meta state, so a load can restore them.
    /// </summary>
    [UsedImplicitly]
    public class StepActivationSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;

        private IGroup<QuestEntity> listeningSteps;
        private int savedCount;

        public StepActivationSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            listeningSteps = contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.Step, QuestMatcher.Listening));
            savedCount = listeningSteps.count;
        }

        public void Execute()
        {
            var changed = false;
            foreach (var step in listeningSteps.GetEntities())
            {
                if (!step.isListening || !AreConditionsFulfilled(step))
                {
                    continue;
                }

                RunActivationActions(step);
                step.isListening = false;
                changed = true;
                if (!step.hasStepNext)
                {
                    continue;
                }

                foreach (var nextStepId in step.stepNext.StepIds)
                {
                    var nextStep = contexts.quest.GetEntityWithStepId(nextStepId);
                    if (nextStep != null)
                    {
                        nextStep.isListening = true;
                    }
                }
            }

            // Steps restored by a load or created listening change the set without a step moving on.
            if (changed || listeningSteps.count != savedCount)
            {
                contexts.gameMetaState.ReplaceQuestActiveStepState(
                    listeningSteps.GetEntities().Select(_step => _step.stepId.Value).ToList());
                savedCount = listeningSteps.count;
            }
        }

        /// <summary>
        /// Only the step's own conditions count; nested ones reach it through their parent. A step
        /// without conditions, such as the last one of a quest, runs at once.
        /// </summary>
        private bool AreConditionsFulfilled(QuestEntity _step)
        {
            var conditions = contexts.quest.GetEntitiesWithStepIdRef(_step.stepId.Value)
                .Where(_entity => _entity.hasConditionId && !_entity.hasParentCondition)
                .ToList();
            return conditions.All(_condition => _condition.isConditionFulfilled);
        }

        private void RunActivationActions(QuestEntity _step)
        {
            foreach (var actionId in _step.stepActivationActions.ActionIds)
            {
                var action = contexts.quest.GetEntityWithActionId(actionId);
                if (action != null)
                {
                    action.isExecute = true;
                }
            }
        }
    }
}
