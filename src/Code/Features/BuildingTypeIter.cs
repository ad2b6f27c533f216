/*
 * Builds the list of building types to iterate over, once, in display order. Every enum value
 * except Count and UnlockTower is included. Six types are pinned to the front by explicit ranks,
 * and the rest follow in enum order.
 */
using System;
using System.Collections.Generic;

namespace Code.Features
{
    public static class BuildingTypeIter
    {
        /// <summary>
        /// Readonly fixes only the reference; the list contents can still be changed by callers.
        /// </summary>
        public static readonly List<BuildingType> Types;

        /// <summary>
        /// Explicit ranks for the types that must come first; any type missing here is ranked 99999
        /// plus its enum value.
        /// </summary>
        private static Dictionary<BuildingType, int> s_buildTypeSortOrder;
        
        static BuildingTypeIter()
        {
            Types = new List<BuildingType>();
            var values = Enum.GetValues(typeof(BuildingType));
            Types.AddRange((BuildingType[]) values);
            // Both values are dropped from the list before sorting, so neither appears in
            // iteration.
            Types.Remove(BuildingType.Count);
            Types.Remove(BuildingType.UnlockTower);

            s_buildTypeSortOrder = new Dictionary<BuildingType, int>();
            s_buildTypeSortOrder[BuildingType.Foodgatherer] = 0;
            s_buildTypeSortOrder[BuildingType.Hunter] = 2;
            s_buildTypeSortOrder[BuildingType.FoodStore] = 1;
            s_buildTypeSortOrder[BuildingType.Woodcutter] = 3;
            s_buildTypeSortOrder[BuildingType.Shaman] = 4;
            s_buildTypeSortOrder[BuildingType.Stockpile] = 5;
            
            // Example: FoodStore ranks 1 and Hunter 2, so FoodStore comes before Hunter even
            // though Hunter is assigned first; an unlisted type with enum value 7 gets 100006 and
            // sorts after all pinned types.
            Types.Sort(delegate(BuildingType type1, BuildingType type2)
            {
                int order1 = 99999 + (int) type1;
                int order2 = 99999 + (int) type2;
                if (s_buildTypeSortOrder.ContainsKey(type1))
                {
                    order1 = s_buildTypeSortOrder[type1];
                }

                if (s_buildTypeSortOrder.ContainsKey(type2))
                {
                    order2 = s_buildTypeSortOrder[type2];
                }

                return order1.CompareTo(order2);
            });
        }
    }
}
