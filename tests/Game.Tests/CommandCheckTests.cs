/*
 * Drives a `Sim` through taps, builds and destroys, then reads what the input context reports
 * back. It checks the selected cell, the per-building `IsExecutable` flags and whether destroy is
 * allowed. The build check combines lock state, affordability and the selected upgrade amount as
 * bit flags. Each test makes its own `Sim` and calls `Step` or `Run` after changing amounts, so
 * the flags are recomputed before they are read.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Gamelogic.Grids2;
using Xunit;
using State = Code.Features.IsBuildCommandExecutable.State;

namespace Game.Tests
{
    public class CommandCheckTests
    {
        /// <summary>
        /// Both flags are set together when a build or upgrade can run.
        /// </summary>
        const State RUN = State.Executable | State.UpgradeExecutable;

        static GridPoint2? Selected(Sim _sim)
        {
            // Null when no cell is selected, for example after a tap off the map.
            return _sim.Contexts.input.hasSelectedGridCell ? _sim.Contexts.input.selectedGridCell.CellPos : (GridPoint2?)null;
        }

        static State Check(Sim _sim, BuildingType _type)
        {
            return _sim.Contexts.input.isBuildCommandExecutable.IsExecutable[_type];
        }

        [Fact]
        public void TapSelectsTheCellAndTheWhitelistFiltersTaps()
        {
            var sim = new Sim();
            sim.Tap(1, 0);
            Assert.Equal(new GridPoint2(1, 0), Selected(sim));

            // A world tap near the centre of a cell, as RenderMapSystem lays the map out.
            sim.Contexts.render.SetTerrainMap(new GridMap<GridPoint2>());
            // A fresh `GridMap` is set on the render context so the world position can be computed
            // the same way taps are converted back.
            var world = sim.Contexts.render.terrainMap.Map.GridToWorld(new GridPoint2(2, -1));
            // The 0.4 offset stays inside the cell, so the tap still resolves to (2,-1).
            sim.Contexts.input.CreateEntity().AddWorldTouchInput(world + new UnityEngine.Vector3(0.4f, 0, -0.4f));
            sim.Step();
            Assert.Equal(new GridPoint2(2, -1), Selected(sim));

            // While a whitelist entity exists, taps on cells outside it leave the selection
            // unchanged.
            var allowed = sim.Contexts.input.CreateEntity();
            allowed.AddGridInputWhiteList(new GridPoint2(-1, 0));
            sim.Tap(1, 0);
            Assert.Equal(new GridPoint2(2, -1), Selected(sim));
            sim.Tap(-1, 0);
            Assert.Equal(new GridPoint2(-1, 0), Selected(sim));

            // Off the map the selection is cleared; touches live one frame.
            sim.Contexts.input.DestroyEntity(allowed);
            // (30,0) lies outside the radius-6 hexagon.
            sim.Tap(30, 0);
            Assert.Null(Selected(sim));
            Assert.Empty(sim.Contexts.input.GetGroup(InputMatcher.GridTouchInput).GetEntities());
        }

        [Fact]
        public void BuildAndUpgradeAreExecutableExactlyWhenAffordableAndUnlocked()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Tap(1, 0);
            var cell = sim.Cell(1, 0);
            int food = (int)ResourceType.Food;
            // The cost is copied into a list before any amounts change.
            var cost = new List<double>(EconomyUtils.BuildCost(cell, BuildingType.Foodgatherer, 1, 1, sim.Contexts));
            Assert.True(cost[food] > 0);

            // One hundredth short of the cost gives no flags at all.
            sim.SetAmount(sim.Village, ResourceType.Food, cost[food] - 0.01);
            sim.Step();
            Assert.Equal((State)0, Check(sim, BuildingType.Foodgatherer));
            sim.SetAmount(sim.Village, ResourceType.Food, cost[food]);
            sim.Step();
            Assert.Equal(RUN, Check(sim, BuildingType.Foodgatherer));

            // The hunter is only hinted until its shrine is claimed.
            sim.SetAmount(sim.Village, ResourceType.Food, 1e6);
            sim.Step();
            Assert.Equal(State.ContentLocked, Check(sim, BuildingType.Hunter));
            // (0,2) holds the shrine, so claiming it unlocks the hunter.
            sim.Build(BuildingType.Settlement, 0, 2);
            sim.Step();
            Assert.Equal(RUN, Check(sim, BuildingType.Hunter));

            // Upgrades price the selected number of levels.
            sim.Build(BuildingType.Foodgatherer, 1, 0);
            var one = EconomyUtils.BuildCost(cell, BuildingType.Foodgatherer, 2, 1, sim.Contexts)[food];
            var ten = EconomyUtils.BuildCost(cell, BuildingType.Foodgatherer, 2, 10, sim.Contexts)[food];
            sim.SetAmount(sim.Village, ResourceType.Food, one - 0.01);
            sim.Step();
            // `Upgradable` alone means the upgrade exists but is not affordable.
            Assert.Equal(State.Upgradable, Check(sim, BuildingType.Foodgatherer));
            sim.SetAmount(sim.Village, ResourceType.Food, one);
            sim.Step();
            Assert.Equal(State.Upgradable | RUN, Check(sim, BuildingType.Foodgatherer));
            // Raising the selected amount to 10 makes the one-level budget too small again.
            sim.Contexts.input.ReplaceSelectedUpgradeAmount(10);
            sim.Step();
            Assert.Equal(State.Upgradable, Check(sim, BuildingType.Foodgatherer));
            sim.SetAmount(sim.Village, ResourceType.Food, ten);
            sim.Step();
            Assert.Equal(State.Upgradable | RUN, Check(sim, BuildingType.Foodgatherer));
        }

        [Fact]
        public void MaxUpgradeFollowsTheStorageWhenItShrinks()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Build(BuildingType.Foodgatherer, 1, 0);
            sim.Tap(1, 0);
            // `int.MaxValue` selects "Max".
            sim.Contexts.input.ReplaceSelectedUpgradeAmount(int.MaxValue);
            var one = EconomyUtils.BuildCost(sim.Cell(1, 0), BuildingType.Foodgatherer, 2, 1, sim.Contexts)[(int)ResourceType.Food];
            // Enough for about a hundred levels. The 0.3 s run lets the check settle.
            sim.SetAmount(sim.Village, ResourceType.Food, 100 * one);
            sim.Run(0.3f);
            Assert.Equal(State.Upgradable | RUN, Check(sim, BuildingType.Foodgatherer));

            // Spent down to one level: "Max" still means at least one affordable level.
            sim.SetAmount(sim.Village, ResourceType.Food, one);
            sim.Run(0.3f);
            Assert.Equal(State.Upgradable | RUN, Check(sim, BuildingType.Foodgatherer));
        }

        [Fact]
        public void PermanentMapBuildingCannotBeDestroyed()
        {
            var sim = new Sim();
            // Building a settlement on (0,2) claims it; the cell then shows `UnlockShrine`.
            sim.Build(BuildingType.Settlement, 0, 2);
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Build(BuildingType.Foodgatherer, 1, 0);

            sim.Tap(0, 2);
            Assert.False(sim.Contexts.input.isIsDestroyCommandExecutable);
            // The destroy is refused: the cell keeps its shrine and stays owned.
            sim.Destroy(0, 2);
            Assert.Equal(BuildingType.UnlockShrine, sim.Cell(0, 2).building.Data);
            Assert.True(sim.Cell(0, 2).isPlayerOwned);

            // An ordinary building falls back to a bare settlement.
            sim.Tap(1, 0);
            Assert.True(sim.Contexts.input.isIsDestroyCommandExecutable);
            sim.Destroy(1, 0);
            Assert.Equal(BuildingType.Settlement, sim.Cell(1, 0).building.Data);
            // Falling back to a settlement also drops the level and the producer.
            Assert.False(sim.Cell(1, 0).hasLevel);
            Assert.False(sim.Cell(1, 0).hasResourceProducer);
        }

        [Fact]
        public void GivingBackLandKeepsTheTerritoryInOnePiece()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Build(BuildingType.Settlement, 2, 0);

            // (1,0) links the village to (2,0).
            sim.Destroy(1, 0);
            // The destroy is refused while (2,0) depends on (1,0) to stay connected.
            Assert.True(sim.Cell(1, 0).isPlayerOwned);
            sim.Destroy(2, 0);
            var given = sim.Cell(2, 0);
            Assert.False(given.isPlayerOwned || given.hasBuilding);
            // Given-back land becomes claimable again rather than locked.
            Assert.Equal(LockStates.Unlockable, given.lockState.Value);

            // The last settlement beside the village stays.
            sim.Tap(1, 0);
            // A settlement that is the last one beside the village cannot be destroyed either.
            Assert.False(sim.Contexts.input.isIsDestroyCommandExecutable);
            sim.Destroy(1, 0);
            Assert.True(sim.Cell(1, 0).isPlayerOwned);
        }
    }
}
