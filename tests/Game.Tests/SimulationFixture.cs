/*
 * Runs the game without rendering on fresh Entitas contexts and drives it one frame at a time, so
 * tests can place buildings, tap or clear cells and read or set resource amounts. The constructor
 * loads balance and map data, wires the input systems, a freezable simulation feature and event
 * cleanup, initializes them and runs one frame. Every helper that injects an event or input entity
 * then calls Step, which moves game time on by 0.1 s, raises a tick event and runs Execute then
 * Cleanup. Each new Sim replaces Contexts.sharedInstance, while the map flag and the PlayerPrefs
 * file are shared by every instance in the process.
 */
using System;
using System.IO;
using Code;
using Code.Features;
using Code.Features.LoadSave;
using Code.Features.Quests;
using Code.Systems.Game;
using Code.Systems.Input;
using Gamelogic.Grids2;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// A headless game on fresh contexts: the shipped balance and map files, and the input,
    /// view-model, simulation and cleanup systems in SystemSetup's order, without carts, quests,
    /// rendering or services. Frames are driven by hand as GameController does.
    /// </summary>
    public sealed class Sim
    {
        public readonly Contexts Contexts;
        public readonly Entitas.Systems Systems = new Entitas.Systems();

        static bool s_dataLoaded;

        public Sim(bool _loadSaveEnabled = false)
        {
            LoadData();
            Contexts = new Contexts();
            // Whatever reads the global contexts sees the most recently built Sim, not necessarily
            // this one.
            Contexts.sharedInstance = Contexts;
            var c = Contexts;

            Systems
                .Add(new GridInputProcessor(c))
                .Add(new CollectInputCommandProcessor(c))
                .Add(new BuildInputCommandProcessor(c))
                .Add(new DestroyBuildingInputCommandProcessor(c))
                .Add(new UpdateConstructionCommandExecutableSystem(c))
                .Add(new UpdateDestroyCommandExecutableSystem(c))
                .Add(new UpdateTotalAvailableResourcesSystem(c));

            var simulation = new FreezableFeature("Simulation", c);
            simulation.Add(new GameSetupSystem(c, _loadSaveEnabled));
            // With loading on, GameLoadSystem sits between setup and the content and time systems
            // in the same feature.
            if (_loadSaveEnabled)
            {
                simulation.Add(new GameLoadSystem(simulation, simulation, c));
            }

            simulation
                .Add(new GameSetupNewContentSystem(c))
                .Add(new CreateOrUpdateContentUnlockState(c))
                .Add(new InitCurrentTimeSystem(c))
                .Add(new ProcessWaitingSystem(c))
                .Add(new BuildEventProcessor(c))
                .Add(new RevealTerrainSystem(c))
                .Add(new AggregatedGlobalProductionBoostsSystem(c))
                .Add(new MakeNeighbouringCellsUnlockableSystem(c))
                .Add(new RecomputeResourceProductionSystem(c))
                .Add(new RecomputeResourceStorageSystem(c))
                .Add(new ConstructionResourcePullSystem(c))
                .Add(new ConstructionFinishedCheckerSystem(c))
                .Add(new RecomputeResourceConversionSystem(c))
                .Add(new ResourceConverterRemoveUsedResources(c))
                .Add(new ResourceConverterCheckEnoughResourcesAvailableSystem(c))
                .Add(new ResourceProducerAddedSystem(c))
                .Add(new ResourceProducerGenerateResourcesSystem(c))
                .Add(new ResourceProducerStorageNoLongerFullSystem(c))
                .Add(new ResourceProducerStorageFilledOrInboxEmptySystem(c))
                .Add(new StoreGeneratedResourcesSystem(c))
                .Add(new ReactToResourceAmountChangeSystem(c))
                .Add(new ReactToResourceLimitChangeSystem(c));
            Systems.Add(simulation);
            Systems.Add(new GameEventsCleanupSystem(c));

            Systems.Initialize();
            // A new Sim has already run one frame, so elapsed times read straight after
            // construction include 0.1 s.
            Step();
        }

        public static string DataPath(string _file)
        {
            return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", _file);
        }

        /// <summary>
        /// Balance data as GameController loads it; the map as the Resources asset GameData reads
        /// (GameData caches it, so it is registered once).
        /// </summary>
        public static void LoadData()
        {
            BalanceTools.Deserialize(File.ReadAllText(DataPath("BalanceData.json")));
            // The balance data is parsed on every call, but the map asset is registered only on
            // the first call in the process.
            if (!s_dataLoaded)
            {
                UnityEngine.Resources.Register("InitialMapData", new TextAsset(File.ReadAllText(DataPath("InitialMapData.json"))));
                s_dataLoaded = true;
            }
        }

        /// <summary>
        /// One frame of 0.1 s as GameController.Update runs it.
        /// </summary>
        public void Step()
        {
            // On the first frame, before a current time exists, time is not advanced, yet the tick
            // event is still raised.
            if (Contexts.game.hasCurrentTime)
            {
                Contexts.game.ReplaceCurrentTime(Contexts.game.currentTime.Time + 0.1f);
            }

            Contexts.gameEvents.CreateEntity().AddTickEvent(0.1f);
            Systems.Execute();
            Systems.Cleanup();
        }

        public void Run(float _seconds)
        {
            // The 1e-4 margin absorbs float drift in t: Run(6) stops after 60 steps instead of a
            // 61st. Zero or negative seconds run no frame.
            for (float t = 0; t < _seconds - 1e-4f; t += 0.1f)
            {
                Step();
            }
        }

        public GameEntity Cell(int _x, int _y)
        {
            return Contexts.game.terrainEntityGrid.Grid[new GridPoint2(_x, _y)];
        }

        /// <summary>
        /// A finished build as ConstructionFinishedCheckerSystem raises it, and one frame.
        /// </summary>
        public void Build(BuildingType _type, int _x, int _y)
        {
            // The event is raised directly, bypassing BuildInputCommandProcessor; it is handled
            // during the frame that follows.
            Contexts.gameEvents.CreateEntity().AddBuildEvent(_type, new GridPoint2(_x, _y), 1);
            Step();
        }

        public void Tap(int _x, int _y)
        {
            Contexts.input.CreateEntity().AddGridTouchInput(new GridPoint2(_x, _y));
            Step();
        }

        /// <summary>
        /// The command DestroyBuildingView sends for a cell, and one frame.
        /// </summary>
        public void Destroy(int _x, int _y)
        {
            var command = Contexts.input.CreateEntity();
            command.AddPosition(new Vector3(_x, _y, 0));
            command.isDestroyBuildingInputCommand = true;
            Step();
        }

        public double Amount(GameEntity _cell, ResourceType _type)
        {
            // A cell without a resource table reads as 0 rather than failing.
            return _cell.hasResourceTable ? _cell.resourceTable.Amount[(int)_type] : 0;
        }

        public void SetAmount(GameEntity _cell, ResourceType _type, double _amount)
        {
            // Unlike Amount, this needs the cell to have a resource table.
            var table = _cell.resourceTable.Amount;
            table[(int)_type] = _amount;
            // The same array, changed in place, is passed back through Replace so that systems
            // reacting to resource table changes, such as ReactToResourceAmountChangeSystem, see
            // the new value.
            _cell.ReplaceResourceTable(table);
        }

        public GameEntity Village => Cell(0, 0);

        /// <summary>
        /// The PlayerPrefs stand-in keeps its values in memory and in ./PlayerPrefs.json.
        /// </summary>
        public static void ClearPrefs()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            // The relative path resolves against the current directory. Removing the file as well
            // as the memory makes the next Sim(true) find no save.
            File.Delete("PlayerPrefs.json");
        }
    }
}
