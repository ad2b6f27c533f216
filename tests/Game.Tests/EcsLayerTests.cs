/*
 * Checks that ConditionActivationSystem copies a step entity's Listening flag onto the quest
 * entities that hold a matching StepIdRef and a ConditionId. The flag is set when the step listens
 * and cleared when it stops, on each Execute, while an entity with only an ActionId under the same
 * step is left untouched.
 */
using System.Collections.Generic;
using Code.Features.Quests;
using Entitas;
using Xunit;

namespace Game.Tests
{
    public class EcsLayerTests
    {
        [Fact]
        public void StepListeningIsCopiedToItsConditionsThroughTheIndex()
        {
            var contexts = new Contexts();
            var system = new ConditionActivationSystem(contexts);
            var step = contexts.quest.CreateEntity();
            step.AddStepId("Q.1");
            var condition = contexts.quest.CreateEntity();
            condition.AddStepIdRef("Q.1");
            condition.AddConditionId("Q.1.NOCOND");
            // The action shares the step's StepIdRef but has no ConditionId, which is what keeps
            // it out of the copy.
            var action = contexts.quest.CreateEntity();
            action.AddStepIdRef("Q.1");
            action.AddActionId("Q.1.SHOWMSG");

            step.isListening = true;
            system.Execute();
            Assert.True(condition.isListening);
            Assert.False(action.isListening);

            step.isListening = false;
            system.Execute();
            Assert.False(condition.isListening);
        }
    }
}
