/*
 * Restores the game and meta-state contexts from a save, either the one stored in PlayerPrefs or a
 * string carried by a LoadCustomGameEvent entity, and then posts a GameLoadedEvent with the real
 * seconds since that save. Initialize loads once at startup while the appState GameIsSettingUp
 * flag is raised, then subscribes so that later LoadCustomGameEvent entities run LoadCustomSave.
 * LoadCustomSave destroys all game and meta-state entities and re-runs the simulation feature's
 * TearDown and Initialize. Reload rebuilds entities component by component and applies
 * version-gated migrations. It then rebuilds the terrain lookup grids, shifts timestamps so the
 * current time becomes 0, and adjusts resource packets that have no destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Lib;
using Code.Systems.Game;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;

using UnityEngine;

namespace Code.Features.LoadSave
{
    public class GameLoadSystem : IInitializeSystem, ITearDownSystem
    {
        /// <summary>
        /// Held alongside the simulation feature and contexts; only contexts and simulationSystems
        /// are read in the methods shown.
        /// </summary>
        readonly Entitas.Systems systems;
        readonly FreezableFeature simulationSystems;
        readonly Contexts contexts;

        public GameLoadSystem(Entitas.Systems _systems, FreezableFeature _simulationSystems, Contexts _contexts)
        {
            systems = _systems;
            simulationSystems = _simulationSystems;
            contexts = _contexts;
        }

        public void Initialize()
        {
            // Nothing is loaded when there is neither a stored save nor a pending custom-load
            // event; in that case the load handler is never subscribed either.
            if (!(SaveGameTools.HasSaveGame() || contexts.gameEvents.GetGroup(GameEventsMatcher.LoadCustomGameEvent).count > 0))
            {
                return;
            }

            // A pending ResetGameEvent takes precedence over any save, so the load is skipped.
            if (contexts.gameEvents.GetGroup(GameEventsMatcher.ResetGameEvent).count > 0)
            {
                return;
            }

            // The flag stays raised for the whole load so that handlers checking it, such as
            // GameSaveSystem's PlayerOwned handler, don't schedule saves for entities the load
            // recreates.
            contexts.appState.isGameIsSettingUp = true;
            LoadSaveGame();
            contexts.appState.isGameIsSettingUp = false;

            // The subscription is made only on the path that loaded. In C#, removing a handler
            // that was never added does nothing, so TearDown behaves the same either way.
            contexts.gameEvents.GetGroup(GameEventsMatcher.LoadCustomGameEvent).OnEntityAdded += OnLoadCustomGameEvent;
        }

        public void TearDown()
        {
            contexts.gameEvents.GetGroup(GameEventsMatcher.LoadCustomGameEvent).OnEntityAdded -= OnLoadCustomGameEvent;
        }

        void OnLoadCustomGameEvent(IGroup<GameEventsEntity> _group, GameEventsEntity _entity, int _index, IComponent _component) => LoadCustomSave(_entity.loadCustomGameEvent);

        void LoadSaveGame()
        {
            // Only the first pending custom-load event's data is used when several exist.
            var events = contexts.gameEvents.GetGroup(GameEventsMatcher.LoadCustomGameEvent).GetEntities();
            if (events.Length > 0)
            {
                var wasTampered = false;
                var data = events[0].loadCustomGameEvent.SaveData;
                // Load decompresses the Base64 text, strips the trailing hash and reports whether
                // it failed to match.
                data = SaveGameTools.Load(data, out wasTampered);
                var save = data.Deserialize<SaveGame>();
                Reload(save);
                if (contexts.gameMetaState.hasSaveGameInfo)
                {
                    // On the custom path Dirty is replaced by this load's tamper result. On the
                    // stored path below it is ORed, so once set it stays set.
                    contexts.gameMetaState.saveGameInfo.Dirty = wasTampered;
                }
            }
            else
            {
                var wasTampered = false;
                var data = SaveGameTools.Load(out wasTampered);
                var save = data.Deserialize<SaveGame>();
                Reload(save);
                if (contexts.gameMetaState.hasSaveGameInfo)
                {
                    contexts.gameMetaState.saveGameInfo.Dirty = contexts.gameMetaState.saveGameInfo.Dirty || wasTampered;
                }
            }

            //Simply override if newly saved state is in DM mode
            if (contexts.gameMetaState.hasSaveGameInfo && contexts.gameMetaState.saveGameInfo.Dm)
            {
                // A save marked Dm turns on dungeon-master mode; a save without the flag never
                // turns it off here.
                contexts.appState.isDungeonMaster = true;
            }
        }

        void LoadCustomSave(LoadCustomGameEvent _info)
        {
            // Any cell selection is cleared because the entities it refers to are about to be
            // destroyed.
            if (contexts.input.hasSelectedGridCell)
            {
                contexts.input.RemoveSelectedGridCell();
            }

            contexts.appState.isGameIsSettingUp = true;
            // Meta-state entities go first, then game entities, then pending TimeLeap and
            // FastforwardResult events, so no stale time-skip result outlives the wiped state.
            foreach (var entity in contexts.gameMetaState.GetEntities())
            {
                contexts.gameMetaState.DestroyEntity(entity);
            }

            foreach (var entity in contexts.game.GetEntities())
            {
                contexts.game.DestroyEntity(entity);
            }

            foreach (var entity in contexts.gameEvents.GetGroup(
                    Matcher<GameEventsEntity>.AnyOf(GameEventsMatcher.TimeLeapEvent, GameEventsMatcher.FastforwardResultEvent))
                .GetEntities())
            {
                contexts.gameEvents.DestroyEntity(entity);
            }

            // TearDown then Initialize on the simulation feature runs while GameIsSettingUp is
            // still raised.
            simulationSystems.TearDown();
            simulationSystems.Initialize();
            contexts.appState.isGameIsSettingUp = false;
        }

        void Reload(SaveGame _value)
        {
            // The creation index is reset so recreated entities are numbered from the start rather
            // than continuing after any earlier entities.
            contexts.game.ResetCreationIndex();
            // Each element of Data is the component array of one entity; an empty array still
            // creates an entity with no components.
            foreach (var component in _value.Data)
            {
                var e = contexts.game.CreateEntity();
                foreach (var c in component)
                {
                    var type = c.GetType();

                    //Drop unused view data
                    if (c is View)
                    {
                        continue;
                    }

                    if (!(c is IComponent))
                    {
                        continue;
                    }
                    // The generated lookup is matched on the exact runtime type. An unknown type
                    // throws and aborts the load, and any entities created before it remain in the
                    // context.
                    int typeIndex = GameComponentsLookup.componentTypes.ToList().IndexOf(type);
                    if (typeIndex < 0)
                    {
                        throw new Exception("Unknown type " + type);
                    }

                    e.AddComponent(typeIndex, (IComponent)c);
                }
            }

            contexts.gameMetaState.ResetCreationIndex();
            // A null GameMetaState list creates no meta entities; hasSaveGameInfo is then false,
            // so the Dirty and Dm steps in LoadSaveGame are skipped.
            if (_value.GameMetaState != null)
            {
                foreach (var component in _value.GameMetaState)
                {
                    var e = contexts.gameMetaState.CreateEntity();
                    foreach (var c in component)
                    {
                        var type = c.GetType();

                        //Drop unused view data
                        if (c is View)
                        {
                            continue;
                        }

                        if (!(c is IComponent))
                        {
                            continue;
                        }

                        int typeIndex = GameMetaStateComponentsLookup.componentTypes.ToList().IndexOf(type);
                        if (typeIndex < 0)
                        {
                            throw new Exception("Unknown type " + type);
                        }

                        e.AddComponent(typeIndex, (IComponent)c);
                    }
                }
            }

            //In case we are migrating a save-game, fix missing stuff:
            if (_value.Version < 3)
            {
                foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceCollector).GetEntities())
                {
                    //Only add missing list:
                    if (entity.resourceCollector.Route == null)
                    {
                        // Only a null route is replaced; an existing route is kept.
                        entity.resourceCollector.Route = new List<GridPoint2>(8);
                    }
                }
            }

            if (_value.Version < 4)
            {
                foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceProducer).GetEntities())
                {
                    // This assumes every resource producer also has building and level components,
                    // since both are read to recompute the cycle time.
                    entity.resourceProducer.CycleTime = BalanceTools.BuildingProductionTime(entity.building.Data, entity.level.Data);
                }
            }

            if (_value.Version < 5)
            {
                EnsureResourceListsize();
            }

            if (_value.Version < 6)
            {
                foreach (var entity in contexts.game.GetGroup(GameMatcher.Terrain).GetEntities())
                {
                    // Every terrain tile entity is marked hidden.
                    entity.isHidden = true;
                }
            }

            FixTerrain();
            ResetCurrentTimeTo0();
            FixTriggers();

            // The offset is wall time now minus the saved wall time, so it is negative if the
            // device clock now reads earlier than at save time.
            var wallTime = DateTimeOffset.Now;
            var realSecondsSinceSave = wallTime - _value.WallTime;
            Debug.Log("Loadgame Time " + wallTime);
            Debug.Log("Saved Time " + _value.WallTime);
            Debug.Log("Offset Time " + realSecondsSinceSave);
            var evt = contexts.gameEvents.CreateEntity();
            evt.AddGameLoadedEvent(realSecondsSinceSave.TotalSeconds);
            Debug.Log("Posting load event");
        }

        void EnsureResourceListsize()
        {
            // Each per-resource list on these components is handed to
            // ResourceTools.EnsureResourceListLargeEnough; this runs only for saves below version
            // 5.
            foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceTable).GetEntities())
            {
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceTable.Amount);
            }

            foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceLimitTable).GetEntities())
            {
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceLimitTable.Max);
            }

            foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceProducer).GetEntities())
            {
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceProducer.AmountPerSecond);
            }

            foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceConsumer).GetEntities())
            {
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceConsumer.AmountPerSecond);
            }

            foreach (var entity in contexts.game.GetGroup(GameMatcher.AdditionalLandBuyCost).GetEntities())
            {
                ResourceTools.EnsureResourceListLargeEnough(entity.additionalLandBuyCost.Amount);
            }

            foreach (var entity in contexts.game.GetGroup(GameMatcher.ResourceConverter).GetEntities())
            {
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceConverter.ConsumptionPerSecond);
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceConverter.ResourceInbox);
                ResourceTools.EnsureResourceListLargeEnough(entity.resourceConverter.SupplyCommitment);
            }
        }

        void FixTriggers()
        {
            foreach (var packet in contexts.game.GetGroup(GameMatcher.ResourcePacket).GetEntities())
            {
                // For a packet with no destination, one is added at the zero point and then
                // removed at once. The packet ends as it started, but add and remove events for
                // that component have been raised.
                if (!packet.hasGridMoverDestination)
                {
                    packet.AddGridMoverDestination(GridPoint2.Zero);
                    packet.RemoveGridMoverDestination();
                }
            }
        }

        void FixTerrain()
        {
            // Without terrain data, a custom exception is recorded and logged, and fresh terrain
            // data is created by GameSetupSystem; the lookup grids are not rebuilt on this path.
            if (!contexts.game.hasTerrainData)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("NoTerrainDataInSaveGame", "UnknownReason", UnityEngine.StackTraceUtility.ExtractStackTrace());
                Debug.LogError("Missing terrain");
                GameSetupSystem.CreateTerrainData(contexts);
                return;
            }

            var radius = contexts.game.terrainData.Radius;
            var storage = CreateStorage(radius);

            var terraintTypes = new Grid2<TerrainType>(storage);
            // The center is set first, but a terrain tile stored at the origin overwrites it in
            // the loop below.
            terraintTypes[new GridPoint2(0, 0)] = TerrainType.Grassland; //We know center is grassland always
            contexts.game.ReplaceTerrainData(terraintTypes, radius);

            // The type grid and the entity grid are both built over the same storage shape, so
            // every tile position indexes both.
            var terrainEntities = new Grid2<GameEntity>(storage);
            contexts.game.ReplaceTerrainEntityGrid(terrainEntities);

            var terrainTiles = contexts.game.GetGroup(GameMatcher.Terrain);
            foreach (var tile in terrainTiles.GetEntities())
            {
                var position = tile.GetCellPosition();
                terraintTypes[position] = tile.terrain.Type;
                terrainEntities[position] = tile;
            }
        }

        //Hack for backwards compatibility bug with height etc.
        static IExplicitShape<GridPoint2> CreateStorage(int _radius)
        {
            // The hexagon is made explicit over a square rectangle built from the radius. For
            // radius 3 the points passed are (-2,-2) and (5,5).
            var hex = ImplicitShape.Hexagon(_radius);
            var storage = hex.ToExplicit(new GridRect(new GridPoint2(1 - _radius, 1 - _radius), new GridPoint2(2 * _radius - 1, 2 * _radius - 1)));
            return storage;
        }


        void ResetCurrentTimeTo0()
        {
            // Without a CurrentTime component the shift is 0, and only the current time is set.
            float currentTime = contexts.game.hasCurrentTime ? contexts.game.currentTime.Time : 0;
            var diff = -currentTime;
            foreach (var entity in contexts.game.GetGroup(GameMatcher.Timestamp).GetEntities())
            {
                // Every timestamp is shifted by the same amount so relative times are kept. With a
                // current time of 100, a timestamp at 130 becomes 30 and a creation time of 40
                // becomes -60.
                entity.timestamp.Time += diff;
                entity.timestamp.CreationTime += diff;
            }

            contexts.game.ReplaceCurrentTime(0);
        }
    }

    [GameEvents]
    public class GameLoadedEvent : IComponent
    {
        /// <summary>
        /// Seconds as a double from TimeSpan.TotalSeconds; this can be negative.
        /// </summary>
        public double RealtimeSecondsSinceSave;
    }
}
