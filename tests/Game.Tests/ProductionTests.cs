/*
 * Runs buildings in a Sim by stepping time directly, and checks production, conversion and tap
 * collection against the level-1 amounts from BalanceTools, so the tests follow the balance data.
 * Each producer is placed on a cell that first gets a Settlement. Sim.Amount reads one resource
 * stored in a cell.
 */
using Code;
using Code.Features;
using Code.Tools;
using Gamelogic.Grids2;
using Xunit;

namespace Game.Tests
{
    public class ProductionTests
    {
        [Fact]
        public void WoodcutterFillsItsCellCycleByCycleAndPausesWhileFull()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, -3, 0);
            sim.Build(BuildingType.Woodcutter, -3, 0);
            var cell = sim.Cell(-3, 0);
            var cycle = BalanceTools.BuildingProductionTime(BuildingType.Woodcutter, 1);
            var batch = BalanceTools.BuildingProductionPerCycle(sim.Contexts, BuildingType.Woodcutter, 1)[(int)ResourceType.Wood];
            var limit = cell.resourceLimitTable.Max[(int)ResourceType.Wood];
            // Premises of the test: two batches must fit under the cell's wood limit, or the
            // second-cycle check would run into the cap.
            Assert.True(cycle > 0 && batch > 0 && limit >= 2 * batch);

            // The first cycle may be the one the settlement started; then one batch a cycle.
            for (int i = 0; i < 1000 && sim.Amount(cell, ResourceType.Wood) == 0; i++)
            {
                sim.Step();
            }

            // Amounts are doubles and are compared to six decimal places.
            Assert.Equal(batch, sim.Amount(cell, ResourceType.Wood), 6);
            // Half a second before the next cycle ends, nothing more has arrived; one more second
            // passes the end of the cycle and adds the second batch.
            sim.Run(cycle - 0.5f);
            Assert.Equal(batch, sim.Amount(cell, ResourceType.Wood), 6);
            sim.Run(1);
            Assert.Equal(2 * batch, sim.Amount(cell, ResourceType.Wood), 6);

            // Full: the producer stops at once instead of running an empty cycle.
            for (int i = 0; i < 1000 && sim.Amount(cell, ResourceType.Wood) < limit; i++)
            {
                sim.Step();
            }

            sim.Run(0.2f);
            // Once full, the amount stays exactly at the limit, and two whole cycles later it is
            // still there.
            Assert.Equal(limit, sim.Amount(cell, ResourceType.Wood), 6);
            Assert.True(cell.HasAllCellStateFlags(CellStates.StorageFull));
            Assert.False(cell.isWaiting);
            sim.Run(2 * cycle);
            Assert.Equal(limit, sim.Amount(cell, ResourceType.Wood), 6);

            // Emptied (as a cart does), it starts a fresh cycle.
            EconomyUtils.TrySpendFromCellAndSendEvents(sim.Contexts, limit, (int)ResourceType.Wood, cell, GridPoint2.Zero);
            // Spending the whole stock clears the cell state and puts the producer back to
            // waiting; one full cycle later it has delivered one batch.
            sim.Run(0.3f);
            Assert.False(cell.hasCellState);
            Assert.True(cell.isWaiting);
            sim.Run(cycle);
            Assert.Equal(batch, sim.Amount(cell, ResourceType.Wood), 6);
        }

        [Fact]
        public void ShamanConvertsOnlyWhileItsInboxHoldsAFullBatch()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 1, 0);
            sim.Build(BuildingType.Shaman, 1, 0);
            var shaman = sim.Cell(1, 0);
            var cycle = BalanceTools.BuildingProductionTime(BuildingType.Shaman, 1);
            var wood = BalanceTools.ConverterResourcesRequiredPerCycle(BuildingType.Shaman, 1)[(int)ResourceType.Wood];
            var science = BalanceTools.BuildingProductionPerCycle(sim.Contexts, BuildingType.Shaman, 1)[(int)ResourceType.Science];
            Assert.True(wood > 0 && science > 0);

            // Adds wood straight to the converter's inbox and replaces the component so the change
            // is picked up, then runs one step.
            void Deliver(double _amount)
            {
                var converter = shaman.resourceConverter;
                converter.ResourceInbox[(int)ResourceType.Wood] += _amount;
                shaman.ReplaceResourceConverter(converter.ResourceInbox, converter.ConsumptionPerSecond, converter.SupplyCommitment);
                sim.Step();
            }

            sim.Run(2 * cycle);
            // With an empty inbox the shaman is idle and not waiting on a cycle.
            Assert.False(shaman.isWaiting);
            // 90% of a batch is not enough to start a cycle, so no science appears.
            Deliver(wood * 0.9);
            sim.Run(2 * cycle);
            Assert.Equal(0, sim.Amount(shaman, ResourceType.Science));

            // Two full batches give two cycles, then the converter starves again.
            Deliver(wood * 1.1);
            sim.Run(3 * cycle);
            Assert.Equal(2 * science, sim.Amount(shaman, ResourceType.Science), 6);
            Assert.Equal(0, shaman.resourceConverter.ResourceInbox[(int)ResourceType.Wood], 6);
            Assert.True(shaman.resourceConsumptionStalled.Data[(int)ResourceType.Wood]);
            Assert.False(shaman.isWaiting);
        }

        [Fact]
        public void TapOnAProductionPanelAddsTheTapAmountToTheClosestStorage()
        {
            var sim = new Sim();
            sim.Build(BuildingType.Settlement, 2, -2);
            sim.Build(BuildingType.Foodgatherer, 2, -2);
            sim.Build(BuildingType.Settlement, -3, 0);
            sim.Build(BuildingType.Woodcutter, -3, 0);
            // The gatherer at (2,-2) is two hex steps from the village and three from this store
            // (four and three when the axes are summed).
            sim.Build(BuildingType.FoodStore, 0, -3);
            var store = sim.Cell(0, -3);
            var tap = BalanceTools.GetTapAmount();
            Assert.True(tap > 0);

            void Collect(int _x, int _y)
            {
                // A collect command is an input entity at the tapped point; the step that follows
                // processes it.
                sim.Contexts.input.CreateEntity().AddCollectInputCommand(new GridPoint2(_x, _y));
                sim.Step();
            }

            // Food goes to the nearer storage, the village, and the store stays empty.
            Collect(2, -2);
            Assert.Equal(tap, sim.Amount(sim.Village, ResourceType.Food));
            Assert.Equal(0, sim.Amount(store, ResourceType.Food));
            // (-3,0) is three steps from both the village and the store at (0,-3), and the wood
            // lands in the village.
            Collect(-3, 0);
            Assert.Equal(tap, sim.Amount(sim.Village, ResourceType.Wood));

            // Cells that produce nothing give nothing.
            Collect(0, 0);
            Collect(1, 0);
            Assert.Equal(tap, sim.Amount(sim.Village, ResourceType.Food));
            Assert.Equal(0, sim.Amount(store, ResourceType.Food));
            // Every collect command is used up in its step, whether or not it added anything.
            Assert.Empty(sim.Contexts.input.GetGroup(InputMatcher.CollectInputCommand).GetEntities());
        }
    }
}
