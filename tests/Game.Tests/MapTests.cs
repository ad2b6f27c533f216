/*
 * Checks a new game against the JSON data files, and checks the fog and lock rules around land.
 * The expected values are read from the files under Sim.DataPath, so the assertions follow the
 * data instead of hard-coded copies. The map test walks every map entry. The balance test compares
 * each table in BalanceData.json with what BalanceTools returns at level 1. The two fog tests use
 * hex distance from the origin to predict which cells are hidden, unlockable or locked.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Code;
using Code.Features;
using Gamelogic.Grids2;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Reads a data file by name through Sim.DataPath and returns the root element of the
        /// parsed JSON.
        /// </summary>
        static JsonElement ReadJson(string _file)
        {
            return JsonDocument.Parse(File.ReadAllText(Sim.DataPath(_file))).RootElement;
        }

        /// <summary>
        /// Turns a JSON string holding a terrain, building or resource name into the enum value of
        /// that name; an unknown name makes Enum.Parse throw, which fails the test.
        /// </summary>
        static T Parse<T>(JsonElement _value) where T : struct
        {
            return Enum.Parse<T>(_value.GetString());
        }

        /// <summary>
        /// Hex steps on axial coordinates: half the sum of |x|, |y| and |x+y|. For (2,-2) that is
        /// (2+2+0)/2 = 2, and for (-2,1) it is (2+1+1)/2 = 2.
        /// </summary>
        static int HexDistance(int _x, int _y)
        {
            return (Math.Abs(_x) + Math.Abs(_y) + Math.Abs(_x + _y)) / 2;
        }

        [Fact]
        public void NewGameIsBuiltFromTheMapFile()
        {
            var sim = new Sim();
            var map = ReadJson("InitialMapData.json");

            // The file's Version must reach the game's mapVersion component unchanged.
            Assert.Equal(map.GetProperty("Version").GetInt32(), sim.Contexts.game.mapVersion.Value);
            foreach (var point in map.GetProperty("Map").EnumerateArray())
            {
                var key = point.GetProperty("Key");
                var value = point.GetProperty("Value");
                int x = key.GetProperty("X").GetInt32(), y = key.GetProperty("Y").GetInt32();
                var cell = sim.Cell(x, y);
                // The start cell and its swamp and water neighbours are set by the game itself.
                if (x != 0 || Math.Abs(y) > 1)
                {
                    Assert.Equal(Parse<TerrainType>(value.GetProperty("Terrain")), cell.terrain.Type);
                }

                // Entries without a Building key carry only terrain, so the building, boost and
                // prestige checks below run only for cells that have one.
                if (!value.TryGetProperty("Building", out var building))
                {
                    continue;
                }

                Assert.Equal(Parse<BuildingType>(building), cell.building.Data);
                // Every listed boost is compared with the cell's single globalProductionBoost
                // component, so a cell that lists several must list equal ones to pass; the cart
                // boosts below are checked the same way.
                foreach (var boost in value.GetProperty("ProdBoosts").EnumerateArray())
                {
                    Assert.Equal(boost.GetProperty("Multiplier").GetSingle(), cell.globalProductionBoost.Multiplier);
                    Assert.Equal(Parse<BuildingType>(boost.GetProperty("BuildingType")), cell.globalProductionBoost.BuildingType);
                    Assert.Equal(Parse<ResourceType>(boost.GetProperty("ResourceType")), cell.globalProductionBoost.ResourceType);
                }

                foreach (var boost in value.GetProperty("CartBoosts").EnumerateArray())
                {
                    Assert.Equal(boost.GetProperty("Multiplier").GetSingle(), cell.globalCartCapacityBoost.Multiplier);
                    Assert.Equal(Parse<BuildingType>(boost.GetProperty("BuildingType")), cell.globalCartCapacityBoost.BuildingType);
                }

                // A PrestigeBoost of 0 or 1 counts as no boost. The flag must be present exactly
                // when the value is something else: 1.5 sets it, while 1 does not.
                var prestige = value.GetProperty("PrestigeBoost").GetSingle();
                Assert.Equal(prestige != 0 && prestige != 1, cell.hasGlobalPrestigeBoost);
            }
        }

        [Fact]
        public void BalanceFileLoadsIntoTheBalanceTables()
        {
            // Called before BalanceTools is read; this test builds no Sim instance.
            Sim.LoadData();
            var json = ReadJson("BalanceData.json");
            var data = BalanceTools.BalanceData;

            foreach (var entry in json.GetProperty("BuildingProductionBaseTable").EnumerateObject())
            {
                var type = Enum.Parse<BuildingType>(entry.Name);
                // The per-resource base production arrays are compared element by element, in
                // order.
                Assert.Equal(entry.Value.EnumerateArray().Select(_v => _v.GetDouble()), data.BuildingProductionBaseTable[type]);
            }

            foreach (var entry in json.GetProperty("ProductionTimerTable").EnumerateObject())
            {
                // Each timer entry must equal BuildingProductionTime at level 1.
                Assert.Equal(entry.Value.GetSingle(), BalanceTools.BuildingProductionTime(Enum.Parse<BuildingType>(entry.Name), 1));
            }

            foreach (var entry in json.GetProperty("BuildCostBaseTable").EnumerateObject())
            {
                var rows = entry.Value.EnumerateArray();
                var table = data.BuildCostBaseTable[Enum.Parse<BuildingType>(entry.Name)];
                // Each building has a list of cost rows. BaseCost and LevelupPower are compared
                // row by row, in the same order.
                Assert.Equal(rows.Select(_r => _r.GetProperty("BaseCost").GetDouble()), table.Select(_c => _c.BaseCost));
                Assert.Equal(rows.Select(_r => _r.GetProperty("LevelupPower").GetSingle()), table.Select(_c => _c.LevelupPower));
            }

            // Only the Shaman row of the converter table is checked: its level-1 intake per cycle
            // and the building it draws from.
            var shaman = json.GetProperty("ResourceConverterTable").GetProperty("Shaman");
            Assert.Equal(shaman.GetProperty("BaseBatchIn").EnumerateArray().Select(_v => _v.GetDouble()),
                BalanceTools.ConverterResourcesRequiredPerCycle(BuildingType.Shaman, 1));
            Assert.Equal(Parse<BuildingType>(shaman.GetProperty("Source")), BalanceTools.ConverterSource(BuildingType.Shaman));
            // Row i of Settlement's step table is compared with CoreBuildCost(Settlement, 1, i),
            // so the third argument indexes the rows from 0.
            var steps = json.GetProperty("BuildamountCostSteptable").GetProperty("Settlement").GetProperty("Cost").EnumerateArray().ToList();
            for (int i = 0; i < steps.Count; i++)
            {
                Assert.Equal(steps[i].EnumerateArray().Select(_v => _v.GetDouble()), BalanceTools.CoreBuildCost(BuildingType.Settlement, 1, i));
            }
        }

        [Fact]
        public void NewMapOpensTheRingAroundTheVillageAndClearsFogWithinFourSteps()
        {
            var sim = new Sim();
            var grid = sim.Contexts.game.terrainEntityGrid.Grid;
            int cells = 0;
            foreach (var cell in sim.Contexts.game.GetGroup(GameMatcher.Terrain).GetEntities())
            {
                var p = cell.position.Pos;
                int distance = HexDistance((int)p.x, (int)p.y);
                // terrainEntityGrid must map each point to the very entity found in the Terrain
                // group.
                Assert.Same(cell, grid[new GridPoint2((int)p.x, (int)p.y)]);
                // Fog: cells five or more steps from the origin are hidden, and those within four
                // are clear.
                Assert.Equal(distance >= 5, cell.isHidden);
                // The origin has no lock state, the six cells at distance 1 are Unlockable, and
                // all cells further out are Locked. A missing component is compared as null.
                var expected = distance == 0 ? (LockStates?)null : distance == 1 ? LockStates.Unlockable : LockStates.Locked;
                Assert.Equal(expected, cell.hasLockState ? cell.lockState.Value : (LockStates?)null);
                cells++;
            }

            // Radius 20: the centre and 19 rings of 6 * r cells.
            Assert.Equal(1 + 3 * 20 * 19, cells);
        }

        [Fact]
        public void ClaimedLandOpensItsNeighboursAndClearsFogAroundIt()
        {
            var sim = new Sim();
            sim.Step();
            sim.Build(BuildingType.Settlement, 1, 0);

            Assert.True(sim.Cell(1, 0).isPlayerOwned);
            Assert.False(sim.Cell(1, 0).hasLockState);
            // These three neighbours of (1,0) are two steps from the origin, and claiming (1,0)
            // turns them from Locked to Unlockable.
            foreach (var p in new[] { (2, 0), (2, -1), (1, 1) })
            {
                Assert.Equal(LockStates.Unlockable, sim.Cell(p.Item1, p.Item2).lockState.Value);
            }

            // (3,0) is two steps from the claim, so it stays Locked.
            Assert.Equal(LockStates.Locked, sim.Cell(3, 0).lockState.Value);
            // Fog clears four steps around the new claim as well: (5,0) is four steps from (1,0)
            // and visible, while (6,0) is five steps away and still hidden.
            Assert.False(sim.Cell(5, 0).isHidden);
            Assert.True(sim.Cell(6, 0).isHidden);
        }
    }
}
