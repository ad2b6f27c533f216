using System;
using System.Collections;
using Code.Features;
using Code.Features.LoadSave;
using Code.UI;
using UnityEngine;

namespace Code
{
    /// <summary>
    /// Starts the game in scene 1: loads the balance data, creates the systems on the shared
    /// contexts and runs them every frame.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        private Contexts contexts;
        private Entitas.Systems systems;
        private DateTimeOffset suspendedAt;

        private void Awake()
        {
            // A restart loads scene 0 again, so the contexts of the run before are dropped here.
            Contexts.sharedInstance = new Contexts();
            contexts = Contexts.sharedInstance;
            BalanceTools.Deserialize(Resources.Load<TextAsset>(Res.Names.BalanceData.ToString()).text);
        }

        /// <summary>
        /// The systems are set up before the other behaviours of the scene start, and the loading
        /// state is kept over one frame, so the loading screen shows on the scene's first frame.
        /// </summary>
        private IEnumerator Start()
        {
            contexts.appState.isLoading = true;
            contexts.gameEvents.GetGroup(GameEventsMatcher.GameLoadedEvent).OnEntityAdded +=
                (_group, _entity, _index, _component) => CreateTimeLeap(_entity.gameLoadedEvent.RealtimeSecondsSinceSave);
            contexts.gameEvents.GetGroup(GameEventsMatcher.WipeGameEvent).OnEntityAdded +=
                (_group, _entity, _index, _component) => SaveGameTools.WipeSaveAndRestart(contexts);

            systems = SystemSetup.CreateSystems(contexts, false, true);
            Run(systems.Initialize);
            yield return null;
            contexts.appState.isLoading = false;
        }

        private void Update()
        {
            if (systems == null)
            {
                return;
            }

            if (contexts.game.hasCurrentTime)
            {
                contexts.game.ReplaceCurrentTime(contexts.game.currentTime.Time + Time.deltaTime);
            }

            contexts.gameEvents.CreateEntity().AddTickEvent(Time.deltaTime);
            Run(() =>
            {
                systems.Execute();
                systems.Cleanup();
            });
        }

        private void OnApplicationPause(bool _paused)
        {
            contexts.appState.isAppSuspended = _paused;
            if (_paused)
            {
                suspendedAt = DateTimeOffset.Now;
            }
            // Unity also sends false once at start, before any pause: no time passed then.
            else if (suspendedAt != default(DateTimeOffset))
            {
                CreateTimeLeap((DateTimeOffset.Now - suspendedAt).TotalSeconds);
            }
        }

        private void OnApplicationQuit()
        {
            TearDown();
        }

        private void OnDestroy()
        {
            TearDown();
        }

        private void TearDown()
        {
            if (systems == null)
            {
                return;
            }

            var tornDown = systems;
            systems = null;
            tornDown.TearDown();
        }

        /// <summary>
        /// The leap is stamped with the current game time, so it counts as fresh when the
        /// fast-forward system picks it up.
        /// </summary>
        private void CreateTimeLeap(double _seconds)
        {
            var leap = contexts.gameEvents.CreateEntity();
            var now = contexts.game.hasCurrentTime ? contexts.game.currentTime.Time : 0f;
            // The stamp goes first: adding the leap can run the fast-forward at once.
            leap.AddTimestamp(now, 0, now);
            leap.AddTimeLeapEvent(_seconds);
        }

        /// <summary>
        /// An exception in the systems stops them and shows the crash panel.
        /// </summary>
        private void Run(Action _step)
        {
            try
            {
                _step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                systems = null;
                var crashView = FindObjectOfType<CrashUiView>(true);
                if (crashView != null)
                {
                    crashView.gameObject.SetActive(true);
                }
            }
        }
    }
}
