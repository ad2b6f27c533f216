/*
 * Builds quests with the fluent builder and runs QuestSystems on their own Contexts, then checks
 * the quest state and the active and completed lists kept in gameMetaState. Button presses are
 * simulated by setting the fulfilled flag on listening button conditions. The host-driven tests
 * reboot through HostGame to check that the welcome message and the guide quests come back after a
 * load.
 */
using System.Collections.Generic;
using Code.Features.LoadSave;
using Code.Features.Quests;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The quest engine's rules: steps, conditions and actions, and the steps the meta state keeps
    /// across a save. (Completed quests over a restart: MetaJobsTests; guide quest rewards:
    /// EconomyJobsTests.)
    /// </summary>
    public class QuestEngineTests
    {
        [Fact]
        public void AStepWaitsForAllConditionsOfItsAndBlockThenRunsItsActionsAndHandsOverToTheNextStep()
        {
            var contexts = new Contexts();
            // Cast to Entitas.Systems so that Initialize, Execute and Cleanup can be called
            // directly.
            var quests = (Entitas.Systems)QuestSystems.CreateQuestSystems(contexts);
            quests.Initialize();
            var quest = contexts.quest.CreateQuest("Q");
            quest.Quest.AddState(State.States.Hidden);
            // Step 1 needs both A and B inside one And block; it then sets the state to Finished
            // and hands over to step 2, which completes the quest once D is pressed.
            quest.CreateStep("1", true)
                ._EnterCondsBegin().__And().___UiButtonPressed("A").___UiButtonPressed("B").__EndBlock()._EnterCondsEnd()
                ._ActionSetState(State.States.Finished)
                .CreateNext("2")
                ._EnterCondsBegin().___UiButtonPressed("D")._EnterCondsEnd()
                ._ActionQuestComplete();
            Run(quests);

            // A alone leaves the And block unmet, and D belongs to step 2, which is not listening
            // yet, so the state stays Hidden.
            foreach (var tag in new[] { "A", "D" })
            {
                Press(contexts, tag);
                Run(quests);
                Assert.Equal(State.States.Hidden, quest.Quest.state.Value);
            }
            Assert.Equal(new List<string> { "Q.1" }, contexts.gameMetaState.questActiveStepState.ActiveSteps);

            Press(contexts, "B");
            Run(quests);
            Assert.Equal(State.States.Finished, quest.Quest.state.Value);
            Assert.False(contexts.quest.GetEntityWithStepId("Q.1").isListening);
            Assert.Equal(new List<string> { "Q.2" }, contexts.gameMetaState.questActiveStepState.ActiveSteps);

            // "D" was pressed while its step was not listening: it counts from now on only.
            Assert.DoesNotContain("Q", contexts.gameMetaState.questCompletedState.CompletedQuests);
            Press(contexts, "D");
            Run(quests);
            Assert.Contains("Q", contexts.gameMetaState.questCompletedState.CompletedQuests);
        }

        [Fact]
        public void ALoadDuringTheWelcomeMessageShowsItAgainAndTheTutorialGoesOn()
        {
            HostGame.Start();
            HostGame.Run("wait 3");
            Assert.True(SaveGameTools.HasSaveGame(), "the first autosave comes during the welcome message");

            HostGame.Start(false);
            Assert.Contains("Welcome, Your Majesty", HostGame.Run("wait 3", "show"));
            Assert.Contains("Tap this land tile", HostGame.Run("press BTN_TUTORIALMESSAGE_OK", "wait 1", "show"));
        }

        [Fact]
        public void ActiveGuideQuestsAreShownAgainAfterARestart()
        {
            HostGame.StartPastTheTutorial();
            // Claiming (-1,0) after the tutorial brings guide quest entries into the HUD, which
            // the restart must restore.
            HostGame.Run("wait 0.1", "tap -1 0", "press BTN_CLAIMLAND", "wait 4");
            Assert.Contains("GuideQuests/Container/Entry1/shortDesc", HostGame.Run("show"));

            HostGame.Start(false);
            var hud = HostGame.Run("wait 3", "show");

            Assert.Contains("shortDesc: Claim the forest shrine", hud);
            Assert.Contains("shortDesc: Have 2 lvl 25 food gatherers", hud);
        }

        /// <summary>
        /// What a click on a tutorial-tagged button does (TutorialUiTarget).
        /// </summary>
        static void Press(Contexts _contexts, string _tag)
        {
            // Only conditions that are Listening react, so a press that comes before its step is
            // active is lost.
            foreach (var condition in _contexts.quest.GetGroup(QuestMatcher.AllOf(QuestMatcher.UiButtonPressedCondition,
                         QuestMatcher.Listening)).GetEntities())
            {
                if (condition.uiButtonPressedCondition.UiTag == _tag)
                {
                    condition.isConditionFulfilled = true;
                }
            }
        }

        static void Run(Entitas.Systems _quests)
        {
            // Each pass runs Execute and then Cleanup, as a frame does, and three passes give the
            // step chain time to settle.
            for (var i = 0; i < 3; i++)
            {
                _quests.Execute();
                _quests.Cleanup();
            }
        }
    }
}
