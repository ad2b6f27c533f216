using System.Linq;
using Code;
using Code.Features;
using Code.UI;
using Gamelogic.Grids2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The panels a tap opens and the tiles on screen, through the program as host/ joins it.
    /// </summary>
    public class UiControllerTests
    {
        [Fact]
        public void TapsSwitchBetweenTheClaimViewAndTheBuildListAndTheBackKeyClosesThem()
        {
            HostGame.Start();
            HostGame.ClaimFirstTile();
            var ui = UiController.Instance;

            // (1,0) is beside the border. (Its cost and the build list after a claim: BuildJobsTests.)
            HostGame.Run("tap 1 0", "wait 1");
            Assert.IsType<ReallyClaimLandView>(ui.CurrentView);
            Assert.False(Object.FindObjectOfType<GlobalBuildListView>(true).gameObject.activeSelf);

            // (-1,0) is owned and empty: the build list, and the claim view goes.
            var build = HostGame.Run("tap -1 0", "wait 1", "show");
            Assert.IsType<GlobalBuildListView>(ui.CurrentView);
            Assert.Contains("Headline: Foodgatherer", build);
            Assert.DoesNotContain("ReallyClaimLandView", build);
            Assert.False(ui.ReallyClaimLandView.gameObject.activeSelf);

            HostGame.Run("back");
            Assert.Null(ui.CurrentView);
        }

        [Fact]
        public void TheRenderGridHoldsOneTileForEachMapCellAlsoAfterANewMap()
        {
            HostGame.Start();
            HostGame.Run("wait 1");
            var contexts = Contexts.sharedInstance;
            var cells = contexts.game.terrainEntityGrid.Grid;
            AssertOneTilePerCell(contexts);

            // A new map in the same scene (a reset or a shared save) replaces the tiles.
            contexts.game.ReplaceTerrainEntityGrid(cells);
            HostGame.Run("wait 0.1");
            AssertOneTilePerCell(contexts);
        }

        static void AssertOneTilePerCell(Contexts _contexts)
        {
            var cells = _contexts.game.terrainEntityGrid.Grid;
            var tiles = _contexts.render.terrainRenderGrid.Grid;
            var map = _contexts.render.terrainMap.Map;
            Assert.Equal(cells.Points.Count(), GameObject.Find("TerrainRoot").transform.childCount);
            foreach (GridPoint2 point in cells.Points)
            {
                HexCell3D tile = tiles[point];
                Assert.Equal(point, tile.GridPos);
                Assert.Equal(map.GridToWorld(point).x, tile.transform.position.x, 3);
                Assert.Equal(map.GridToWorld(point).z, tile.transform.position.z, 3);
            }
        }
    }
}
