using System;
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// The transport planner. While the schedule is dirty it assigns producers to carts and
    /// publishes the transport rate promised per producer and per receiving home as the
    /// ResourceTransportCommitment (read by the offline fast-forward and the next-land ETA).
    /// <para>
    /// A cart has one second of time per second. A round trip to a producer takes
    /// ResourceCollectorTools.TripTime and moves one cart load, so moving r units per second from
    /// it costs r * tripTime / capacity of the cart's time. Pairs of home and producer are served
    /// nearest first (converters before storages, so their input is secured), each up to the
    /// producer's unclaimed production and, for converters, their remaining consumption. A home
    /// reaches its nearest producer plus MaxTransferDistance further cells, over owned land only.
    /// </para>
    /// </summary>
    public class ComputeResourceCollectorSchedule : IExecuteSystem
    {
        private const double EPSILON = 1e-9;

        private readonly Contexts contexts;
        private readonly IGroup<GameEntity> homes;
        private readonly IGroup<GameEntity> producers;
        private readonly IGroup<GameEntity> carts;

        private struct Trip
        {
            public GameEntity Home;
            public GridPoint2 HomePos;
            public GameEntity Producer;
            public GridPoint2 ProducerPos;
            public int ResIndex;
            public int Steps;
        }

        public ComputeResourceCollectorSchedule(Contexts _contexts)
        {
            contexts = _contexts;
            homes = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceCollectorHome,
                GameMatcher.Building, GameMatcher.Level, GameMatcher.PlayerOwned));
            producers = _contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceProducer,
                GameMatcher.Building, GameMatcher.PlayerOwned));
            carts = _contexts.game.GetGroup(GameMatcher.ResourceCollector);
        }

        public void Execute()
        {
            var collectors = contexts.resourceCollectors;
            if (!collectors.isResourceCollectionScheduleDirty || !contexts.game.hasTerrainEntityGrid)
            {
                return;
            }

            var cartsByHome = CollectCartsByHome();
            var trips = CollectTrips(cartsByHome);

            var perProducer = new Dictionary<GridPoint2, double>();
            var perStorage = new Dictionary<GridPoint2, double>();
            var remaining = new Dictionary<GameEntity, double>();
            var demand = new Dictionary<GameEntity, double>();
            var budget = new Dictionary<GameEntity, double>();

            foreach (var trip in trips)
            {
                double left;
                if (!remaining.TryGetValue(trip.Producer, out left))
                {
                    left = trip.Producer.resourceProducer.AmountPerSecond[trip.ResIndex];
                }

                double wanted;
                if (!demand.TryGetValue(trip.Home, out wanted))
                {
                    wanted = trip.Home.hasResourceConverter
                        ? trip.Home.resourceConverter.ConsumptionPerSecond[trip.ResIndex]
                        : double.MaxValue;
                }

                var capacity = ResourceCollectorTools.CartCapacity(contexts, trip.Home);
                var tripTime = ResourceCollectorTools.TripTime(trip.Home, trip.Steps);

                foreach (var cart in cartsByHome[trip.HomePos])
                {
                    if (left <= EPSILON || wanted <= EPSILON || capacity <= 0)
                    {
                        break;
                    }

                    double time;
                    if (!budget.TryGetValue(cart, out time))
                    {
                        time = 1.0;
                    }

                    if (time <= EPSILON)
                    {
                        continue;
                    }

                    var rate = Math.Min(Math.Min(left, wanted), time * capacity / tripTime);
                    budget[cart] = time - rate * tripTime / capacity;
                    left -= rate;
                    wanted -= rate;

                    cart.resourceCollector.Route.Add(trip.ProducerPos);
                    Add(perProducer, trip.ProducerPos, rate);
                    Add(perStorage, trip.HomePos, rate);
                    if (trip.Home.hasResourceConverter && trip.Home.resourceConverter.SupplyCommitment != null)
                    {
                        trip.Home.resourceConverter.SupplyCommitment[trip.ResIndex] += rate;
                    }
                }

                remaining[trip.Producer] = left;
                demand[trip.Home] = wanted;
            }

            collectors.ReplaceResourceTransportCommitment(perProducer, perStorage);
            collectors.isResourceCollectionScheduleDirty = false;
        }

        /// <summary>
        /// Empties every route (in place, so no component event fires) and groups the carts by home,
        /// ordered by SpawnId.
        /// </summary>
        private Dictionary<GridPoint2, List<GameEntity>> CollectCartsByHome()
        {
            var result = new Dictionary<GridPoint2, List<GameEntity>>();
            foreach (var cart in carts.GetEntities())
            {
                var collector = cart.resourceCollector;
                if (collector.Route == null)
                {
                    collector.Route = new List<GridPoint2>(8);
                }

                collector.Route.Clear();

                List<GameEntity> list;
                if (!result.TryGetValue(collector.Home, out list))
                {
                    list = new List<GameEntity>();
                    result[collector.Home] = list;
                }

                list.Add(cart);
            }

            foreach (var list in result.Values)
            {
                list.Sort((_a, _b) => _a.resourceCollector.SpawnId.CompareTo(_b.resourceCollector.SpawnId));
            }

            return result;
        }

        /// <summary>
        /// Lists every reachable home/producer pair within range, converters first, then nearest
        /// first. Converter supply commitments are reset here, before they are refilled.
        /// </summary>
        private List<Trip> CollectTrips(Dictionary<GridPoint2, List<GameEntity>> _cartsByHome)
        {
            var trips = new List<Trip>();
            var homeTrips = new List<Trip>();
            var maxExtra = BalanceTools.BalanceData.MaxTransferDistance;

            foreach (var home in homes.GetEntities())
            {
                if (home.hasResourceConverter && home.resourceConverter.SupplyCommitment != null)
                {
                    home.resourceConverter.SupplyCommitment.Fill(0);
                }

                var homePos = home.GetCellPosition();
                if (!_cartsByHome.ContainsKey(homePos))
                {
                    continue;
                }

                homeTrips.Clear();
                var minSteps = int.MaxValue;
                foreach (var producer in producers.GetEntities())
                {
                    var resIndex = ResourceCollectorTools.CollectedResourceIndex(home, producer);
                    if (resIndex < 0)
                    {
                        continue;
                    }

                    var producerPos = producer.GetCellPosition();
                    var path = contexts.GetPath(homePos, producerPos);
                    if (path == null)
                    {
                        continue;
                    }

                    var steps = path.Count - 1;
                    minSteps = Math.Min(minSteps, steps);
                    homeTrips.Add(new Trip
                    {
                        Home = home,
                        HomePos = homePos,
                        Producer = producer,
                        ProducerPos = producerPos,
                        ResIndex = resIndex,
                        Steps = steps
                    });
                }

                foreach (var trip in homeTrips)
                {
                    if (trip.Steps <= minSteps + maxExtra)
                    {
                        trips.Add(trip);
                    }
                }
            }

            // OrderBy is stable, so equal pairs keep the group order and the result is repeatable.
            return trips
                .OrderBy(_t => BalanceTools.IsConverter(_t.Home.building.Data) ? 0 : 1)
                .ThenBy(_t => _t.Steps)
                .ToList();
        }

        private static void Add(Dictionary<GridPoint2, double> _table, GridPoint2 _key, double _value)
        {
            double old;
            _table.TryGetValue(_key, out old);
            _table[_key] = old + _value;
        }
    }
}
