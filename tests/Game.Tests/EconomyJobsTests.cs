/*
 * Plays the whole game through `HostGame` using text commands such as "tap x y", "press NAME",
 * "wait s" and "show". The tests assert on the text dump that "show" returns and on the entities
 * of the static `Contexts.sharedInstance`. Most tests first start the host and claim the tile at
 * (-1,0). One test starts past the tutorial instead. Because the game state is static, these tests
 * depend on running one at a time.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Code.Features;
using Code.Tools;
using Gamelogic.Grids2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The economy jobs through the host: production, taps, carts, the HUD, shrine unlocks, the
    /// guide quests and the tutorial steps about food production.
    /// </summary>
    public class EconomyJobsTests
    {
        /// <summary>
        /// The first tile claimed by `StartWithFirstTile`, which stays selected afterwards.
        /// </summary>
        static readonly GridPoint2 FIRST = new GridPoint2(-1, 0);

        [Fact]
        public void AFoodgathererFillsItsCellUntilStorageFullThenPausesAndACollectTapRestartsIt()
        {
            StartWithFirstTile();
            HostGame.Give(10);
            // the claimed tile is still selected, with the build list open on it
            HostGame.Run("wait 0.1", "press Foodgatherer");

            // Three seconds after pressing, the gatherer stands at level 1 and its cell state is
            // 0.
            Assert.Contains("(-1, 0) Grassland_Foodgatherer L1 owned selected | CellState '0'", HostGame.Run("wait 3", "show"));

            // Twelve more seconds fill its storage: the cell state becomes 4 and a "Storage Full"
            // floating text appears.
            var full = HostGame.Run("wait 12", "show");
            Assert.Contains("CellState '4'", full);
            Assert.Contains("FloatingText Storage Full: Storage Full", full);
            GameEntity gatherer = Cell(FIRST);
            // A full producer is not flagged `isWaiting`, and 5 s later its state is still 4.
            Assert.False(gatherer.isWaiting);
            Assert.Contains("CellState '4'", HostGame.Run("wait 5", "show"));

            // The collect tap returns the cell state to 0, and afterwards the gatherer is flagged
            // `isWaiting`.
            Assert.Contains("CellState '0'", HostGame.Run("press BTN_COLLECT", "wait 0.1", "show"));
            Assert.Equal(4 + 1, HostGame.Food(), 3);
            Assert.True(gatherer.isWaiting);
        }

        [Fact]
        public void TappingTheProductionPanelSendsTheTapAmountToTheHudTotal()
        {
            StartWithFirstTile();
            // The HUD reads "amount / +income/s". The first tile brings in 0.1/s.
            Assert.Contains("Resources/Food/Text: 0 / +0.1/s", HostGame.Run("show"));

            HostGame.Run("press BTN_TAPRESOURCE", "press BTN_TAPRESOURCE", "press BTN_TAPRESOURCE", "wait 0.1");

            // Each tap adds 1, so three taps show 3.
            Assert.Contains("Resources/Food/Text: 3 / +0.1/s", HostGame.Run("show"));
            Assert.Equal(3, HostGame.Food(), 3);
        }

        [Fact]
        public void AFoodStoresCartFetchesFoodOverOwnedLandAndTheHudTotalRises()
        {
            StartWithFirstTile();
            HostGame.Give(1000);
            var state = Contexts.sharedInstance.gameMetaState.contentLockState;
            // Unlocks FoodStore directly in the meta state. The Replace call posts the change so
            // the game reacts to it.
            state.LockState[BuildingType.FoodStore] = ContentLock.Unlocked;
            Contexts.sharedInstance.gameMetaState.ReplaceContentLockState(state.LockState, state.TerrainState);
            // Claims (-1,1) and waits for the claim to finish before building there.
            HostGame.Run("tap -1 1", "press BTN_CLAIMLAND", "wait 4");
            HostGame.Run("tap -1 0", "press Foodgatherer", "tap -1 1", "press FoodStore", "wait 3");
            Assert.Contains("(-1, 1) Grassland_FoodStore L1 owned", HostGame.Run("show"));
            // an empty Village: the HUD total is then what the FoodStore holds
            HostGame.Give(-Cell(GridPoint2.Zero).resourceTable.Amount[(int)ResourceType.Food]);
            double before = HudFood();

            GameObject cart = GameObject.Find("ResourceCollectorPrefab(Clone)");
            Assert.NotNull(cart);
            // 48 samples 0.25 s apart cover 12 s of the cart's travel. Each world position is
            // rounded to a grid cell, and repeated cells are dropped.
            var visited = Enumerable.Range(0, 48).Select(_i =>
            {
                HostGame.Run("wait 0.25");
                return Contexts.sharedInstance.render.terrainMap.Map.WorldToGrid(cart.transform.position).ToGridPoint2Round();
            }).Distinct().ToList();

            Assert.Contains(FIRST, visited);
            Assert.All(visited, _p => Assert.True(Cell(_p).isPlayerOwned, _p + " is not owned"));
            Assert.True(Cell(new GridPoint2(-1, 1)).resourceTable.Amount[(int)ResourceType.Food] > 3);
            Assert.True(HudFood() > before + 3, "the HUD total rises");
            // The next-settlement line shows the food still missing and an ETA in minutes.
            Assert.Matches(@"NextSettlement/text: in \S+   ETA: \d+m", HostGame.Run("show"));
        }

        [Fact]
        public void TheHudShowsTotalsIncomeAndWhatTheNextLandStillNeeds()
        {
            StartWithFirstTile();
            var start = HostGame.Run("show");
            Assert.Contains("Resources/Food/Text: 0 / +0.1/s", start);
            Assert.Contains("Resources/Wood/Text: 0 / +0/s", start);
            // The next land needs 300 food. After `Give(250)` the line shows "in 50", meaning 300
            // − 250.
            Assert.Contains("NextSettlement/text: in 300", start);

            HostGame.Give(250);
            var some = HostGame.Run("wait 0.1", "show");
            Assert.Contains("Resources/Food/Text: 250 / +0.1/s", some);
            Assert.Contains("NextSettlement/text: in 50", some);

            HostGame.Give(1000);
            var enough = HostGame.Run("wait 0.1", "show");
            // 1250 food is shown as "1.25K". Once the need is covered, the line reads "NOW!".
            Assert.Contains("Resources/Food/Text: 1.25K / +0.1/s", enough);
            Assert.Contains("NextSettlement/text: NOW!", enough);
        }

        [Fact]
        public void ClaimingAShrineShowsWhatItUnlocksAndTheBuildingBecomesBuildable()
        {
            StartWithFirstTile();
            HostGame.Give(1000);
            HostGame.Run("tap -1 1", "press BTN_CLAIMLAND", "wait 4");
            // Selecting the shrine cell (-2,2) names it and what it unlocks, before it is claimed.
            Assert.Contains("unlocksText: Shrine Of Knowledge / Unlocks FoodStore", HostGame.Run("tap -2 2", "show"));
            Assert.Equal(ContentLock.Hinted, Contexts.sharedInstance.gameMetaState.contentLockState.LockState[BuildingType.FoodStore]);

            // Claiming the shrine, then waiting 5 s, brings up the popup describing the unlock.
            var popup = HostGame.Run("press BTN_CLAIMLAND", "wait 5", "show");
            Assert.Contains("ClaimLandEffectPopupView/contentText: You can now build FOODSTORES.", popup);
            Assert.DoesNotContain("ClaimLandEffectPopupView/contentText", HostGame.Run("press BTN_CLAIMEFFECT_POPUP_OK", "show"));
            // Once claimed, tapping the shrine no longer opens the claim dialog.
            Assert.DoesNotContain("ReallyClaimLandView", HostGame.Run("tap -2 2", "show"));

            var list = HostGame.Run("tap -1 0", "show");
            // Finds the build-list element holding the FoodStore button. Its toggle stays on until
            // the unlock is acknowledged.
            string element = Regex.Match(list, @"(\S+)/button #FoodStore").Groups[1].Value;
            Assert.Contains(element + "/toggle (off)", list);
            Assert.DoesNotContain(element + "/toggle (off)", HostGame.Run("press " + element + "/acknowledgeUnlockButton", "show"));
        }

        [Fact]
        public void AFinishedGuideQuestIsCollectedFromTheOverviewOnceIntoTheVillage()
        {
            HostGame.StartPastTheTutorial();
            var hud = HostGame.Run("wait 0.1", "show");
            Assert.Contains("GuideQuests/Container/Entry0/shortDesc: Have 2 lvl 25 food gatherers", hud);
            Assert.Contains("GuideQuests/Container/Entry1/shortDesc: Claim the forest shrine", hud);

            // Claiming (-1,4) through a build event completes the "Claim the forest shrine" quest.
            Contexts.sharedInstance.gameEvents.CreateEntity().AddBuildEvent(BuildingType.Settlement, new GridPoint2(-1, 4), 1);
            // Closes the claim popup, then opens the quest overview.
            var overview = HostGame.Run("wait 0.1", "press BTN_CLAIMEFFECT_POPUP_OK", "press GuideQuests", "show");
            // Finds the overview entry for that quest by its description text.
            string entry = Regex.Match(overview, @"(\S+)/description: Claim the forest shrine").Groups[1].Value;
            Assert.Contains(entry + "/rewardText: 1K [food]", overview);
            Assert.DoesNotContain(entry + "/collectButton (off)", overview);

            // Collecting puts the 1K reward into the Village, and the HUD slot moves on to the
            // next quest.
            var collected = HostGame.Run("press " + entry + "/collectButton", "wait 0.1", "show");
            Assert.Equal(1000, HostGame.Food(), 3);
            Assert.Contains("Resources/Food/Text: 1K", collected);
            Assert.Contains("GuideQuests/Container/Entry1/shortDesc: Build a woodcutter", collected);
            // The button is not interactable once collected, so a second press leaves food at
            // 1000.
            Assert.Contains("not interactable", HostGame.Run("press " + entry + "/collectButton"));
            Assert.Equal(1000, HostGame.Food(), 3);
        }

        [Fact]
        public void TheTutorialLeadsFromGatheringFoodToBuildingTheFoodgatherer()
        {
            StartWithFirstTile();
            // Ten taps, then 0.5 s, move the tutorial on to the automate step, and the
            // Foodgatherer button appears in the list.
            var taps = HostGame.Run(Enumerable.Repeat("press BTN_TAPRESOURCE", 10).Append("wait 0.5").Append("show").ToArray());
            Assert.Contains("Automate food production...", taps);

            Assert.Contains("/button #Foodgatherer", taps);
            var built = HostGame.Run("press Foodgatherer", "wait 3", "show");

            Assert.Contains("(-1, 0) Grassland_Foodgatherer L1 owned", built);
            Assert.Contains("Tutorial/Message/main/text: Speed up [food] production until storage is full...", built);
        }

        static void StartWithFirstTile()
        {
            HostGame.Start();
            HostGame.ClaimFirstTile();
        }

        static GameEntity Cell(GridPoint2 _point)
        {
            return Contexts.sharedInstance.game.GetGridEntity(_point);
        }

        static double HudFood()
        {
            string text = Regex.Match(HostGame.Run("wait 0.1", "show"), @"Resources/Food/Text: (\S+) /").Groups[1].Value;
            // Reads the number before " /" in the food line. It is parsed with the invariant
            // culture because "show" prints a dot as the decimal separator.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
