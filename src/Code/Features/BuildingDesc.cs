/*
 * Static lookup tables of player-facing text per building type, filled once by the static
 * constructor and read through the public dictionaries.
 */
using System.Collections.Generic;

namespace Code.Features
{
    public static class BuildingDesc
    {
        /// <summary>
        /// Only the types assigned in the static constructor have entries; indexing any other type
        /// throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<BuildingType, string> Description;
        /// <summary>
        /// Holds a single entry, for Settlement, so most types have no upgrade text.
        /// </summary>
        public static Dictionary<BuildingType, string> UpgradeInfo;

        /// <summary>
        /// Runs once before either field is first used; both dictionaries stay public and mutable,
        /// so other code can still change their contents afterwards.
        /// </summary>
        static BuildingDesc()
        {
            Description = new Dictionary<BuildingType, string>();
            Description[BuildingType.Settlement] =
                "Provides basic housing and infrastructure. Required for all other buildings.";
            Description[BuildingType.FoodStore] =
                "Provides automatic resource collectors.";
            Description[BuildingType.Stockpile] =
                "Provides enhanced storage space and resource collectors. Resources brought here are available for construction.";
            Description[BuildingType.Farm] =
                "The farm grows food for your population.";
            Description[BuildingType.Village] = 
                "The center of your world. Provides resource storage and resource collectors.";
            Description[BuildingType.Woodcutter] =
                "Produces logs of wood for basic construction.";
            Description[BuildingType.Library] =
                "Researchers doing research here.";
            Description[BuildingType.Sawmill] =
                "Makes wood more efficient for construction.";
            
            UpgradeInfo = new Dictionary<BuildingType, string>();
            
            UpgradeInfo[BuildingType.Settlement] =
                "Provides space for one special building.";
        }
    }
}
