/*
 * Declares the meta-state prestige total, the view-model breakdown of prestige gained on reset,
 * and the reset event flag. It also defines the system that adds the computed gain to the total
 * whenever a reset event is added. ExecuteGameResetSystem reacts to the same event and rebuilds
 * the world.
 */
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;

namespace Code.Features
{
#pragma warning disable 0649

    [GameMetaState]
    [Unique]
    public class PrestigeComponent : IComponent
    {
        public double Value;
    }

    [ViewModel]
    [Unique]
    public class PrestigeGainedOnResetComponent : IComponent
    {
        /// <summary>
        /// Sum of the gain that ApplyPrestigeOnResetSystem adds to the prestige total on reset, and
        /// that views show as the preview.
        /// </summary>
        public double Total;
        public double FromLand;
        public int LandCount;
        public double ShrineFactor;
        public double ShrineCount;
        public double TowerFactor;
        public double TowerCount;
    }

    [GameEvents]
    public class ResetGameEvent : IComponent
    {
    }

    public class ApplyPrestigeOnResetSystem
        : ReactiveSystem<GameEventsEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        public ApplyPrestigeOnResetSystem(Contexts _contexts)
            : base(_contexts.gameEvents)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<GameEventsEntity> GetTrigger(
            IContext<GameEventsEntity> _context)
        {
            return _context.CreateCollector(
                GameEventsMatcher.ResetGameEvent.Added());
        }

        protected override bool Filter(GameEventsEntity _entity)
        {
            return true;
        }

        protected override void Execute(System.Collections.Generic.List<GameEventsEntity> _entities)
        {
            // A fresh component is used, so the shown preview is not mutated here.
            var info = new PrestigeGainedOnResetComponent();
            BalanceTools.ComputePrestigeGainedOnReset(contexts, info);

            // The gain is added to the existing total, so prestige 10 with a Total of 2.5 becomes
            // 12.5. The prestige component must already exist.
            contexts.gameMetaState.ReplacePrestige(
                contexts.gameMetaState.prestige.Value + info.Total);
        }
    }

#pragma warning restore 0649
}
