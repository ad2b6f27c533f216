/*
 * Runs the cart systems headlessly on a radius-6 hexagon map and checks the carts they produce:
 * how they move, how many spawn, and what the schedule commits. The constructor loads the static
 * balance data, builds the system list and creates an entity for every cell. Each test then places
 * buildings through build events and sets `isPlayerOwned` on chosen cells. It advances the systems
 * with `Step` or `Run` and reads the carts, tables and commitment back from the same `Contexts`.
 * xUnit makes a new instance per test, so the contexts are fresh each time, but the balance
 * statics are reloaded over the shared ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Code;
using Code.Features;
using Code.Features.GridMove;
using Code.Features.Quests;
using Code.Systems.Game;
using Code.Tools;
using Gamelogic.Grids2;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Carts through the simulation systems they run in, in SystemSetup's order, on a small map
    /// whose owned land each test lays out.
    /// </summary>
    public class CartTests
    {
        /// <summary>
        /// Index into the per-resource `Amount` and `Max` arrays.
        /// </summary>
        const int FOOD = (int)ResourceType.Food;

        readonly Contexts contexts = new Contexts();
        readonly Entitas.Systems systems;

        public CartTests()
        {
            // Reads `Resources/BalanceData.json` beside the test binaries. `InitStatic` is called
            // only after the balance data has been deserialized.
            BalanceTools.Deserialize(File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "BalanceData.json")));
            BalanceTools.InitStatic();
            EconomyUtils.InitStatic();
            var c = contexts;
            // Each `Step` runs these systems in the order they are added, so
            // `ComputeResourceCollectorSchedule` comes after all four route-recompute triggers.
            systems = new Entitas.Systems()
                .Add(new InitCurrentTimeSystem(c))
                .Add(new ProcessResourceCollectorHomeAdded(c))
                .Add(new ProcessResourceCollectorFsmSystem(c))
                .Add(new ProcessWaitingSystem(c))
                .Add(new MoverUpdateMoveVectorSystem(c))
                .Add(new MoveMoverSystem(c))
                .Add(new ProcessGridMoverDestinationAdded(c))
                .Add(new ProcessMoverDestinationRemoved(c))
                .Add(new BuildEventProcessor(c))
                .Add(new RecomputeResourceProductionSystem(c))
                .Add(new RecomputeResourceStorageSystem(c))
                .Add(new RecomputeWarehouseCollectorSystem(c))
                .Add(new ResourceProducerAddedSystem(c))
                .Add(new ResourceProducerGenerateResourcesSystem(c))
                .Add(new ResourceProducerStorageNoLongerFullSystem(c))
                .Add(new ResourceProducerStorageFilledOrInboxEmptySystem(c))
                .Add(new StoreGeneratedResourcesSystem(c))
                .Add(new InvalidatePathCacheSystem(c))
                .Add(new RestartPathfinderSystem(c))
                .Add(new DeleteResourceCollectorScheduleOnMapChangeSystem(c))
                .Add(new TriggerRouteRecomputeOnCollectorChange(c))
                .Add(new TriggerRouteRecomputeOnCollectorBoostChange(c))
                .Add(new TriggerRouteRecomputeOnProducerChange(c))
                .Add(new TriggerRouteRecomputeOnLandOwnedChange(c))
                .Add(new ComputeResourceCollectorSchedule(c));

            // A radius-6 hexagon of bare, unowned cells.
            var grid = new Grid2<GameEntity>(ImplicitShape.Hexagon(6).ToExplicit(new GridRect(new GridPoint2(-5, -5), new GridPoint2(11, 11))));
            // The grid is set before any cell entity is made. `EnsureGridEntity` gives every point
            // an entity, so `GetGridEntity` never misses a cell on the map.
            contexts.game.SetTerrainEntityGrid(grid);
            foreach (var point in grid.Points)
            {
                contexts.game.EnsureGridEntity(point);
            }

            // Initialize runs only once the grid and its cell entities exist.
            systems.Initialize();
        }

        [Fact]
        public void CartDrivesOverOwnedLandAroundAGapToTheProducerAndUnloadsIntoGlobalStorage()
        {
            // (1,0) between store and gatherer is not owned: the way round is (1,-1), (2,-1).
            var store = Build(BuildingType.FoodStore, 0, 0);
            var gatherer = Build(BuildingType.Foodgatherer, 2, 0);
            // Ownership is set after both buildings stand. The systems see it from the next frame,
            // inside `Run`.
            Own(new GridPoint2(1, -1), new GridPoint2(2, -1));
            // `GetSingleEntity` requires exactly one cart; a level-1 store spawns one.
            var cart = contexts.game.GetGroup(GameMatcher.ResourceCollector).GetSingleEntity();

            var visited = new List<GridPoint2>();
            var loaded = 0.0;
            // 30 s of game time, which is 300 frames of 0.1 s.
            Run(30f, () =>
            {
                var cell = ResourceCollectorTools.ToCell(cart.position.Pos);
                // Records a cell only when it differs from the last one, so `visited` is the path
                // with repeats collapsed.
                if (visited.Count == 0 || visited[visited.Count - 1] != cell)
                {
                    visited.Add(cell);
                }
                // Keeps the largest packet seen, because the cart empties its packet at the store.
                loaded = Math.Max(loaded, cart.hasResourcePacket ? cart.resourcePacket.Amount : 0);
            });

            Assert.Contains(new GridPoint2(2, 0), visited);
            Assert.All(visited, _cell => Assert.True(contexts.game.GetGridEntity(_cell).isPlayerOwned, _cell + " is not owned"));
            Assert.Contains(new GridPoint2(2, -1), visited);
            Assert.True(loaded > 0);
            Assert.True(store.isGlobalResourceProvider);
            // The store may also hold food from later trips, so the check is "at least", not
            // "equal".
            Assert.True(store.resourceTable.Amount[FOOD] >= loaded, "the load reached the store");
            // Below its maximum means a cart has taken food from the gatherer.
            Assert.True(gatherer.resourceTable.Amount[FOOD] < gatherer.resourceLimitTable.Max[FOOD]);
        }

        [Fact]
        public void StorageBuildingsGetCartsByLevelAndLoseThemWithTheBuilding()
        {
            var store = Build(BuildingType.FoodStore, 0, 0);
            Build(BuildingType.Foodgatherer, 1, 0);
            // A level-1 store spawns one cart. The gatherer beside it gets none.
            Assert.Single(Carts(store));

            // Level 10 passes the first boost tier: one more cart.
            Build(BuildingType.FoodStore, 0, 0, 10);
            // `SpawnId` counts up from 0 per home, and `Carts` sorts by it.
            Assert.Equal(new[] { 0, 1 }, Carts(store).Select(_c => _c.resourceCollector.SpawnId));
            Assert.Equal(2, store.resourceCollectorHome.Spawned);

            // A producer is no home; a store that is lost takes its carts with it.
            Assert.False(contexts.game.GetGridEntity(new GridPoint2(1, 0)).hasResourceCollectorHome);
            // Two frames let the loss of ownership remove the home and then its carts.
            store.isPlayerOwned = false;
            Step();
            Step();
            Assert.False(store.hasResourceCollectorHome);
            Assert.Empty(Carts(store));
        }

        [Fact]
        public void ScheduleCommitsWhatTheCartsCanMovePerProducerOverOwnedLandOnly()
        {
            var store = Build(BuildingType.FoodStore, 0, 0);
            Build(BuildingType.Foodgatherer, 2, 0);
            Build(BuildingType.Foodgatherer, 3, 0);
            Build(BuildingType.Foodgatherer, -2, 0);
            Own(new GridPoint2(1, 0));
            // One more frame so the schedule is computed after the land change.
            Step();

            // One cart: 4.425 food a trip. The nearer gatherer (2 steps, a 6 s round trip) gets all
            // its 0.4/s; the next (3 steps, 8 s) gets what is left of the cart's time. The gatherer
            // at (-2,0) has no owned way to it.
            var capacity = BalanceTools.ResourceCollectorCapacity(BuildingType.FoodStore, 1, contexts);
            // Worked example: capacity is 4.425, so left = 1 − 0.4·6/4.425 = 1 − 2.4/4.425 ≈ 0.458
            // of the cart's time. The second gatherer then gets 2.025/8 ≈ 0.253 food/s.
            var left = 1.0 - 0.4 * 6 / capacity;
            var commitment = contexts.resourceCollectors.resourceTransportCommitment;
            Assert.Equal(0.4, commitment.AmountPerSecondPerProducer[new GridPoint2(2, 0)], 6);
            Assert.Equal(left * capacity / 8, commitment.AmountPerSecondPerProducer[new GridPoint2(3, 0)], 6);
            Assert.False(commitment.AmountPerSecondPerProducer.ContainsKey(new GridPoint2(-2, 0)));
            Assert.Equal(0.4 + left * capacity / 8, commitment.AmountPerSecondPerStorage[new GridPoint2(0, 0)], 6);
            // The route lists producers nearest first.
            Assert.Equal(new[] { new GridPoint2(2, 0), new GridPoint2(3, 0) }, Carts(store)[0].resourceCollector.Route);

            // Claiming the way to (-2,0) asks for a new schedule; nearer first, it takes the cart
            // time that (3,0) had.
            Own(new GridPoint2(-1, 0));
            Step();
            var perProducer = contexts.resourceCollectors.resourceTransportCommitment.AmountPerSecondPerProducer;
            // With the same 2.025 food per cycle but a 6 s round trip, (-2,0) gets 0.3375/s, and
            // nothing is left for (3,0).
            Assert.Equal(left * capacity / 6, perProducer[new GridPoint2(-2, 0)], 6);
            Assert.False(perProducer.ContainsKey(new GridPoint2(3, 0)));
        }

        GameEntity Build(BuildingType _type, int _x, int _y, int _level = 1)
        {
            // The build event goes into `gameEvents`. Two frames pass before the cell entity is
            // returned, which the tests rely on for the building to be in place.
            contexts.gameEvents.CreateEntity().AddBuildEvent(_type, new GridPoint2(_x, _y), _level);
            Step();
            Step();
            return contexts.game.GetGridEntity(new GridPoint2(_x, _y));
        }

        void Own(params GridPoint2[] _cells)
        {
            foreach (var cell in _cells)
            {
                // Only sets the flag; the systems react on the next `Step`.
                contexts.game.GetGridEntity(cell).isPlayerOwned = true;
            }
        }

        List<GameEntity> Carts(GameEntity _home)
        {
            // Filters by home cell and sorts by `SpawnId`, so index 0 is the first cart spawned.
            return contexts.game.GetGroup(GameMatcher.ResourceCollector).GetEntities()
                .Where(_c => _c.resourceCollector.Home == _home.GetCellPosition())
                .OrderBy(_c => _c.resourceCollector.SpawnId).ToList();
        }

        void Step()
        {
            systems.Execute();
            // `Cleanup` follows `Execute` each frame, so one-frame entities are cleared before the
            // next frame.
            systems.Cleanup();
        }

        /// <summary>
        /// Frames of 0.1 s of game time.
        /// </summary>
        void Run(float _seconds, Action _afterFrame)
        {
            // For example, 30f gives 300 iterations. The time is advanced before each frame, so
            // the systems see the new time.
            for (var i = 0; i < _seconds * 10; i++)
            {
                contexts.game.ReplaceCurrentTime(contexts.game.currentTime.Time + 0.1f);
                Step();
                _afterFrame();
            }
        }
    }
}
