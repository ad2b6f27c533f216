/*
 * Builds the starting world when the game initializes, unless a saved game is to be loaded
 * instead. Initialize sets up the static economy and balance helpers, returns early in the load
 * case, and otherwise runs CreateTerrainData with the app-state setting-up flag raised.
 * CreateTerrainData fills a radius-20 hex terrain grid from the initial map and forces a few cells
 * near the origin. It then creates a locked, hidden entity per cell and places unlock shrines with
 * claim effects and boosts, both at fixed points and where the map marks a shrine. Last, it makes
 * the origin unlockable and queues a Village build event there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Features;
using Code.Features.LoadSave;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Game {

    public class GameSetupSystem : IInitializeSystem {
        public struct SerializedStruct {
            public List<IComponent[]> Data;
        }

        Contexts contexts;
        readonly bool loadSaveEnabled;

        public GameSetupSystem(Contexts _contexts, bool _loadSaveEnabled) {
            contexts = _contexts;
            loadSaveEnabled = _loadSaveEnabled;
        }

        public void Initialize() {
            EconomyUtils.InitStatic();
            BalanceTools.InitStatic();
            // A queued reset event bypasses the save check, so a reset rebuilds the terrain even
            // when a save exists; with load/save disabled the terrain is built as well.
            if (contexts.gameEvents.GetGroup(GameEventsMatcher.ResetGameEvent).count == 0 && loadSaveEnabled) {
                if (SaveGameTools.HasSaveGame()) {
                    // Nothing is built here in this case, and isGameIsSettingUp stays untouched.
                    return;
                }
            }
            // The flag is true only for the duration of CreateTerrainData, so every change that
            // method makes happens while it is set.
            contexts.appState.isGameIsSettingUp = true;
            CreateTerrainData(contexts);
            contexts.appState.isGameIsSettingUp = false;
        }

        TerrainType GetRandomTerrain(System.Random _rnd) {
            // Next(100) gives 0 to 99, so values 81 to 99 (19 out of 100) yield Forest and the
            // other 81 yield Grassland.
            var v = _rnd.Next(100);
            if (v > 80) {
                return TerrainType.Forest;
            }
            return TerrainType.Grassland;
        }

        public static void CreateTerrainData(Contexts contexts) {
            // One storage shape is shared by the terrain grid and the entity grid, so both index
            // the same set of points.
            var storage = CreateStorage(20);
            var map = GameData.InitialMap;
            Grid2<TerrainType> tempTerrainGrid = new Grid2<TerrainType>(storage);
            foreach (var kvp in map.Map) {
                // Cells absent from the map keep the default TerrainType of the grid.
                tempTerrainGrid[kvp.Key]= kvp.Value.Terrain;
            }
            // The origin is Grassland whatever the map says there.
            tempTerrainGrid[new GridPoint2(0, 0)]= TerrainType.Grassland;

            // On a first run (no prestige component, or prestige 0) the cells at (0,1) and (0,-1)
            // become Swamp and Water. Later prestige runs keep the map's terrain there.
            if (!contexts.gameMetaState.hasPrestige || contexts.gameMetaState.prestige.Value == 0) {
                tempTerrainGrid[new GridPoint2(0, 1 )] = TerrainType.Swamp;
                tempTerrainGrid[new GridPoint2(0, -1 )] = TerrainType.Water;
            }

            contexts.game.SetTerrainData(tempTerrainGrid,20);

            var gameTerrainEntityGrid = new Grid2<GameEntity>(storage);
            contexts.game.SetTerrainEntityGrid(gameTerrainEntityGrid);

            // Each visited cell gets an entity via EnsureGridEntity, starting Locked and hidden.
            // This loop must run before the GetGridEntity lookups below, which expect the entities
            // to exist.
            foreach (var v in gameTerrainEntityGrid.GetSpiralIterator(GridPoint2.Zero, 20))
            {
                var entity = contexts.game.EnsureGridEntity(v);
                entity.AddTerrain(tempTerrainGrid[v]);
                entity.ReplaceLockState(LockStates.Locked);
                entity.isHidden = true;
            }

            // Each fixed shrine follows the same pattern: an UnlockShrine building, a claim effect
            // listing the terrains and buildings it unlocks, and a tracking id. Only the
            // woodcutter shrine also lists a terrain (Forest).
            var unlockFood = contexts.game.GetGridEntity(new GridPoint2(-2, 2));
            unlockFood.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockFood.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>() {BuildingType.FoodStore});
            unlockFood.AddTrackingId("Unlock_FoodStore");

            var unlockHunter = contexts.game.GetGridEntity(new GridPoint2(0, 2));
            unlockHunter.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockHunter.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>() {BuildingType.Hunter});
            unlockHunter.AddTrackingId("Unlock_Hunter");

            var unlockWoodcutter = contexts.game.GetGridEntity(new GridPoint2(-1, 4));
            unlockWoodcutter.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockWoodcutter.AddClaimLandEffect(new List<TerrainType>() {TerrainType.Forest}, new List<BuildingType>() {BuildingType.Woodcutter});
            unlockWoodcutter.AddTrackingId("Unlock_Woodcutter");

            var unlockShaman = contexts.game.GetGridEntity(new GridPoint2(4, -2));
            unlockShaman.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockShaman.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>() {BuildingType.Shaman});
            unlockShaman.AddTrackingId("Unlock_Shaman");

            var stockpile = contexts.game.GetGridEntity(new GridPoint2(3, 2));
            stockpile.ReplaceBuilding(BuildingType.UnlockShrine);
            stockpile.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>() {BuildingType.Stockpile});
            stockpile.AddTrackingId("Unlock_Stockpile");

            var unlockLibrary = contexts.game.GetGridEntity(new GridPoint2(8, -2));
            unlockLibrary.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockLibrary.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>() {BuildingType.Library});
            unlockLibrary.AddTrackingId("Unlock_Library");

            var unlockFoodBonus = contexts.game.GetGridEntity(new GridPoint2(-1, 6));
            unlockFoodBonus.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockFoodBonus.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>());
            // Multiplier 2 with BuildingType.Count in the building slot and Food as the resource;
            // the gatherer boost below reverses this, with Foodgatherer and ResourceType.Count.
            unlockFoodBonus.AddGlobalProductionBoost(2, BuildingType.Count, ResourceType.Food);
            unlockFoodBonus.AddTrackingId("Boost_Foodx2");

            var unlockFoodGathererBonus = contexts.game.GetGridEntity(new GridPoint2(5, 0));
            unlockFoodGathererBonus.ReplaceBuilding(BuildingType.UnlockShrine);
            unlockFoodGathererBonus.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>());
            unlockFoodGathererBonus.AddGlobalProductionBoost(4, BuildingType.Foodgatherer, ResourceType.Count);
            unlockFoodGathererBonus.AddTrackingId("Boost_FoodGathererx4");

            // Map entries marked as shrines get an empty claim effect, plus whatever cart-capacity
            // and production boosts the map entry carries.
            foreach (var keyValuePair in map.Map) {
                var entity=contexts.game.GetGridEntity(keyValuePair.Key);
                var value = keyValuePair.Value;
                if (value.Building == BuildingType.UnlockShrine) {
                    entity.ReplaceBuilding(BuildingType.UnlockShrine);
                    entity.AddClaimLandEffect(new List<TerrainType>(), new List<BuildingType>());
                    foreach (GlobalCartCapacityBoost glb in value.CartBoosts) {
                        entity.AddGlobalCartCapacityBoost(glb.Multiplier,glb.BuildingType); 
                    }
                    foreach (var boost in value.ProdBoosts) {
                        entity.AddGlobalProductionBoost(boost.Multiplier, boost.BuildingType, boost.ResourceType);
                    }

                    // A prestige boost of 1 or 0 is treated as no boost, so only other values add
                    // the component.
                    if(value.PrestigeBoost!=1f && value.PrestigeBoost!=0f)
                        entity.ReplaceGlobalPrestigeBoost(value.PrestigeBoost);
                }
            }
            
            contexts.game.ReplaceMapVersion(map.Version);

            // The origin becomes Unlockable, the one cell the player can start from after every
            // other cell was set Locked above.
            var origin = contexts.game.EnsureGridEntity(GridPoint2.Zero);
            origin.ReplaceLockState(LockStates.Unlockable);

            // The Village at (0,0) is requested through a game event rather than set on the entity
            // directly.
            var e = contexts.gameEvents.CreateEntity();
            e.AddBuildEvent(BuildingType.Village, new GridPoint2(0, 0), 1);
        }

        /// <summary>
        /// For radius 20 the rectangle starts at (-19,-19) with extent (39,39), covering -19 to 19
        /// on both axes; the hexagon shape is stored explicitly inside it.
        /// </summary>
        static IExplicitShape<GridPoint2> CreateStorage(int _radius) {
            var source = ImplicitShape.Hexagon(_radius);
            var bounds = new GridRect(
                new GridPoint2(1 - _radius, 1 - _radius),
                new GridPoint2(2 * _radius - 1, 2 * _radius - 1));
            var storage = source.ToExplicit(bounds);
            return storage;
        }
	}
}
