/*
 * Turns two fixed map cells into unlock shrines at startup, once a map exists. Initialize raises
 * the app-state setup flag around the work. UpdateMap returns when the game context has no terrain
 * grid. Otherwise it gives each cell its building, a cart capacity boost of 2, a fresh land-buy
 * cost holding only a wood amount, an empty claim effect and a tracking id. Cells that already
 * held a shrine keep their ownership, so running it again on a loaded game only rewrites the
 * values.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Systems.Game
{
    public class GameSetupNewContentSystem : IInitializeSystem
    {
        public struct SerializedStruct
        {
            public List<IComponent[]> Data;
        }
        
        private Contexts contexts;
        
        /// <summary>
        ///     If true it will load or save the game, otherwise on every game run a new game will be set up.
        /// </summary>
        private readonly bool loadSaveEnabled;
        
        public GameSetupNewContentSystem(Contexts _contexts)
        {
            this.contexts = _contexts;
        }

        public void Initialize()
        {
            contexts.appState.isGameIsSettingUp = true;

            UpdateMap();

            contexts.appState.isGameIsSettingUp = false;
        }

        private void UpdateMap()
        {
            if (!contexts.game.hasTerrainEntityGrid)
            {
                return;
            }
            {
                var cell = contexts.game.GetGridEntity(new GridPoint2(9, 1));
                // A cell that was not already a shrine loses player ownership so it has to be
                // claimed; one that already was keeps its state.
                if (!cell.hasBuilding || cell.building.Data != Features.BuildingType.UnlockShrine)
                {
                    cell.isPlayerOwned = false;
                }
                cell.ReplaceBuilding(Features.BuildingType.UnlockShrine);
                cell.ReplaceGlobalCartCapacityBoost(2, BuildingType.Stockpile);
                cell.ReplaceAdditionalLandBuyCost(ResourceTools.CreateResourceList());
                cell.ReplaceClaimLandEffect(new List<TerrainType>(), new List<BuildingType>());
                // The wood cost is written into the list after the replace, so the stored
                // component ends up holding it.
                cell.additionalLandBuyCost.Amount[(int) ResourceType.Wood] = 24189;
                cell.ReplaceTrackingId("Unlock_StockPileCartBoost_2");
            }
            {
                var cell = contexts.game.GetGridEntity(new GridPoint2(9, -5));
                if (!cell.hasBuilding || cell.building.Data != Features.BuildingType.UnlockShrine)
                {
                    cell.isPlayerOwned = false;
                }
                cell.ReplaceBuilding(Features.BuildingType.UnlockShrine);
                cell.ReplaceGlobalCartCapacityBoost(2, BuildingType.FoodStore);
                cell.ReplaceAdditionalLandBuyCost(ResourceTools.CreateResourceList());
                cell.ReplaceClaimLandEffect(new List<TerrainType>(), new List<BuildingType>());
                cell.additionalLandBuyCost.Amount[(int) ResourceType.Wood] = 64189;
                cell.ReplaceTrackingId("Unlock_FoodStoreCartBoost_1_5");
            }
        }
    }
}
