/*
 * Drives the game through HostGame and checks the text that the typed commands print. Commands
 * include tap x y, press NAME, wait seconds, show and mapedit. Each test starts a game first,
 * through Start or the helper at the bottom, then runs its commands in order and matches the tile
 * and UI lines of show. Some steps reach into Contexts.sharedInstance to settle tiles or change
 * lock state directly. Give and Food read and write the food stored in the Village at the origin.
 */
using System.Text.RegularExpressions;
using Code.Features;
using Code.Tools;
using Gamelogic.Grids2;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Selecting tiles, claiming land, building, upgrading, cancelling and demolishing, played
    /// through the host.
    /// </summary>
    public class BuildJobsTests
    {
        [Fact]
        public void ATapSelectsTheTileAndOpensItsMenuOutsideTheTutorialsWhitelist()
        {
            HostGame.Start();
            // During the tutorial, a tap on (1, 0) neither selects the tile nor opens the claim
            // view.
            var blocked = HostGame.Run("wait 3", "press BTN_TUTORIALMESSAGE_OK", "wait 1", "tap 1 0", "show");
            Assert.DoesNotContain(" selected", blocked);
            Assert.DoesNotContain("ReallyClaimLandView", blocked);

            // (-1, 0) is the tile the tutorial lets through, so tapping it selects it and opens
            // the claim view.
            var unowned = HostGame.Run("tap -1 0", "show");
            Assert.Contains("(-1, 0) Grassland unlockable selected", unowned);
            Assert.Contains("ReallyClaimLandView/headline: Claim Grassland", unowned);

            // Once the claim finishes, the tile stays selected and offers the Foodgatherer to
            // build rather than an upgrade.
            var settled = HostGame.Run("press BTN_CLAIMLAND", "wait 3", "show");
            Assert.Contains("(-1, 0) Grassland L1 owned selected", settled);
            Assert.Contains("/Headline: Foodgatherer", settled);
            Assert.DoesNotContain("UpgradeView", settled);

            // The Village at the origin already holds a building, so tapping it opens the upgrade
            // view and not the build list.
            var building = HostGame.Run("tap 0 0", "wait 0.1", "show");
            Assert.Contains("(0, 0) Grassland_Village L1 owned selected", building);
            Assert.Contains("UpgradeView/Element/Headline: Village", building);
            Assert.DoesNotContain("GlobalBuildListView", building);
        }

        [Fact]
        public void ClaimingLandDrainsItsCostOverTimeAndMakesTheNeighboursClaimable()
        {
            // The free first claim leaves no spare food, so 1000 is added to pay for the 300-food
            // claim below.
            StartPastTheTutorial("-1 0");
            HostGame.Give(1000);
            // (0, -2) is two rows beyond the owned land, so its claim is refused as too far from
            // the border.
            Assert.Contains("Too Far From Border", HostGame.Run("wait 0.1", "tap 0 -2", "show"));
            Assert.Contains("ReallyClaimLandView/messageText: 300[food]", HostGame.Run("tap -1 -1", "show"));

            // The cost drains while the claim runs, so half a second in, part of the 300 has left
            // the 1000 and food lies between 701 and 999.
            var building = HostGame.Run("press BTN_CLAIMLAND", "wait 0.5", "show");
            Assert.Contains("(-1, -1) Grassland unlockable constructing", building);
            Assert.InRange(HostGame.Food(), 701, 999);

            // Two seconds later the claim is done and the whole cost is gone (1000 - 300 = 700,
            // with one of slack). (0, -2) now borders owned land and shows its claim button.
            var claimed = HostGame.Run("wait 2", "show");
            Assert.Contains("(-1, -1) Grassland L1 owned", claimed);
            Assert.InRange(HostGame.Food(), 699, 701);
            Assert.Contains("(0, -2) Grassland unlockable | ClaimButton", claimed);

            // A fogged tile whose lock state changes stays undiscovered.
            Contexts.sharedInstance.game.GetGridEntity(new GridPoint2(-1, 5)).ReplaceLockState(LockStates.Unlockable);
            Assert.DoesNotContain("(-1, 5) Forest", HostGame.Run("wait 0.5", "show"));
        }

        [Fact]
        public void TheBuildListBuildsAWoodcutterOnForestOnceUnlockedSeenAndPaidFor()
        {
            StartPastTheTutorial("-1 0");
            // the forest shrine unlocks forest land and the woodcutter; a forest tile is settled
            Contexts contexts = Contexts.sharedInstance;
            // These events settle both tiles without claim costs or views. They act only once the
            // next run advances time, and the claim-effect popup they raise is dismissed there.
            contexts.gameEvents.CreateEntity().AddBuildEvent(BuildingType.Settlement, new GridPoint2(-1, 4), 1);
            contexts.gameEvents.CreateEntity().AddBuildEvent(BuildingType.Settlement, new GridPoint2(-2, -1), 1);
            var list = HostGame.Run("wait 0.1", "press BTN_CLAIMEFFECT_POPUP_OK", "tap -2 -1", "wait 0.1", "show");
            // Build list elements have generated paths, so the Woodcutter's element is found by
            // its headline and its children are addressed under that prefix. Its toggle reads off
            // before its acknowledge button is pressed.
            string element = Regex.Match(list, @"(\S+)/Headline: Woodcutter").Groups[1].Value;
            Assert.Contains(element + "/toggle (off)", list);

            // Picking the Woodcutter shows the enabled confirm button, darkens the grassland tile
            // (-1, 0) and keeps the forest tile selected.
            var picked = HostGame.Run("press " + element + "/acknowledgeUnlockButton", "press " + element + "/toggle", "wait 0.1", "show");
            Assert.Contains("UI/HUD/Menu/BuildConfirm\n", picked);
            Assert.Contains("(-1, 0) Grassland L1 owned darker", picked);
            Assert.Contains("(-2, -1) Forest L1 owned selected |", picked);

            // Without extra food, confirming starts no construction. After 100 more food, the same
            // confirm builds the Woodcutter within 3 seconds.
            Assert.DoesNotContain("constructing", HostGame.Run("press BuildConfirm", "wait 1", "show"));
            HostGame.Give(100);
            var woodcutter = HostGame.Run("wait 0.1", "press BuildConfirm", "wait 3", "show");
            Assert.Contains("(-2, -1) Forest_Woodcutter L1 owned", woodcutter);
            Assert.Contains("UpgradeView/Element/Headline: Woodcutter", woodcutter);
        }

        [Fact]
        public void UpgradingBuysOneTenOrTheMostAffordableLevelsAndShowsTheLevel10Boost()
        {
            StartPastTheTutorial("-1 0");
            // 100000 food pays for every upgrade below.
            HostGame.Give(100000);
            HostGame.Run("wait 0.1", "press Foodgatherer", "wait 3");

            // The amount starts at 1x, so this press starts the single upgrade to L2.
            Assert.Contains("(-1, 0) Grassland_Foodgatherer L2 owned constructing", HostGame.Run("press BTN_UPGRADE", "wait 0.1", "show"));

            // One press of BuildAmount turns 1x into 10x, two more give Max, and one more returns
            // to 1x.
            var ten = HostGame.Run("press BuildAmount", "wait 0.1", "show");
            Assert.Contains("BuildAmount/Text: 10x", ten);
            Assert.Contains("ButtonText: Upgrade x10", ten);
            // Ten levels on top of L2 reach L12. Passing level 10 raises the boost popup.
            var boosted = HostGame.Run("press BTN_UPGRADE", "wait 0.5", "show");
            Assert.Contains("(-1, 0) Grassland_Foodgatherer L12 owned", boosted);
            Assert.Contains("BoostPopup/header: Level 10 Boost Unlocked", boosted);

            var max = HostGame.Run("press BuildAmount", "press BuildAmount", "wait 0.1", "show");
            Assert.Contains("BuildAmount/Text: Max", max);
            // Max shows how many levels the remaining food can buy. With x15, for example, the
            // next upgrade moves the tile from L12 to L27.
            int levels = int.Parse(Regex.Match(max, @"ButtonText: Upgrade x(\d+)").Groups[1].Value);
            Assert.True(levels > 10);
            Assert.Contains("Grassland_Foodgatherer L" + (12 + levels) + " owned", HostGame.Run("press BTN_UPGRADE", "wait 0.1", "show"));
            Assert.Contains("BuildAmount/Text: 1x", HostGame.Run("press BuildAmount", "show"));
        }

        [Fact]
        public void CancellingAClaimStopsItWithoutARefund()
        {
            StartPastTheTutorial("-1 0");
            HostGame.Give(1000);
            // (-2, 0) borders the free claim at (-1, 0). Half a second into its claim, the cancel
            // button shows.
            var building = HostGame.Run("wait 0.1", "tap -2 0", "press BTN_CLAIMLAND", "wait 0.5", "show");
            Assert.Contains("(-2, 0) Grassland unlockable constructing selected", building);
            Assert.Contains("UI/HUD/Menu/CancelConstruction\n", building);

            HostGame.Run("press CancelConstruction");
            // Food is read right after the cancel, with part of the 300 already drained.
            double food = HostGame.Food();
            Assert.InRange(food, 701, 999);
            // 2.5 seconds is past the point where the claim would have finished. Food is unchanged
            // from the post-cancel reading, so the drain stopped without a refund, and the tile is
            // unlockable again.
            var cancelled = HostGame.Run("wait 2.5", "show");
            Assert.Contains("(-2, 0) Grassland unlockable selected", cancelled);
            Assert.DoesNotContain("CancelConstruction", cancelled);
            Assert.Equal(food, HostGame.Food());
        }

        [Fact]
        public void DemolishingTurnsABuildingIntoASettlementAndGivesLandBackButNotAShrine()
        {
            StartPastTheTutorial("-1 1");
            HostGame.Give(5000);
            // The free claim is (-1, 1) and gets the Foodgatherer. (-2, 2) and (-1, 0) are then
            // claimed, and (-2, 2) ends up as an UnlockShrine.
            HostGame.Run("wait 0.1", "press Foodgatherer", "tap -2 2", "press BTN_CLAIMLAND", "tap -1 0", "press BTN_CLAIMLAND",
                "wait 2.5", "press BTN_CLAIMEFFECT_POPUP_OK");
            var shrine = HostGame.Run("tap -2 2", "wait 0.1", "show");
            Assert.Contains("(-2, 2) Grassland_UnlockShrine owned selected", shrine);
            // The shrine's Destroy button is off, so it can't be demolished.
            Assert.Contains("UI/HUD/Menu/Destroy (off)", shrine);

            // Demolishing a building asks about that building and leaves the tile owned with no
            // building on it.
            var building = HostGame.Run("tap -1 1", "press Destroy", "wait 0.1", "show");
            Assert.Contains("DestroyBuildingView/messageText: Remove Foodgatherer Level 1?", building);
            Assert.Contains("(-1, 1) Grassland owned", HostGame.Run("press okBuilding", "wait 0.1", "show"));

            // An owned tile without a building asks about giving the land back instead, with its
            // own OK button. Confirming makes the tile unlockable again.
            var land = HostGame.Run("tap -1 0", "press Destroy", "wait 0.1", "show");
            Assert.Contains("DestroyBuildingView/messageText: Give back Grassland?", land);
            Assert.Contains("(-1, 0) Grassland unlockable", HostGame.Run("press okLand", "wait 0.5", "show"));
        }

        [Fact]
        public void TheCellPanelListsTheTilesBuildOptionsAndBuildsThePickedOneThere()
        {
            StartPastTheTutorial("-1 0");
            // With 120 food, the Foodgatherer's button is enabled and the Hunter's reads off.
            HostGame.Give(120);
            var list = HostGame.Run("wait 0.1", "press CellContextAction/buildButton", "wait 0.1", "show");
            string foodgatherer = Regex.Match(list, @"(\S+)/Headline: Foodgatherer").Groups[1].Value;
            string hunter = Regex.Match(list, @"(\S+)/Headline: Hunter").Groups[1].Value;
            Assert.StartsWith("UI/Views/ContextBuildListView/", foodgatherer);
            Assert.Contains("ContextBuildListView/Headline: Grassland Construction", list);
            Assert.Contains(foodgatherer + "/Button\n", list);
            Assert.Contains(hunter + "/Button (off)", list);
            // The Hunter also has a build option found by its action text, and that option reads
            // off too.
            string option = Regex.Match(list, @"(\S+)/actionText: Build Hunter").Groups[1].Value;
            Assert.Contains(option + " (off)", list);

            // Building closes the panel. The tile then has an upgrade, so it offers no build
            // button.
            var built = HostGame.Run("press " + foodgatherer + "/Button", "wait 3", "show");
            Assert.Contains("(-1, 0) Grassland_Foodgatherer L1 owned", built);
            Assert.DoesNotContain("ContextBuildListView/Headline", built);
            // a tile with an upgrade offers no build button
            Assert.DoesNotContain("CellContextAction/buildButton", built);

            // A settlement event gives a second empty owned tile without going through a claim.
            Contexts.sharedInstance.gameEvents.CreateEntity().AddBuildEvent(BuildingType.Settlement, new GridPoint2(-2, 0), 1);
            var options = HostGame.Run("wait 0.1", "tap -2 0", "press CellContextAction/buildButton", "wait 0.1", "show");
            option = Regex.Match(options, @"(\S+)/actionText: Build Foodgatherer").Groups[1].Value;
            // This time the Foodgatherer option sits under the cell's own context action, and
            // pressing it alone builds on (-2, 0).
            Assert.StartsWith("UI/CellContextAction/Options/", option);
            var second = HostGame.Run("press " + option, "wait 3", "show");
            Assert.Contains("(-2, 0) Grassland_Foodgatherer L1 owned", second);
        }

        [Fact]
        public void TheMapEditorPaintsTappedTilesWithTheBrushIntoTheGameAndTheEditedMap()
        {
            HostGame.Start();
            try
            {
                // mapedit with a terrain name turns painting on with that brush, and a bare
                // mapedit turns it off. Taps paint while painting is on and select while it is
                // off.
                var shown = HostGame.Run("mapedit Water", "tap -1 0", "tap 1 0", "mapedit Forest", "tap 0 -1", "mapedit",
                    "tap 1 -1", "show");
                Assert.Contains("(-1, 0) Water", shown);
                Assert.Contains("(1, 0) Water", shown);
                Assert.Contains("(0, -1) Forest", shown);
                // the tap after leaving the mode selects and doesn't paint
                Assert.Contains("(1, -1) Grassland unlockable selected", shown);

                // The paint reaches both the running game's tiles and the editor's map data.
                var map = Contexts.sharedInstance.mapEditor.editorMapData.Value.Map;
                Assert.Equal(TerrainType.Water, map[new GridPoint2(-1, 0)].Terrain);
                Assert.Equal(TerrainType.Water, map[new GridPoint2(1, 0)].Terrain);
                Assert.Equal(TerrainType.Forest, map[new GridPoint2(0, -1)].Terrain);
                Assert.Equal(TerrainType.Grassland, map[new GridPoint2(1, -1)].Terrain);

                // An unknown terrain name is rejected and doesn't turn painting on, so the next
                // tap still selects.
                Assert.Contains("unknown terrain: Lava", HostGame.Run("mapedit Lava"));
                Assert.Contains("(1, -1) Grassland unlockable selected", HostGame.Run("tap 1 -1", "show"));
            }
            finally
            {
                // the edited map is the one every later new game of this process is built from
                HostGame.Run("mapedit Grassland", "tap -1 0", "tap 1 0", "tap 0 -1", "mapedit");
            }
        }

        /// <summary>
        /// A game whose save is past the tutorial, with _tile (the free first claim) claimed.
        /// </summary>
        static void StartPastTheTutorial(string _tile)
        {
            HostGame.StartPastTheTutorial();
            // Half a second is enough to finish this claim, since the first claim costs nothing.
            HostGame.Run("wait 0.1", "tap " + _tile, "press BTN_CLAIMLAND", "wait 0.5");
        }
    }
}
