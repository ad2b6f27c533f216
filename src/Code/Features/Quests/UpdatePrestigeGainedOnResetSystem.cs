/*
 * Recomputes the preview of prestige gained on the next reset whenever any game entity gains or
 * loses its player-owned flag. The result is pushed to the unique view-model component, so
 * listening views refresh.
 */
using System.Collections.Generic;
using Entitas;
using Gamelogic.Grids2;

namespace Code.Features.Quests
{
    public class UpdatePrestigeGainedOnResetSystem
        : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        readonly Contexts contexts;

        public UpdatePrestigeGainedOnResetSystem(Contexts _contexts)
            : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
        }

        protected override Collector<GameEntity> GetTrigger(
            IContext<GameEntity> _context)
        {
            return _context.CreateCollector(
                GameMatcher.PlayerOwned.AddedOrRemoved());
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            // Fills the existing view-model component in place. This relies on
            // CreatePrestigeSystem having created it.
            BalanceTools.ComputePrestigeGainedOnReset(
                contexts,
                contexts.viewModel.prestigeGainedOnReset);

            // Replacing the component with the same object raises the group events that
            // ResetGameUiView and PrestigeView subscribe to. Mutating it in place alone raises
            // none.
            contexts.viewModel.prestigeGainedOnResetEntity.ReplacePrestigeGainedOnReset(
                contexts.viewModel.prestigeGainedOnReset);
        }
    }
}
