/*
 * Calls `EconomyUtils` directly on a `Sim` to check paying, storing, spending and totals. The
 * tests cover paying from all global storages together, the price of claiming a shrine cell, and
 * storing into cells with and without limits. They also check the spent events a build emits and
 * the view-model totals kept from global providers. Amounts are set directly, then `Step` or `Run`
 * lets the systems update derived state before it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Code;
using Code.Features;
using Code.Tools;
using Gamelogic.Grids2;
using Xunit;

namespace Game.Tests
{
    public class EconomyTests
    {
        static List<ResourceEvent> Events<T>(Sim _sim) where T : ResourceEvent
        {
            // An event entity can carry several components, so all of them are flattened and only
            // those of type T are kept.
            return _sim.Contexts.gameEvents.GetEntities().SelectMany(_e => _e.GetComponents().OfType<T>()).Cast<ResourceEvent>().ToList();
        }

        [Fact]
        public void CostIsAffordableFromAllGlobalStoragesTogether()
        {
            var sim = new Sim();
            sim.Build(BuildingType.FoodStore, 1, 0);
            sim.Build(BuildingType.Woodcutter, -3, 0);
            var cost = ResourceTools.CreateResourceList();
            cost[(int)ResourceType.Food] = 10;

            // 6 in the Village plus 4 in the FoodStore exactly covers the cost of 10.
            sim.SetAmount(sim.Village, ResourceType.Food, 6);
            sim.SetAmount(sim.Cell(1, 0), ResourceType.Food, 4);
            Assert.True(EconomyUtils.CanPayFromGlobal(sim.Contexts.game, cost));
            // What a producer holds is not in storage yet.
            sim.SetAmount(sim.Cell(1, 0), ResourceType.Food, 3.99);
            sim.SetAmount(sim.Cell(-3, 0), ResourceType.Food, 100);
            // 6 + 3.99 falls short. The 100 food held by the woodcutter does not count, because a
            // producer is not a global storage.
            Assert.False(EconomyUtils.CanPayFromGlobal(sim.Contexts.game, cost));

            // Claiming a shrine cell adds its own land price to the settlement cost.
            var plain = new List<double>(EconomyUtils.BuildCost(sim.Cell(2, 0), BuildingType.Settlement, 1, 1, sim.Contexts));
            var shrine = EconomyUtils.BuildCost(sim.Cell(9, 1), BuildingType.Settlement, 1, 1, sim.Contexts);
            // The shrine cell adds a fixed amount of wood to the cost and leaves the food cost
            // unchanged.
            Assert.Equal(plain[(int)ResourceType.Wood] + 24189, shrine[(int)ResourceType.Wood]);
            Assert.Equal(plain[(int)ResourceType.Food], shrine[(int)ResourceType.Food]);
        }

        [Fact]
        public void StoringIntoAFullCellStopsAtTheLimitAndFlagsIt()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Woodcutter, -3, 0);
            var cell = sim.Cell(-3, 0);
            var at = new GridPoint2(-3, 0);
            int wood = (int)ResourceType.Wood;
            var limit = cell.resourceLimitTable.Max[wood];

            EconomyUtils.TryStoreInCell(sim.Contexts, cell, limit - 1, wood, at, at, false);
            Assert.Equal(limit - 1, sim.Amount(cell, ResourceType.Wood));
            // Below the limit, no cell state is set.
            Assert.False(cell.hasCellState);

            EconomyUtils.TryStoreInCell(sim.Contexts, cell, 5, wood, at, at, false);
            EconomyUtils.TryStoreInCell(sim.Contexts, cell, 5, wood, at, at, false);
            Assert.Equal(limit, sim.Amount(cell, ResourceType.Wood));
            Assert.True(cell.HasAllCellStateFlags(CellStates.StorageFull));
            Assert.True(cell.isResourceLimitReached);
            // The first store of 5 fits only 1, and the second fits nothing and emits no event. So
            // only the two real stores produce events: limit − 1 and 1.
            Assert.Equal(new[] { 1, limit - 1 }, Events<ResourceStoredEvent>(sim).Select(_e => _e.Amount).OrderBy(_a => _a));

            // Storage without limits takes everything.
            EconomyUtils.TryStoreInCell(sim.Contexts, sim.Village, 1e6, wood, at, GridPoint2.Zero, false);
            Assert.Equal(1e6, sim.Amount(sim.Village, ResourceType.Wood));
            // The Village has no limits and never gets a storage-full state.
            Assert.False(sim.Village.hasCellState);
        }

        [Fact]
        public void BuildingPullsItsCostOutOfStorageWithSpentEvents()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Tap(1, 0);
            var cell = sim.Cell(1, 0);
            var cost = EconomyUtils.BuildCost(cell, BuildingType.Foodgatherer, 1, 1, sim.Contexts)[(int)ResourceType.Food];
            var spent = new List<ResourceEvent>();
            // Spent events are collected as they are added, because they may be cleared by later
            // frames.
            sim.Contexts.gameEvents.GetGroup(GameEventsMatcher.ResourceSpentEvent).OnEntityAdded +=
                (_group, _entity, _index, _component) => spent.Add(_entity.resourceSpentEvent);

            // Sent as the replace dialog confirms it (the settlement gives way).
            sim.SetAmount(sim.Village, ResourceType.Food, cost - 0.01);
            // The final `true` confirms replacing the settlement.
            sim.Contexts.input.CreateEntity().AddBuildInputCommand(BuildingType.Foodgatherer, 1, true);
            sim.Run(3);
            Assert.False(cell.hasConstruction);
            Assert.Equal(BuildingType.Settlement, cell.building.Data);

            sim.SetAmount(sim.Village, ResourceType.Food, cost + 5);
            sim.Contexts.input.CreateEntity().AddBuildInputCommand(BuildingType.Foodgatherer, 1, true);
            sim.Step();
            Assert.True(cell.hasConstruction);
            sim.Run(3);
            Assert.False(cell.hasConstruction);
            Assert.Equal(BuildingType.Foodgatherer, cell.building.Data);
            // Starting from cost + 5, the full cost is spent and 5 food remains.
            Assert.Equal(5, sim.Amount(sim.Village, ResourceType.Food), 6);
            Assert.Equal(cost, spent.Sum(_e => _e.Amount), 6);
            // Every portion is food taken from the Village at the origin and is at most a tenth of
            // the cost, so the cost is drawn in at least ten parts.
            Assert.All(spent, _e => Assert.True(_e.Type == ResourceType.Food && _e.Position == GridPoint2.Zero && _e.Amount <= cost / 10 + 1e-9));
        }

        [Fact]
        public void TotalsFollowTheStorageOfTheGlobalProviders()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Build(BuildingType.Stockpile, 1, 0);
            sim.Build(BuildingType.Woodcutter, -3, 0);
            var stockpile = sim.Cell(1, 0);
            sim.SetAmount(sim.Village, ResourceType.Food, 5);
            sim.SetAmount(stockpile, ResourceType.Wood, 3);
            sim.SetAmount(stockpile, ResourceType.Meat, 2);
            sim.SetAmount(sim.Cell(-3, 0), ResourceType.Wood, 7);
            sim.Step();

            var totals = sim.Contexts.viewModel.totalAvailableResources;
            // Arrays are indexed by `ResourceType`: food is 5 and stockpile wood is 3. The
            // woodcutter's 7 wood is left out because it is not a global provider.
            Assert.Equal(new double[] { 5, 3, 0, 0, 2 }, totals.Amount);
            var meatAsFood = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Food][(int)ResourceType.Meat];
            // Normalizing converts the 2 meat into food with the balance factor and empties the
            // meat slot.
            Assert.Equal(new[] { 5 + 2 * meatAsFood, 3, 0, 0, 0 }, totals.NormalizedAmount);

            // Spending 2 from the Village leaves 3 once the next frame recomputes the totals.
            EconomyUtils.TrySpendFromCellAndSendEvents(sim.Contexts, 2, (int)ResourceType.Food, sim.Village, GridPoint2.Zero);
            sim.Step();
            Assert.Equal(3, sim.Contexts.viewModel.totalAvailableResources.Amount[(int)ResourceType.Food]);

            // A demolished stockpile is no longer a storage.
            sim.Destroy(1, 0);
            sim.Step();
            // After demolition, the stockpile's wood and meat leave the totals.
            Assert.Equal(new double[] { 3, 0, 0, 0, 0 }, sim.Contexts.viewModel.totalAvailableResources.Amount);
        }
    }
}
