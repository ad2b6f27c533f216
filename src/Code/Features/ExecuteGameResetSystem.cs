/*
 * Carries out a game reset when a reset event entity appears. It clears the selected cell and the
 * content lock and not-yet-seen meta state, and adds one to the reset counter. It then destroys
 * every game entity and rebuilds the simulation with tear-down, initialize and execute, while a
 * save-suppressing app-state entity exists. Afterwards it saves the game and zooms the camera to
 * the origin. Meta-state components other than those removed here, such as prestige, are not
 * destroyed.
 */
using System.Collections.Generic;
using Code.Features.LoadSave;
using Code.Lib;
using Entitas;
using UnityEngine;

namespace Code.Features
{
    public class ExecuteGameResetSystem
        : ReactiveSystem<GameEventsEntity>, IInitializeSystem
    {
        readonly FreezableFeature simulationSystems;
        readonly Contexts contexts;

        public ExecuteGameResetSystem(
            FreezableFeature _simulationSystems,
            Contexts _contexts)
            : base(_contexts.gameEvents)
        {
            simulationSystems = _simulationSystems;
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<GameEventsEntity> GetTrigger(
            IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(GameEventsMatcher.ResetGameEvent.Added());
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        /// <summary>
        /// The entity list is never read, so several reset events collected in one batch cause a
        /// single reset.
        /// </summary>
        protected override void Execute(List<GameEventsEntity> _entities)
        {
            if (contexts.input.hasSelectedGridCell)
            {
                contexts.input.RemoveSelectedGridCell();
            }

            if (contexts.gameMetaState.hasContentNotYetSeenState)
            {
                contexts.gameMetaState.RemoveContentNotYetSeenState();
            }

            if (contexts.gameMetaState.hasContentLockState)
            {
                contexts.gameMetaState.RemoveContentLockState();
            }

            // A missing counter counts as zero, so the first reset stores 1 and the third stores
            // 3.
            int resets = !contexts.gameMetaState.hasResets
                ? 0
                : contexts.gameMetaState.resets.Value;
            
            contexts.gameMetaState.ReplaceResets(resets+1);

            // this is like a scene reload, destroys all game entities
            foreach (var entity in contexts.game.GetEntities())
            {
                // Entities come from a GetEntities snapshot, so destroying them inside the loop
                // does not disturb the iteration.
                contexts.game.DestroyEntity(entity);
            }

            {
                // The marker entity lives only for the synchronous rebuild and is destroyed before
                // the explicit save below.
                var e = contexts.appState.CreateEntity();
                e.AddSaveSuppressed("Resetting");
                // teardown + init + execute is like an instant scene reload
                simulationSystems.TearDown();
                simulationSystems.Initialize();
                simulationSystems.Execute();
                contexts.appState.DestroyEntity(e);

                GameSaveSystem.Save(contexts, false, false);

                Singleton<CameraController>.Instance.ZoomToPos(Vector3.zero, 1);
            }
        }
    }
}
