using System.Collections.Generic;
using System.Linq;
using Entitas;
using JetBrains.Annotations;

namespace Code.Features.Quests
{
    /// <summary>
    /// Moves quests from step to step: a listening step one of whose top-level conditions is
    /// fulfilled runs its activation actions, stops listening and its next steps start listening.
    /// The ids of the listening steps are kept in the meta state, so a load can restore them; a step
    /// that a step without conditions led to (a message, a highlight, then the wait) is kept as
    /// that step, so a load shows its message again before waiting.
    /// </summary>
    [UsedImplicitly]
    public class StepActivationSystem : IInitializeSystem, IExecuteSystem
    {
        private readonly Contexts contexts;

        private IGroup<QuestEntity> listeningSteps;
        private int savedCount;
        private readonly Dictionary<string, string> shownBy = new Dictionary<string, string>();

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

                var unconditional = IsUnconditional(step);
                foreach (var nextStepId in step.stepNext.StepIds)
                {
                    var nextStep = contexts.quest.GetEntityWithStepId(nextStepId);
                    if (nextStep != null)
                    {
                        nextStep.isListening = true;
                        if (unconditional)
                        {
                            shownBy[nextStepId] = step.stepId.Value;
                        }
                        else
                        {
                            shownBy.Remove(nextStepId);
                        }
                    }
                }
            }

            // Steps restored by a load or created listening change the set without a step moving on.
            if (changed || listeningSteps.count != savedCount)
            {
                contexts.gameMetaState.ReplaceQuestActiveStepState(
                    listeningSteps.GetEntities().Where(_step => !IsGuideQuestStep(_step))
                        .Select(_step => SavedId(_step.stepId.Value)).Distinct().ToList());
                savedCount = listeningSteps.count;
            }
        }

        /// <summary>
        /// Only the step's own conditions count; nested ones reach it through their parent. Any one
        /// of them suffices (steps that need several put them in an __And block; a guide quest
        /// starts once its predecessor is Collected or complete). A step without conditions, such
        /// as the last one of a quest, runs at once.
        /// </summary>
        private bool AreConditionsFulfilled(QuestEntity _step)
        {
            var conditions = contexts.quest.GetEntitiesWithStepIdRef(_step.stepId.Value)
                .Where(_entity => _entity.hasConditionId && !_entity.hasParentCondition)
                .ToList();
            return conditions.Count == 0 || conditions.Any(_condition => _condition.isConditionFulfilled);
        }

        /// <summary>
        /// A step whose only conditions are the fulfilled NOCOND runs again at once when restored.
        /// </summary>
        private bool IsUnconditional(QuestEntity _step)
        {
            var noCondition = _step.stepId.Value + ".NOCOND";
            return contexts.quest.GetEntitiesWithStepIdRef(_step.stepId.Value)
                .All(_entity => !_entity.hasConditionId || _entity.conditionId.Value == noCondition);
        }

        /// <summary>
        /// A guide quest's state is not saved, so it is not restored at a step either: it starts
        /// over at its first step, and its conditions take it back to where it was.
        /// </summary>
        private bool IsGuideQuestStep(QuestEntity _step)
        {
            var quest = contexts.quest.GetEntityWithQuestId(_step.questIdRef.Value);
            return quest != null && quest.isGuideQuest;
        }

        private string SavedId(string _stepId)
        {
            string shown;
            return shownBy.TryGetValue(_stepId, out shown) ? shown : _stepId;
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
