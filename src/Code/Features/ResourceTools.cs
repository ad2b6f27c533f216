/*
 * Defines the five resource slots and the maths that folds slots 3 and 4 into slots 0–2 using the
 * balance data's conversion factors. The static constructor reads those factors once to build
 * NEXT_RESTYPE, which links each slot to the next slot with a positive factor in the same
 * category. It also builds RES_CATEGORY, the category each slot belongs to. Helpers create zeroed
 * per-resource lists and parse resource names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Code.Tools;

namespace Code.Features
{
    public static class ResourceTools
    {
        public const int NUMRES = 5;
        
        public static readonly BitArray VIRTUAL_RESOURCES = new BitArray(NUMRES);

        public static readonly List<int> NEXT_RESTYPE;
        public static readonly List<ResourceType> RES_CATEGORY;

        /// <summary>
        /// Runs on first use of the class and reads BalanceTools.BalanceData, so the balance data
        /// must be available by then.
        /// </summary>
        static ResourceTools()
        {
            VIRTUAL_RESOURCES.Set((int)ResourceType.Food, true);
            VIRTUAL_RESOURCES.Set((int)ResourceType.Wood, true);
            VIRTUAL_RESOURCES.Set((int)ResourceType.Science, true);
            
            var foodData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Food];
            var woodData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Wood];
            var scienceData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Science];
            
            // Slots that no chain reaches keep ResourceType.Count as their category and -1 as
            // their next slot.
            RES_CATEGORY = new List<ResourceType>(new ResourceType[NUMRES]);
            RES_CATEGORY.Fill(ResourceType.Count);
            RES_CATEGORY[0] = ResourceType.Food;
            RES_CATEGORY[1] = ResourceType.Wood;
            RES_CATEGORY[2] = ResourceType.Science;
            
            NEXT_RESTYPE = new List<int>(new int[NUMRES]);
            NEXT_RESTYPE.Fill(-1);
            NEXT_RESTYPE[0] = foodData.FindIndex(a => a > 0);
            NEXT_RESTYPE[1] = woodData.FindIndex(a => a > 0);
            NEXT_RESTYPE[2] = scienceData.FindIndex(a => a > 0);
            
            // Chains are built in the order Food, Wood, Science, so if two tables share a positive
            // slot, the later category wins in RES_CATEGORY.
            BuildJumpList(NEXT_RESTYPE[0], foodData, ResourceType.Food);
            BuildJumpList(NEXT_RESTYPE[1], woodData, ResourceType.Wood);
            BuildJumpList(NEXT_RESTYPE[2], scienceData, ResourceType.Science);
        }

        /// <summary>
        /// Walks the positive entries of _table upward from _current, pointing each at the next and
        /// tagging both with _category. For example, table [1,0,0,2,0] starting at 0 sets
        /// NEXT_RESTYPE[0] to 3, tags slots 0 and 3, then stops with NEXT_RESTYPE[3] left at -1.
        /// </summary>
        private static void BuildJumpList(int _current, List<double> _table, ResourceType _category)
        {
            while (_current != -1)
            {
                var next = _table.FindIndex(_current + 1, a => a > 0);
                if (next >= 0)
                {
                    NEXT_RESTYPE[_current] = next;
                    RES_CATEGORY[next] = _category;
                    RES_CATEGORY[_current] = _category;
                }

                _current = next;
            }
        }

        /// <summary>
        /// Copies slots 0–2 into _out, adds slots 3 and 4 scaled by each category's factor, and
        /// zeroes _out slots 3 and 4; both lists need five entries. For example, resources
        /// [10,0,0,2,0] with a food factor of 1.5 at slot 3 gives _out[0] = 13.
        /// </summary>
        public static void SummarizeVirtual(List<double> _resources, List<double> _out)
        { 
            var foodData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Food];
            var woodData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Wood];
            var scienceData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Science];

            _out[0] = _resources[0];
            _out[1] = _resources[1];
            _out[2] = _resources[2];

            for (int i = 3; i < 5; i++)// i goes for virtual resources only
            {
                double resValue = _resources[i];
                _out[i] = 0;
                if (resValue == 0)
                    continue;
                _out[0] += resValue * foodData[i];
                _out[1] += resValue * woodData[i];
                _out[2] += resValue * scienceData[i];
            }
        }

        /// <summary>
        /// Same conversion as SummarizeVirtual, but applied to _resources itself, leaving its slots
        /// 3 and 4 at zero.
        /// </summary>
        public static void SummarizeVirtualInPlace(List<double> _resources)
        {
            var foodData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Food];
            var woodData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Wood];
            var scienceData = BalanceTools.BalanceData.ResourceConversionFactor[ResourceType.Science];

          
            for (int i = 3; i < 5; i++)// i goes for virtual resources only
            {
                double resValue = _resources[i];
                _resources[i] = 0;
                if (resValue == 0)
                    continue;
                _resources[0] += resValue * foodData[i];
                _resources[1] += resValue * woodData[i];
                _resources[2] += resValue * scienceData[i];
            }
        }


        public static List<double> CreateResourceList()
        {
            return Enumerable.Repeat( 0.0, NUMRES ).ToList();
        }

        public static void EnsureResourceListLargeEnough(this List<double> _list)
        {
            // Setting Capacity below the current Count throws, so a list longer than NUMRES fails
            // here.
            _list.Capacity = NUMRES;
            while (_list.Count < NUMRES)
            {
                _list.Add(0);
            }
        }

        public static List<float> CreateResourceMultiplierList()
        {
            return Enumerable.Repeat( 0f, NUMRES ).ToList();
        }

        /// <summary>
        /// Case-sensitive; returns ResourceType.Count for any string Enum.Parse rejects, including
        /// null.
        /// </summary>
        public static ResourceType TryParseString(string _resourceType)
        {
            var resType = ResourceType.Count;
            try
            {
                resType = (ResourceType) Enum.Parse(typeof (ResourceType), _resourceType, false);
                
            }
            catch (Exception)
            {
            }
            return resType;
        }
    }
}
