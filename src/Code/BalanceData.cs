/*
 * Holds the game's balance tables and turns them into concrete numbers: building and upgrade
 * costs, production rates and cycle times, storage limits, cart counts and capacities, converter
 * inputs and prestige. BalanceData is the serializable set of tables. BalanceTools keeps one
 * static instance of it, fills the cost-step and converter tables in its static constructor, ranks
 * the converters, and then allocates per-thread scratch lists. Most formulas that return a list
 * write into one of those scratch lists and return it, so a result is valid only until the next
 * call that uses the same list. One ascending list of level milestones drives output doubling,
 * cycle-time halving, extra carts and storage growth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using FullSerializer;
using UnityEngine;

namespace Code
{
    using Features;
    using Lib;
    using Tools;

    /// <summary>
    /// The fsObject attribute marks this type for FullSerializer with a version string, so
    /// BalanceTools can write it out and read it back as JSON.
    /// </summary>
    [fsObject("1")]
    public class BalanceData
    {
        /// <summary>
        /// One BuildCostInfo per resource slot for each building type. CoreBuildCost and
        /// UpgradeCost index this list by resource slot, so it needs at least as many entries as a
        /// resource list.
        /// </summary>
        public Dictionary<BuildingType, List<BuildCostInfo>> BuildCostBaseTable;
        /// <summary>
        /// Base production per level for each resource slot. BuildingProductionCore multiplies it
        /// by the level and then doubles it once per boost.
        /// </summary>
        public Dictionary<BuildingType, List<double>> BuildingProductionBaseTable;
        public List<List<double>> BuildingSustenanceBaseTable;
        /// <summary>
        /// Maps each converter building to its input batch and its source building. IsConverter
        /// reads membership in this table.
        /// </summary>
        public Dictionary<BuildingType, ResourceConverterInfo> ResourceConverterTable;

        /// <summary>
        /// Flat cost rows indexed by the number of that type already built. CoreBuildCost uses a
        /// row while the count is below the row count and otherwise falls back to the formula in
        /// BuildCostBaseTable.
        /// </summary>
        public Dictionary<BuildingType, CostStepTable> BuildamountCostSteptable;

        /// <summary>
        /// Base cycle time per building type. BuildingProductionTime halves it once per boost, and
        /// a type with no entry gets a time of 0.
        /// </summary>
        public Dictionary<BuildingType, float> ProductionTimerTable;

        /// <summary>
        ///     How many buildings can a resource gatherer travel beyond its own distance to next building area
        /// </summary>
        public int MaxTransferDistance = 4;

        public Dictionary<ResourceType, List<double>> ResourceConversionFactor;

        public float ResourceCollectorLoadTime = 1f; // seconds
        public float ResourceCollectorUnloadTime = 1f; // seconds

        public float ResourceCollectorTargetCellMinimumFillRatio = 0.45f; // 45% -> 0.45

        /// <summary>
        /// Prestige earned for each owned entity beyond the first nine in
        /// ComputePrestigeGainedOnReset.
        /// </summary>
        public float PrestigePerLand = 1f;
        /// <summary>
        /// Production gain per point of prestige. For example, 20 prestige gives 1 + 20 × 0.1 = 3.0
        /// in ComputePrestigeProductionBoost.
        /// </summary>
        public float PrestigeProductionBoost = 0.1f;

        public BalanceData()
        {
            // Default per-resource conversion rows, set only in the constructor. Deserialized JSON
            // can replace them.
            ResourceConversionFactor = new Dictionary<ResourceType, List<double>>
            {
                { ResourceType.Food, new List<double> { 0, 0, 0, 1, 2 } },
                { ResourceType.Wood, new List<double> { 0, 0, 0, 0, 0 } },
                { ResourceType.Science, new List<double> { 0, 0, 0, 0, 0 } }
            };
        }

        [fsObject("1")]
        public class ResourceConverterInfo
        {
            /// <summary>
            /// Input needed per level for each resource slot. ConverterResourcesRequiredPerCycle
            /// scales it by the building level.
            /// </summary>
            public List<double> BaseBatchIn;
            /// <summary>
            /// Not serialized. DetermineResourceConverterHierarchy fills it with the number of
            /// converter links between this converter and a source building that is not a
            /// converter.
            /// </summary>
            [fsIgnore] public int HierarchyOrder;
            /// <summary>
            /// The building this converter draws from. If that building is also a converter, the
            /// chain continues through it.
            /// </summary>
            public BuildingType Source;
        }

        [fsObject("1")]
        public class CostStepTable
        {
            /// <summary>
            /// Each row holds one full cost per resource slot. The row index equals how many of the
            /// type already exist.
            /// </summary>
            public List<List<double>> Cost;
        }

        [fsObject("1")]
        public struct BuildCostInfo
        {
            /// <summary>
            /// Cost of the first copy before any per-amount or per-level scaling.
            /// </summary>
            public double BaseCost;
            /// <summary>
            /// First level at which this resource is charged at all. For a level L, the charge
            /// applies only when L + 1 − StartLevel is positive.
            /// </summary>
            public int StartLevel;
            /// <summary>
            /// Exponential growth per existing copy in CoreBuildCost: BaseCost × AmountPower^n.
            /// </summary>
            public float AmountPower;
            /// <summary>
            /// Linear surcharge per existing copy. The exponential cost is multiplied by (1 + n ×
            /// AmountFactor).
            /// </summary>
            public float AmountFactor;
            /// <summary>
            /// Base of the per-level exponent that UpgradeCost sums for each level bought.
            /// </summary>
            public float LevelupPower;
        }
    }

    public static class BalanceTools
    {
        /// <summary>
        /// Per-thread scratch lists returned by the formulas below. Because of [ThreadStatic], only
        /// the thread that runs the static constructor gets them from InitStatic; any other thread
        /// must call InitStatic before using these formulas.
        /// </summary>
        [ThreadStatic] static List<double> s_buildingProductionTmp;
        [ThreadStatic] static List<double> s_buildingCostTmp;
        [ThreadStatic] static List<double> s_buildingSustenanceTmp;
        [ThreadStatic] static List<double> s_resourceTmp;

        /// <summary>
        /// The live balance set that every formula reads. Deserialize replaces the whole object.
        /// </summary>
        public static BalanceData BalanceData = new BalanceData();

        /// <summary>
        /// Boost milestones in ascending order. CountBoosts stops at the first value above the
        /// level, so the order matters. With 14 entries, at most 14 boosts are possible.
        /// </summary>
        static readonly List<ushort> BOOST_CACHE = new List<ushort>
        {
            10, 25, 50, 100, 200, 300, 400, 500, 750, 1000, 1500, 2000, 8000, 10000
        };

        /// <summary>
        /// Resource types that a collector building's carts pick up. The lists are shared instances
        /// handed out directly by CollectedResourceTypesForBuildingType.
        /// </summary>
        static readonly Dictionary<BuildingType, List<ResourceType>>
            COLLECTED_RESOURCE_TYPES_FOR_BUILDING_TYPE = new Dictionary<BuildingType, List<ResourceType>>
                {
                    {
                        BuildingType.Woodcutter,
                        new List<ResourceType>
                        {
                            ResourceType.Food, ResourceType.Wood, ResourceType.Science
                        }
                    },
                    {
                        BuildingType.FoodStore,
                        new List<ResourceType>
                        {
                            ResourceType.Food
                        }
                    },
                    {
                        BuildingType.Stockpile,
                        new List<ResourceType>
                        {
                            ResourceType.Wood
                        }
                    },
                    {
                        BuildingType.Library,
                        new List<ResourceType>
                        {
                            ResourceType.Science
                        }
                    },
                    {
                        BuildingType.Shaman,
                        new List<ResourceType>
                        {
                            ResourceType.Wood
                        }
                    }
                };

        static BalanceTools()
        {
            // Settlement step rows: the first and second settlements cost nothing, and the third
            // costs 300 in the first resource slot. From the fourth on, the formula table applies.
            BalanceData.BuildamountCostSteptable = new Dictionary<BuildingType, BalanceData.CostStepTable>
            {
                {
                    BuildingType.Settlement, new BalanceData.CostStepTable
                    {
                        Cost = new List<List<double>>
                        {
                            new List<double> { 0, 0, 0 },
                            new List<double> { 0, 0, 0 },
                            new List<double> { 300, 0, 0 }
                        }
                    }
                }
            };

            // A Shaman consumes 0.34 per level in the second resource slot and draws from
            // Woodcutters, which are not converters, so its hierarchy order is 0.
            BalanceData.ResourceConverterTable = new Dictionary<BuildingType, BalanceData.ResourceConverterInfo>
            {
                {
                    BuildingType.Shaman, new BalanceData.ResourceConverterInfo
                    {
                        BaseBatchIn = new List<double>
                        {
                            0, 0.34, 0
                        },
                        Source = BuildingType.Woodcutter
                    }
                },
            };
            
            // Must run after the converter table is assigned, because it walks that table.
            DetermineResourceConverterHierarchy();
            InitStatic();
        }

        public static string Serialize()
        {
            // The second argument is passed as false to the serializer helper, whose meaning is
            // defined there.
            return StringSerializationApi.Serialize(BalanceData, false);
        }

        public static void Deserialize(string _json)
        {
            // Swaps in a new table set. Tables and HierarchyOrder set by the static constructor
            // belong to the old object and do not carry over.
            BalanceData = StringSerializationApi.Deserialize<BalanceData>(_json);
        }

        /// <summary>
        /// Allocates a resource-sized scratch list for each formula family on the calling thread.
        /// Calling it again discards any results still held by callers.
        /// </summary>
        public static void InitStatic()
        {
            s_buildingProductionTmp = ResourceTools.CreateResourceList();
            s_buildingCostTmp = ResourceTools.CreateResourceList();
            s_buildingSustenanceTmp = ResourceTools.CreateResourceList();
            s_resourceTmp = ResourceTools.CreateResourceList();
        }

        public static void SetStartResources(List<double> _storage)
        {
            _storage.Fill(0.0);
            // Start storage equals the second row of the settlement cost step table.
            _storage.AggregateResources(CoreBuildCost(BuildingType.Settlement, 1, 1));
        }

        /// <summary>
        /// Ranks every converter by how many converters lie beneath it in its source chain.
        /// </summary>
        static void DetermineResourceConverterHierarchy()
        {
            foreach (var converter in BalanceData.ResourceConverterTable)
            {
                converter.Value.HierarchyOrder = RecursiveResourcerConverterOrder(converter.Value, 0);
            }
        }

        /// <summary>
        /// Follows Source links until it reaches a building that is not a converter, adding 1 per
        /// link. For example, A → B (converter) → Woodcutter gives 1. The depth guard turns a cycle
        /// into an exception instead of a stack overflow.
        /// </summary>
        static int RecursiveResourcerConverterOrder(BalanceData.ResourceConverterInfo _info, int _depth)
        {
            if (_depth >= 1000)
                throw new Exception("Circular dependency in resource converters");

            BuildingType source = _info.Source;

            if (!BalanceData.ResourceConverterTable.ContainsKey(source))
            {
                return 0;
            }

            return 1 + RecursiveResourcerConverterOrder(BalanceData.ResourceConverterTable[source], _depth + 1);
        }

        #region formulas

        /// <summary>
        /// A new building (next level 1, amount 1) takes the count-based path. Any other case sums
        /// upgrade levels above _nextLevel − 1; for example, next level 5 with amount 3 charges
        /// levels 5, 6 and 7.
        /// </summary>
        public static List<double> BuildCost(BuildingType _type, int _nextLevel, int _upgradeAmount,
            Contexts _contexts)
        {
            if (_upgradeAmount == 1 && _nextLevel == 1)
            {
                return BuildCost(_type, _nextLevel, _contexts);
            }

            return UpgradeCost(_type, _nextLevel - 1, _upgradeAmount, _contexts);
        }

        /// <summary>
        /// Counts existing copies so that each extra building costs more.
        /// </summary>
        static List<double> BuildCost(BuildingType _type, int _nextLevel, Contexts _contexts)
        {
            int numInGame = 0;
            // Only a first-level build depends on how many copies exist. Otherwise the count stays
            // 0.
            if (_nextLevel == 1)
            {
                var group = _contexts.game.GetGroup(Matcher<GameEntity>.AnyOf(GameMatcher.Building, GameMatcher.Construction));
                if (_type == BuildingType.Settlement)
                {
                    // Settlements count every player-owned building and every construction,
                    // whatever their ownership or type.
                    numInGame = group.GetEntities().Count(a => a.isPlayerOwned || a.hasConstruction);
                }
                else
                {
                    // Other types count only player-owned buildings or constructions of the same
                    // type.
                    foreach (var game in group.GetEntities())
                    {
                        if (!game.isPlayerOwned)
                        {
                            continue;
                        }

                        if (game.hasBuilding && game.building.Data == _type ||
                            game.hasConstruction && game.construction.Type == _type)
                        {
                            numInGame++;
                        }
                    }
                }
            }

            return CoreBuildCost(_type, _nextLevel, numInGame);
        }

        /// <summary>
        /// Returns the shared cost scratch list. Copy it before making another cost call.
        /// </summary>
        public static List<double> CoreBuildCost(BuildingType _type, int _nextLevel, int _amountOfThisTypeExisting)
        {
            if (BalanceData.BuildamountCostSteptable.ContainsKey(_type))
            {
                BalanceData.CostStepTable table = BalanceData.BuildamountCostSteptable[_type];
                // Once the count reaches the number of rows, control falls through to the formula
                // table below.
                if (_amountOfThisTypeExisting < table.Cost.Count)
                {
                    List<double> costEntry = table.Cost[_amountOfThisTypeExisting];
                    // Copies ResourceType.Count entries, so each step row must be at least that
                    // long.
                    for (int i = 0; i < (int)ResourceType.Count; ++i)
                    {
                        s_buildingCostTmp[i] = costEntry[i];
                    }

                    return s_buildingCostTmp;
                }
            }

            if (BalanceData.BuildCostBaseTable.ContainsKey(_type))
            {
                List<BalanceData.BuildCostInfo> table = BalanceData.BuildCostBaseTable[_type];

                for (int i = 0; i < s_buildingCostTmp.Count; ++i)
                {
                    double factor;
                    var el = table[i];
                    factor = el.AmountPower;

                    // Level is only a gate here: a resource is charged once _nextLevel reaches its
                    // StartLevel, and the cost does not otherwise depend on the level.
                    var level = Math.Max(_nextLevel + 1 - table[i].StartLevel, 0);
                    if (level > 0)
                    {
                        // For example, with BaseCost 10, AmountPower 1.1, AmountFactor 0.5 and 2
                        // existing: 10 × 1.21 = 12.1, then 12.1 + 2 × 0.5 × 12.1 = 24.2.
                        s_buildingCostTmp[i] = table[i].BaseCost *
                                               Math.Pow(factor, _amountOfThisTypeExisting);
                        s_buildingCostTmp[i] += _amountOfThisTypeExisting * table[i].AmountFactor *
                                                s_buildingCostTmp[i];
                    }
                    else
                    {
                        s_buildingCostTmp[i] = 0;
                    }
                }
            }
            else
            {
                // A type found in neither table is free.
                s_buildingCostTmp.Fill(0.0);
            }

            return s_buildingCostTmp;
        }

        /// <summary>
        /// Sums per-level costs for levels _startLevel+1 through _startLevel+_numLevels. For
        /// example, with BaseCost 10, LevelupPower 2, StartLevel 1 and start 4 over 2 levels:
        /// 10×2^5 + 10×2^6 = 960.
        /// </summary>
        public static List<double> UpgradeCost(BuildingType _type, int _startLevel, int _numLevels, Contexts _contexts)
        {
            List<BalanceData.BuildCostInfo> table = BalanceData.BuildCostBaseTable[_type];
            // With int.MaxValue levels, the loop condition j <= _numLevels could never become
            // false, because ++j would wrap around.
            if (_numLevels == int.MaxValue)
            {
                throw new Exception("This shouldn't happen: Upgr max int");
            }

                // Clears the scratch list before the sums accumulate into it.
                s_buildingCostTmp.Fill(0.0f);
            for (int i = 0; i < s_buildingCostTmp.Count; ++i)
            {
                double baseCost;
                var el = table[i];
                baseCost = el.BaseCost;
                for (int j = 1; j <= _numLevels; ++j)
                {
                    var level = _startLevel + j;
                    var levelFactor = Math.Max(level + 1 - table[i].StartLevel, 0);
                    if (levelFactor > 0)
                        s_buildingCostTmp[i] += baseCost * Math.Pow(table[i].LevelupPower, levelFactor);
                }
            }

            return s_buildingCostTmp;
        }

        /// <summary>
        /// Buys one level at a time and tests the running total against the player's total
        /// resources, up to a cap of 10000 levels. It returns the number of levels affordable.
        /// </summary>
        public static int DetermineMaxupgradePossible(BuildingType _type, int _startLevel, Contexts _contexts)
        {
            List<BalanceData.BuildCostInfo> table = BalanceData.BuildCostBaseTable[_type];
            List<double> available = _contexts.viewModel.totalAvailableResources.Amount;
            int res = 10000;
            s_buildingCostTmp.Fill(0.0f);
            for (int i = 0; i < s_buildingCostTmp.Count; ++i)
            {
                double baseCost;
                var el = table[i];
                baseCost = el.BaseCost;
                // Free resources cannot limit the count. If every base cost is at most zero, the
                // result stays at 10000.
                if (baseCost <= 0)
                    continue;
                // The bound is the current result, so each later resource can only lower the limit
                // found by earlier ones.
                for (int j = 1; j <= res; ++j)
                {
                    var level = _startLevel + j;
                    var levelFactor = Math.Max(level + 1 - table[i].StartLevel, 0);
                    if (levelFactor > 0)
                    {
                        var tmpCost = baseCost * Math.Pow(table[i].LevelupPower, levelFactor);

                        s_buildingCostTmp[i] += tmpCost;
                        // The whole accumulated vector is tested, not just this resource. For
                        // example, with start 4, base 10, power 2 and 1000 available: totals are
                        // 320 and 960, then 2240 fails, so the result is 2.
                        if (!s_buildingCostTmp.CanPayCostWithRes(available))
                        {
                            res = j - 1;
                            // Removes the level that failed, so the scratch list holds the cost of
                            // the affordable levels.
                            s_buildingCostTmp[i] -= tmpCost;
                            break;
                        }
                    }
                }
            }

            return res;
        }
        
        /// <summary>
        /// Output per resource is base × level, doubled once per reached milestone. For example,
        /// base 0.5 at level 30 (2 milestones) gives 15 × 4 = 60. Levels at or below the multiplier
        /// pass through directly.
        /// </summary>
        public static List<double> BuildingProductionCore(BuildingType _type, int _level)
        {
            int boosts = CountBoosts(_type, _level);
            List<double> table = BalanceData.BuildingProductionBaseTable[_type];
            for (int i = 0; i < s_buildingProductionTmp.Count; ++i)
            {
                s_buildingProductionTmp[i] = table[i] * _level;
                for (int j = 0; j < boosts; ++j)
                {
                    s_buildingProductionTmp[i] *= 2.0;
                }
            }

            return s_buildingProductionTmp;
        }

        public static List<double> BuildingProduction(Contexts _contexts, BuildingType _type, int _level)
        {
            // Fills the shared production list that the multipliers below scale in place.
            BuildingProductionCore(_type, _level);
            if (_contexts.cache.hasAggregatedGlobalProductionBoosts)
            {
                var boosts = _contexts.cache.aggregatedGlobalProductionBoosts;

                // The building multiplier defaults to 1 when no per-building boost exists. It is
                // then combined with the global multiplier and each resource's own multiplier.
                float buildingMultiplier = 1.0f;
                if (boosts.BuildingMultipliers.ContainsKey(_type))
                {
                    buildingMultiplier = boosts.BuildingMultipliers[_type];
                }

                buildingMultiplier *= boosts.GlobalMultipliers;
                for (int i = 0; i < (int)ResourceType.Count; ++i)
                {
                    s_buildingProductionTmp[i] *= buildingMultiplier * boosts.ResourceMultipliers[i];
                }
            }

            return s_buildingProductionTmp;
        }

        /// <summary>
        /// Converts a rate into an amount per cycle by multiplying by the boosted cycle time. The
        /// per-boost doubling and halving cancel: level 30 gives 60 × 1 = 15 × 4, the same as with
        /// no boosts.
        /// </summary>
        public static List<double> BuildingProductionPerCycle(Contexts _contexts, BuildingType _type, int _level)
        {
            // Mutates and returns the same scratch list as BuildingProduction.
            var production = BuildingProduction(_contexts, _type, _level);

            var time = BuildingProductionTime(_type, _level);
            for (int i = 0; i < (int)ResourceType.Count; ++i)
            {
                production[i] *= time;
            }

            return production;
        }

        public static float BuildingProductionTime(BuildingType _type, int _level)
        {
            if (!BalanceData.ProductionTimerTable.ContainsKey(_type))
            {
                return 0f;
            }

            int boosts = CountBoosts(_type, _level);

            float time = BalanceData.ProductionTimerTable[_type];
            // Halved once per milestone. For example, a 4-second timer at level 30 becomes 1
            // second.
            while (boosts-- > 0)
            {
                time *= 0.5f;
            }

            return time;
        }

        public static List<double> BuildingSustenance(BuildingType _type, int _level)
        {
            return s_buildingSustenanceTmp;
        }

        /// <summary>
        /// Only producer types hold storage. Collectors, settlement-like buildings and level 0
        /// report 0 with a resource index of −1.
        /// </summary>
        public static double BuildingStorage(Contexts _contexts, BuildingType _type, int _level,
            out int _producedResourceType)
        {
            if (_level == 0)
            {
                _producedResourceType = -1;
                return 0.0;
            }

            switch (_type)
            {
                case BuildingType.FoodStore:
                    _producedResourceType = -1;
                    return 0.0;

                case BuildingType.Stockpile:
                case BuildingType.Library:
                    _producedResourceType = -1;
                    return 0.0;

                case BuildingType.Settlement:
                case BuildingType.Village:
                case BuildingType.UnlockShrine:
                case BuildingType.PortalTower:
                    _producedResourceType = -1;
                    return 0.0;

                case BuildingType.Farm:
                case BuildingType.Woodcutter:
                case BuildingType.Sawmill:
                case BuildingType.Foodgatherer:
                case BuildingType.Hunter:
                case BuildingType.Shaman:
                    var batch = BuildingProduction(_contexts, _type, _level);
                    // Storage tracks the first resource with positive output. If nothing is
                    // positive, the index is −1 and the list access below throws.
                    _producedResourceType = batch.FindIndex(a => a > 0.0);
                    double basicBatch = batch[_producedResourceType];
                    double timedBatch = basicBatch * BuildingProductionTime(_type, _level);
                    // The result is the larger of 25 seconds of raw rate and three timed batches.
                    // For example, rate 60 and time 1 gives max(1500, 180) = 1500.
                    double res = Math.Max(basicBatch * MinimumProductionTimeUntilFull(), timedBatch * 3.0);
                    int boosts = CountBoosts(_type, _level);
                    // Grows by one base amount per boost, for example 1500 × (1 + 2) = 4500,
                    // before the per-type factors.
                    res += res * boosts;
                    if (_type == BuildingType.Foodgatherer)
                    {
                        res *= 0.4f;
                    }

                    if (_type == BuildingType.Hunter)
                    {
                        res *= 5.0f;
                    }

                    return res;

                default:
                    // Any building type not listed above is rejected.
                    throw new ArgumentOutOfRangeException(nameof(_type));
            }
        }

        public static float MinimumProductionTimeUntilFull()
        {
            return 25f;
        }

        /// <summary>
        /// Counts milestones at or below the level: level 9 gives 0, level 10 gives 1, level 30
        /// gives 2, and 10000 or above gives 14. The type is not consulted.
        /// </summary>
        public static int CountBoosts(BuildingType _type, int _level)
        {
            int i = 0;
            while (i < BOOST_CACHE.Count)
            {
                if (BOOST_CACHE[i] > _level)
                    break;
                i++;
            }

            return i;
        }

        /// <summary>
        /// An index past the end clamps to the highest milestone, 10000.
        /// </summary>
        public static int LevelOfBoost(BuildingType _type, int _boostIndex)
        {
            if (_boostIndex >= BOOST_CACHE.Count)
                return BOOST_CACHE.Last();
            return BOOST_CACHE[_boostIndex];
        }

        /// <summary>
        /// The milestone after the current count. For example, level 30 has 2 boosts, so the next
        /// milestone is 50. From level 10000 on, it stays 10000.
        /// </summary>
        public static int NextBoostLevel(BuildingType _type, int _level)
        {
            return LevelOfBoost(_type, CountBoosts(_type, _level));
        }

        /// <summary>
        /// The most recent milestone reached, for example 25 at level 30, or 0 below level 10.
        /// </summary>
        public static int LastBoostLevel(BuildingType _type, int _level)
        {
            int boostCount = CountBoosts(_type, _level);
            if (boostCount == 0)
                return 0;
            return BOOST_CACHE[boostCount - 1];
        }

        public static string BoostText(BuildingType _type, int _level)
        {
            // Matches ResourceCollectorCount, which adds one cart per boost for collectors.
            if (IsCollectorBuilding(_type))
                return "+1 Cart";
            if (_type == BuildingType.Village) return "Architecture <size=-2>(All Build Cost Decreased by 30%)";

            return "Speed x2";
        }

        /// <summary>
        /// One cart plus one per milestone for collectors and converters. For example, level 30
        /// gives 3 carts. Every other type gets 0.
        /// </summary>
        public static int ResourceCollectorCount(BuildingType _type, int _level)
        {
            if (!IsCollectorBuilding(_type) && !IsConverter(_type))
                return 0;
            int num = CountBoosts(_type, _level);

            return num + 1;
        }

        public static bool IsCollectorBuilding(BuildingType _type)
        {
            return _type == BuildingType.FoodStore
                   || _type == BuildingType.Library
                   || _type == BuildingType.Stockpile;
        }

        /// <summary>
        /// Capacity is coefficient × level × 15 × 2^boosts × boost multipliers. For example, a
        /// Library at level 30 with no global boosts gives 0.12 × 30 × 15 × 4 = 216.
        /// </summary>
        public static double ResourceCollectorCapacity(BuildingType _type, int _level, Contexts _ctx)
        {
            if (!IsCollectorBuilding(_type) && !IsConverter(_type))
            {
                return 0.0;
            }

            // Without aggregated cart boosts, the multiplier stays 1. Otherwise it is the global
            // multiplier times any building-specific multiplier.
            AggregatedGlobalCartCapacityBoosts boosts = _ctx.cache.hasAggregatedGlobalCartCapacityBoosts
                ? _ctx.cache.aggregatedGlobalCartCapacityBoosts
                : null;

            float boost = 1.0f;
            if (boosts != null)
            {
                boost = boosts.GlobalMultipliers;
                if (boosts.BuildingMultipliers.ContainsKey(_type))
                {
                    boost *= boosts.BuildingMultipliers[_type];
                }
            }

            if (_type == BuildingType.Library)
            {
                return 0.12f * _level * 15.0f * Math.Pow(2f, CountBoosts(_type, _level)) * boost;
            }

            if (_type == BuildingType.Stockpile)
            {
                return 0.269f * _level * 15.0f * Math.Pow(2f, CountBoosts(_type, _level)) * boost;
            }

            // Food store & converter
            return 0.295f * _level * 15.0f * 1f * Math.Pow(2f,
                CountBoosts(_type, _level)) * boost;
        }

        public static float WarehouseResourceCollectorSpeed(BuildingType _buildTypeKey, int _level)
        {
            return 1.0f;
        }

        public static double ResourcePacketSize(BuildingType _type, int _level)
        {
            return 0;
        }

        public static double GetTapAmount()
        {
            return 1.0;
        }

        /// <summary>
        /// Required input scales linearly with level. For example, a level-10 Shaman needs 3.4 in
        /// the second slot. A type without a converter entry throws from the dictionary lookup.
        /// </summary>
        public static List<double> ConverterResourcesRequiredPerCycle(BuildingType _type, int _level)
        {
            BalanceData.ResourceConverterInfo table = BalanceData.ResourceConverterTable[_type];
            for (int i = 0; i < (int)ResourceType.Count; ++i)
            {
                s_resourceTmp[i] = table.BaseBatchIn[i] * _level;
            }

            return s_resourceTmp;
        }

        public static bool IsConverter(BuildingType _type)
        {
            return BalanceData.ResourceConverterTable.ContainsKey(_type);
        }

        public static BuildingType ConverterSource(BuildingType _type)
        {
            // BuildingType.Count serves as the "no source" value for buildings that are not
            // converters.
            return IsConverter(_type) ? BalanceData.ResourceConverterTable[_type].Source : BuildingType.Count;
        }

        /// <summary>
        /// Returns the shared static list itself, or null for types whose carts collect nothing.
        /// </summary>
        public static List<ResourceType> CollectedResourceTypesForBuildingType(BuildingType _buildingType)
        {
            if (COLLECTED_RESOURCE_TYPES_FOR_BUILDING_TYPE.ContainsKey(_buildingType))
            {
                return COLLECTED_RESOURCE_TYPES_FOR_BUILDING_TYPE[_buildingType];
            }

            return null;
        }

        public static ResourceType TapResourceTypeForTerrain(TerrainType _terrainType)
        {
            // ResourceType.Count stands for "no tap resource" on any terrain other than forest or
            // grassland.
            ResourceType resourceType = ResourceType.Count;
            switch (_terrainType)
            {
                case TerrainType.Forest:
                    resourceType = ResourceType.Wood;
                    break;
                case TerrainType.Grassland:
                    resourceType = ResourceType.Food;
                    break;
            }

            return resourceType;
        }

        public static void ComputePrestigeGainedOnReset(Contexts _contexts, PrestigeGainedOnResetComponent _out)
        {
            // Counts every entity carrying PlayerOwned.
            int numCellsOwned = _contexts.game.GetGroup(GameMatcher.PlayerOwned).count;

            // Only player-owned buildings with a prestige boost are read. Portal towers and
            // shrines keep separate products of their multipliers, and any other building type in
            // the group is ignored.
            var portalTowers = _contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.GlobalPrestigeBoost,
                GameMatcher.PlayerOwned, GameMatcher.Building));

            int towerCount = 0;
            int shrineCount = 0;
            double towerFactor = 1.0;
            double shrineFactor = 1.0;
            foreach (var tower in portalTowers.GetEntities())
            {
                if (tower.building.Data == BuildingType.PortalTower)
                {
                    towerCount++;
                    towerFactor *= tower.globalPrestigeBoost.Multiplier;
                }
                else if (tower.building.Data == BuildingType.UnlockShrine)
                {
                    shrineCount++;
                    shrineFactor *= tower.globalPrestigeBoost.Multiplier;
                }
            }

            // The first nine owned entities give nothing. For example, with 15 owned,
            // PrestigePerLand 1 and one tower at ×1.5, FromLand is 6 and Total is 9.
            _out.FromLand = Math.Max(0, (numCellsOwned - 9)) * BalanceData.PrestigePerLand;
            _out.LandCount = numCellsOwned;
            _out.ShrineCount = shrineCount;
            _out.ShrineFactor = shrineFactor;
            _out.TowerCount = towerCount;
            _out.TowerFactor = towerFactor;
            _out.Total = _out.FromLand * shrineFactor * towerFactor;
        }

        public static float ComputePrestigeProductionBoost(double _prestigeAmount)
        {
            return 1f + (float)_prestigeAmount * BalanceData.PrestigeProductionBoost;
        }

        #endregion
    }
}
