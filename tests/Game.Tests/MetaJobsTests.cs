/*
 * Runs whole sessions through HostGame's text commands and checks what the screen shows and what
 * the shared contexts hold afterwards. A test starts fresh with Start(), lets systems run with
 * "wait" commands, and reboots with Start(false), which keeps the save so that loading is
 * exercised. Owned land comes from Built, which posts the BuildEvent a finished construction
 * posts. RestartAnHourLater rewrites the saved wall time to fake an hour offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Code.Features;
using Code.Features.LoadSave;
using Code.Lib;
using Code.Tools;
using Gamelogic.Grids2;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs around a session: saving and loading, the offline fast-forward, the prestige reset,
    /// the developer menu, reminders on pause, and the camera. Land is given with the event a
    /// finished construction raises, where claiming it by hand would take minutes.
    /// </summary>
    public class MetaJobsTests
    {
        [Fact]
        public void AutosaveKeepsTheMapAndTheQuestProgressOverARestart()
        {
            HostGame.Start();
            HostGame.Run("wait 1");
            // the food store shrine: owning it completes quest 4 at once
            Built(BuildingType.Settlement, -2, 2);
            HostGame.Run("wait 3");
            // The active step ids are taken before the restart; both lists are sorted for the
            // comparison below, so only their contents must match, not their order.
            List<string> listening = Contexts.sharedInstance.gameMetaState.questActiveStepState.ActiveSteps.ToList();

            // Start(false) leaves the save in place, so this boot loads it instead of building a
            // new map.
            HostGame.Start(false);
            string shown = HostGame.Run("wait 1", "show");

            Assert.Contains("(-2, 2) Grassland_UnlockShrine owned", shown);
            Assert.Contains("(0, 0) Grassland_Village L1 owned", shown);
            GameMetaStateContext meta = Contexts.sharedInstance.gameMetaState;
            Assert.Contains("4_FOODSTORE_SHRINE", meta.questCompletedState.CompletedQuests);
            // A quest already completed is not rebuilt on load: no quest entity with that id
            // exists.
            Assert.Null(Contexts.sharedInstance.quest.GetEntityWithQuestId("4_FOODSTORE_SHRINE"));
            Assert.Equal(listening.OrderBy(_s => _s), meta.questActiveStepState.ActiveSteps.OrderBy(_s => _s));
        }

        [Fact]
        public void TimeAwayIsFastForwardedAndARewardedVideoDoublesIt()
        {
            RestartAnHourLater();
            string away = HostGame.Run("wait 2", "show");
            // The gained amount is read from the event entity so that the texts can be matched
            // whatever the balance numbers are; index 0 is the amount shown with the [food] tag.
            double gained = Contexts.sharedInstance.gameEvents.fastforwardResultEvent.ResourcesGained[0];
            // Double shows the result again with a 2x prefix and the double button switched off;
            // OK then closes the panel and applies the gain.
            string doubled = HostGame.Run("press FastForwardResultView/doubleButton", "wait 2", "show");
            string applied = HostGame.Run("press FastForwardResultView/okButton", "wait 1", "show");

            Assert.Contains("FastForwardResultView/timeText: 1h 0m", away);
            Assert.Contains("FastForwardResultView/resourceText: " + gained.ToIdleNum() + "[food]", away);
            Assert.Contains("FastForwardResultView/resourceText: 2x " + gained.ToIdleNum() + "[food]", doubled);
            Assert.Contains("FastForwardResultView/doubleButton (off)", doubled);
            Assert.DoesNotContain("FastForwardResultView/timeText", applied);
            double stored = Contexts.sharedInstance.game.GetGridEntity(new GridPoint2(-1, 0)).resourceTable.Amount[0];
            // The food store at (-1,0) receives the doubled amount; the upper bound leaves room
            // for up to 10 more from play during the waits.
            Assert.InRange(stored, 2 * gained, 2 * gained + 10);
        }

        [Fact]
        public void AResultClosedRightAfterTheDoubleStaysClosed()
        {
            RestartAnHourLater();
            // the reward shows the result again after 1.2 s; OK comes before that
            string closed = HostGame.Run("wait 2", "press FastForwardResultView/doubleButton", "wait 0.2", "press FastForwardResultView/okButton",
                "wait 2", "show");

            // The delayed reshow from the reward must not reopen a panel the player has already
            // closed.
            Assert.DoesNotContain("FastForwardResultView/timeText", closed);
        }

        [Fact]
        public void ResetNeedsTwoPressesAndTradesTheLandForPrestige()
        {
            HostGame.Start();
            HostGame.Run("wait 1");
            // 14 tiles in all: 5 beyond the 9 that give nothing
            int[] xs = { 1, -1, 1, -1, 0, 0, -1, 0, 1, 2, -2, -2, -1 };
            int[] ys = { -1, 0, 0, 1, 1, -1, -1, -2, -2, -2, 0, 1, 2 };
            // Thirteen Built calls plus the village at (0,0) make the 14 tiles. The six cells at
            // distance 1 and seven at distance 2 are all within two steps of the origin.
            for (int i = 0; i < xs.Length; i++)
            {
                Built(BuildingType.Settlement, xs[i], ys[i]);
            }
            string introduced = HostGame.Run("wait 1", "show");
            // OK closes the reset intro message, then BTN_RESETGAME opens the reset panel.
            string opened = HostGame.Run("press BTN_TUTORIALMESSAGE_OK", "press BTN_RESETGAME", "wait 1", "show");
            // The first press only arms the button and changes its label; the second press
            // performs the reset.
            string armed = HostGame.Run("press ResetGameUiView/button", "show");
            string reset = HostGame.Run("press ResetGameUiView/button", "wait 1", "show");

            Assert.Contains("You can now reset the game", introduced);
            Assert.Contains("UI/HUD/Prestige/Text: 0 / +5/R", introduced);
            Assert.Contains("ResetGameUiView/text: You will gain 5 prestige.", opened);
            Assert.Contains("ResetGameUiView/buttonText: Reset", opened);
            Assert.Contains("ResetGameUiView/buttonText: Press Again To Confirm!", armed);
            // After the reset the 5 prestige is banked and nothing more is pending, (1,0) is back
            // to unlockable, and only one tile stays owned.
            Assert.Contains("UI/HUD/Prestige/Text: 5 / +0/R", reset);
            Assert.Contains("(1, 0) Grassland unlockable", reset);
            Assert.DoesNotContain("CellStatePrefab", reset);
            Assert.Equal(1, Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerOwned).count);
            Assert.Equal(1, Contexts.sharedInstance.gameMetaState.resets.Value);
        }

        [Fact]
        public void TheDeveloperMenuMailsTheSaveWithoutItsHashAndDeletesIt()
        {
            HostGame.Start();
            HostGame.Run("wait 3");
            List<string> log = new List<string>();
            // Log messages are recorded only while the share runs; the handler is removed in
            // finally so that later tests do not keep feeding this list.
            UnityEngine.Application.LogCallback record = (_message, _stack, _type) => log.Add(_message);
            UnityEngine.Application.logMessageReceived += record;
            try
            {
                HostGame.Run("press UI/HUD/DevMenu", "press ShareSave");
            }
            finally
            {
                UnityEngine.Application.logMessageReceived -= record;
            }
            // The stored save string is read back for comparison; Load's out flag is discarded.
            string stored = SaveGameTools.Load(out bool _);
            string deleted = HostGame.Run("press deleteSaveButton", "wait 3", "show");

            // Finds the logged EXTRA_SUBJECT and EXTRA_TEXT intent extras and captures the base64
            // payload of the text.
            Match mail = Regex.Match(string.Join("\n", log), @"EXTRA_SUBJECT, Savegame Dump\).*EXTRA_TEXT, ([A-Za-z0-9+/=]+)\)");
            Assert.True(mail.Success);
            // The captured payload, once decompressed, must equal exactly the string
            // SaveGameTools.Load returns.
            Assert.Equal(stored, CompressionUtil.DecompressFromBase64(mail.Groups[1].Value));
            // With the save deleted, the game starts over and the welcome message appears again.
            Assert.Contains("Welcome, Your Majesty", deleted);
        }

        [Fact]
        public void PausingSchedulesRemindersAndResumingClearsThem()
        {
            HostGame.Start();
            HostGame.Run("wait 1", "pause");
            // Pending notifications are read while the app is still paused, before resume clears
            // them.
            List<string> scheduled = AndroidNotificationManager.Instance.LoadPendingNotifications().Select(_n => _n.message).ToList();
            bool suspended = Contexts.sharedInstance.appState.isAppSuspended;
            HostGame.Run("resume");

            Assert.True(suspended);
            Assert.Contains("Invest in food production and transport to claim land faster!", scheduled);
            Assert.Contains("Spend your resources and increase production!", scheduled);
            Assert.False(Contexts.sharedInstance.appState.isAppSuspended);
            Assert.Empty(AndroidNotificationManager.Instance.LoadPendingNotifications(true));
        }

        [Fact]
        public void AResumeWithoutAPauseLeapsNoTime()
        {
            // Unity sends OnApplicationPause(false) once at start, before any pause.
            HostGame.Start();
            HostGame.Run("wait 1");
            Built(BuildingType.Foodgatherer, 1, 0);
            Built(BuildingType.FoodStore, -1, 0);
            // The resume comes with no pause before it, so no time away is measured and no
            // fast-forward panel may appear, even with production running.
            string resumed = HostGame.Run("wait 3", "resume", "wait 2", "show");

            Assert.DoesNotContain("FastForwardResultView/timeText", resumed);
        }

        [Fact]
        public void PanAndPinchMoveTheCameraWithinItsLimits()
        {
            HostGame.Start();
            HostGame.Run("wait 1");

            // The large pans stop at x 30 and z -34. Zoom moves only y, and the second zoom-out
            // stops it at 20.
            Assert.Equal("camera (5, 10, -6)\n", HostGame.Run("pan 5 0"));
            Assert.Equal("camera (30, 10, -6)\n", HostGame.Run("pan 100 0"));
            Assert.Equal("camera (30, 10, -34)\n", HostGame.Run("pan 0 -100"));
            Assert.Equal("camera (30, 7, -34)\n", HostGame.Run("zoom 2"));
            Assert.Equal("camera (30, 14.79, -34)\n", HostGame.Run("zoom 0.1"));
            Assert.Equal("camera (30, 20, -34)\n", HostGame.Run("zoom 0.1"));
        }

        /// <summary>
        /// What a finished construction raises (ConstructionFinishedCheckerSystem): the tile is owned
        /// with a level 1 building.
        /// </summary>
        static void Built(BuildingType _type, int _x, int _y)
        {
            // Nothing is built until the systems run, which is why callers follow their Built
            // calls with a wait.
            Contexts.sharedInstance.gameEvents.CreateEntity().AddBuildEvent(_type, new GridPoint2(_x, _y), 1);
        }

        /// <summary>
        /// A food gatherer and a food store, saved, and the game started again an hour later.
        /// </summary>
        static void RestartAnHourLater()
        {
            HostGame.Start();
            HostGame.Run("wait 1");
            Built(BuildingType.Foodgatherer, 1, 0);
            Built(BuildingType.FoodStore, -1, 0);
            // The wait lets the autosave write the save that MoveSaveBack then edits, and
            // Start(false) boots from the edited copy.
            HostGame.Run("wait 3");
            MoveSaveBack(TimeSpan.FromHours(1));
            HostGame.Start(false);
        }

        /// <summary>
        /// The stored save, as if written _span earlier.
        /// </summary>
        static void MoveSaveBack(TimeSpan _span)
        {
            SaveGame save = SaveGameTools.Load(out bool _).Deserialize<SaveGame>();
            // Shifting WallTime back is what lets the next boot count the span as time away.
            save.WallTime -= _span;
            SaveGameTools.Save(save, false);
        }
    }
}
