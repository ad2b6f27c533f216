/*
 * Turns the game and meta-state contexts into a SaveGame and writes it through SaveGameTools.
 * Timed autosaves write on a background thread, while Save with _threaded false writes
 * synchronously. Initialize subscribes once to new PlayerOwned game entities, which schedule a
 * save two seconds later, and to TickEvent entities, which check whether a save is due. A save is
 * due when the scheduled time has passed or when more than 180 seconds have gone by since the last
 * save. A threaded save raises FreezeSimForSaving until its write completes, and a GameSavedEvent
 * is then posted through the main-thread dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Code.Lib;
using Entitas;
using Entitas.CodeGenerator.Api;
using FullSerializer;
using Ionic.Zlib;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace Code.Features.LoadSave
{
    public class GameSaveSystem : IInitializeSystem, ITearDownSystem
    {
        readonly Contexts contexts;
        /// <summary>
        /// Both values are in Unity Time.time seconds, and a nextSave of 0 means nothing is
        /// scheduled. With lastSave starting at 0, the first tick past 180 seconds of play saves.
        /// </summary>
        float lastSave = 0;
        float nextSave = 0;
        /// <summary>
        /// This stops repeated Initialize calls from adding the handlers twice; TearDown does not
        /// remove them.
        /// </summary>
        bool subscribed = false;

        public GameSaveSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            if (!subscribed)
            {
                contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.PlayerOwned)).OnEntityAdded += (_group, _entity, _index, _component) =>
                {
                    // Only save if progress has actually been made, to avoid a boatload of savefile rewrites during initial setup
                    if (!contexts.appState.isGameIsSettingUp)
                    {
                        TryTimeBasedSave(2);
                    }
                };

                contexts.gameEvents.GetGroup(GameEventsMatcher.TickEvent).OnEntityAdded += (_group, _entity, _index, _component) =>
                {
                    TryTimeBasedSave(0);
                };
                subscribed = true;
            }
        }

        public void TearDown()
        {
        }

        void TryTimeBasedSave(float _timeDelay)
        {
            // A positive delay only schedules a save. Example: a PlayerOwned entity added at t=50
            // sets nextSave to 52, and the first tick after 52 saves. Each further addition pushes
            // the save later.
            if (_timeDelay > 0)
            {
                nextSave = UnityEngine.Time.time + _timeDelay;
                return;
            }
            if ((nextSave > 0 && UnityEngine.Time.time > nextSave) || (UnityEngine.Time.time - lastSave > 180))
            {
                // When Save returns false because saves are suppressed, nextSave is kept and the
                // save is retried on every tick.
                if (Save(contexts, _threaded: true))
                {
                    nextSave = 0;
                    lastSave = UnityEngine.Time.time;
                }
            }
        }

        static readonly object LOCK_OBJ = new object();
        /// <summary>
        /// LOCK_OBJ serializes snapshot building across callers. _force ignores SaveSuppressed
        /// entities.
        /// </summary>
        public static bool Save(Contexts _contexts, bool _force = false, bool _threaded = false)
        {
            lock (LOCK_OBJ)
            {
                if (!_force && _contexts.appState.GetGroup(AppStateMatcher.SaveSuppressed).count > 0) return false;

                UnityEngine.Debug.Log("Saving...");
                var s = new SaveGame()
                {
                    Data = new List<object[]>(),
                    GameMetaState = new List<object[]>()
                };

                if (!_contexts.gameMetaState.hasSaveGameInfo)
                {
                    // On the first save the start time is estimated as now minus the seconds since
                    // app start, and both flags start false.
                    _contexts.gameMetaState.SetSaveGameInfo(
                        DateTimeOffset.Now - TimeSpan.FromSeconds(UnityEngine.Time.realtimeSinceStartup),
                        3,
                        UnityEngine.Application.version,
                        false,
                        false);
                }

                // Dm is sticky: once any save records dungeon-master mode, later saves keep it.
                _contexts.gameMetaState.saveGameInfo.Dm = _contexts.gameMetaState.saveGameInfo.Dm || _contexts.appState.isDungeonMaster;

                // The snapshot arrays hold the live component objects, not copies.
                foreach (var entity in _contexts.game.GetEntities())
                {
                    //Add entity (list of components)
                    s.Data.Add(entity.GetComponents().Where(_a => !(_a is View)).Cast<object>().ToArray());
                }

                foreach (var gameMetaStateEntity in _contexts.gameMetaState.GetEntities())
                {
                    s.GameMetaState.Add(gameMetaStateEntity.GetComponents().Where(_a => !(_a is View)).Cast<object>().ToArray());
                }

                // GameLoadSystem.Reload migrates only saves whose Version is below 6.
                s.Version = 6;
                s.AppVersion = UnityEngine.Application.version;
                s.WallTime = DateTimeOffset.Now;

                if (_threaded)
                {
                    // The freeze flag is raised before the thread starts and is cleared only by
                    // the write thread's queued callback.
                    _contexts.appState.isFreezeSimForSaving = true;
                    GC.Collect();
                    new Thread(() => { SaveTheGame(_contexts, s, true); }).Start();
                }
                else
                {
                    SaveTheGame(_contexts, s, false);
                }

                return true;
            }
        }

        static readonly object WRITE_LOCK_OBJ = new object();
        static void SaveTheGame(Contexts _contexts, SaveGame _saveGame, bool _isThread)
        {
            // WRITE_LOCK_OBJ lets only one write run at a time. The event is queued through the
            // dispatcher because it creates entities in the contexts.
            lock (WRITE_LOCK_OBJ)
            {
                var compressedSaveData = SaveGameTools.Save(_saveGame, _isThread);
                UnityMainThreadDispatcher.Enqueue(() =>
                {
                    _contexts.appState.isFreezeSimForSaving = false;
                    //Send event after the data is actually saved:
                    _contexts.gameEvents.CreateEntity().AddGameSavedEvent(compressedSaveData, _saveGame);
                });
            }
        }

        static void BinaryCloneTest(SaveGame s)
        {
            // Times a DeepCloner copy of the save, then logs whether the original and the clone
            // serialize to identical JSON.
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            var clone = DeepCloner.Clone(s);
            stopWatch.Stop();
            Debug.Log("Binary clone time: " + stopWatch.ElapsedMilliseconds);
            var json = SaveGameTools.MakeJson(s, true);
            var json2 = SaveGameTools.MakeJson(clone, true);
            Debug.Log("A == B: " + (json == json2));
        }
    }

    [GameEvents]
    public class GameSavedEvent : IComponent
    {
        /// <summary>
        /// SaveData is the compressed Base64 string returned by SaveGameTools.Save, and InputData
        /// is the SaveGame it was built from.
        /// </summary>
        public string SaveData;
        public SaveGame InputData;
    }
}
