/*
 * Any add, remove or update in the watched groups only sets a dirty flag; Execute then rebuilds
 * the whole per-type state map, at most once per frame, and only while dirty or while the
 * component is missing. Each type goes through Evaluate, which starts from the GameRules state and
 * strips the run flags for content locks and unaffordable costs. The new map is compared with the
 * current component before it is replaced, so listeners on the component only see real changes.
 * The handlers exist only after Initialize, and the flag starts dirty, so the first Execute always
 * builds the component.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Input
{
    /// <summary>
    /// Keeps the unique IsBuildCommandExecutable in step with the selected cell: for every
    /// building type the rule state of GameRules, with the run flags (Executable,
    /// UpgradeExecutable) kept only while the build or the selected upgrade amount is affordable
    /// from global storage and the type is not content locked. Without a selection every type is
    /// NotAllowed. The component is replaced only when something in it changed.
    /// </summary>
    public class UpdateConstructionCommandExecutableSystem : IInitializeSystem, IExecuteSystem
    {
        private const IsBuildCommandExecutable.State RUN_FLAGS =
            IsBuildCommandExecutable.State.Executable | IsBuildCommandExecutable.State.UpgradeExecutable;

        private readonly Contexts contexts;
        /// <summary>
        /// Cleared at the start of each rebuild and set again by any watched group event.
        /// </summary>
        private bool isDirty = true;

        public UpdateConstructionCommandExecutableSystem(Contexts _contexts)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            // Several changes in one frame only mark the state dirty, so they cost one rebuild on
            // the next Execute.
            Watch(contexts.input.GetGroup(InputMatcher.SelectedGridCell));
            Watch(contexts.input.GetGroup(InputMatcher.SelectedUpgradeAmount));
            Watch(contexts.input.GetGroup(InputMatcher.RestrictBuildInput));
            Watch(contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceTable, GameMatcher.GlobalResourceProvider)));
            Watch(contexts.game.GetGroup(GameMatcher.Building));
            Watch(contexts.game.GetGroup(GameMatcher.Level));
            Watch(contexts.game.GetGroup(GameMatcher.Construction));
            Watch(contexts.game.GetGroup(GameMatcher.PlayerOwned));
            Watch(contexts.game.GetGroup(GameMatcher.LockState));
            Watch(contexts.game.GetGroup(GameMatcher.Hidden));
            Watch(contexts.gameMetaState.GetGroup(GameMetaStateMatcher.ContentLockState));
            Watch(contexts.viewModel.GetGroup(ViewModelMatcher.TotalAvailableResources));
        }

        public void Execute()
        {
            // A missing component forces a rebuild even when nothing is dirty, for example after
            // it was removed elsewhere.
            if (!isDirty && contexts.input.hasIsBuildCommandExecutable)
            {
                return;
            }

            // Cleared before evaluating, so a group event raised during this rebuild leaves the
            // flag set for the next frame instead of being lost.
            isDirty = false;
            var cell = contexts.GetSelectedCellEntity();
            var amount = contexts.input.hasSelectedUpgradeAmount ? contexts.input.selectedUpgradeAmount.Amount : 1;
            // A new dictionary on each rebuild: the component keeps the old instance, so IsSame
            // compares against the previous map and not against this one.
            var states = new Dictionary<BuildingType, IsBuildCommandExecutable.State>();
            foreach (var type in BuildingTypeIter.Types)
            {
                states[type] = cell == null || type == BuildingType.None
                    ? IsBuildCommandExecutable.State.NotAllowed
                    : Evaluate(cell, type, amount);
            }

            if (contexts.input.hasIsBuildCommandExecutable && IsSame(contexts.input.isBuildCommandExecutable, states, amount))
            {
                return;
            }

            contexts.input.ReplaceIsBuildCommandExecutable(states, amount);
        }

        private IsBuildCommandExecutable.State Evaluate(GameEntity _cell, BuildingType _type, int _amount)
        {
            var state = GameRules.IsBuildingAllowed(contexts, _cell, _type);
            // Neither run flag is set, so the cost check cannot change anything.
            if ((state & RUN_FLAGS) == 0)
            {
                return state;
            }

            if ((state & IsBuildCommandExecutable.State.ContentLocked) != 0)
            {
                // A content-locked type keeps its other flags, loses both run flags and skips the
                // cost check.
                return state & ~RUN_FLAGS;
            }

            // Same pricing as BuildInputCommandProcessor: a first build is one level, an upgrade
            // the selected amount, with int.MaxValue meaning as many levels as can be afforded.
            var nextLevel = _cell.DetermineNextLevel(_type);
            var levels = 1;
            // Example: nextLevel 1 is a first build and costs one level whatever the amount;
            // nextLevel 3 with amount 5 costs five levels from level 3.
            if (nextLevel > 1)
            {
                levels = _amount;
                if (levels == int.MaxValue)
                {
                    // Max keeps at least one level when none is affordable, so the flags then
                    // reflect the cost of a single level.
                    levels = contexts.viewModel.hasTotalAvailableResources
                        ? System.Math.Max(1, BalanceTools.DetermineMaxupgradePossible(_type, nextLevel - 1, contexts))
                        : 1;
                }
            }

            // The cost is a per-thread buffer that the next BuildCost overwrites; it is read at
            // once by CanPayFromGlobal.
            var cost = EconomyUtils.BuildCost(_cell, _type, nextLevel, levels, contexts);
            if (!EconomyUtils.CanPayFromGlobal(contexts.game, cost))
            {
                state &= ~RUN_FLAGS;
            }

            return state;
        }

        private static bool IsSame(IsBuildCommandExecutable _current, Dictionary<BuildingType, IsBuildCommandExecutable.State> _states, int _amount)
        {
            // A different amount alone counts as a change, since the component stores the amount
            // as well.
            if (_current.Amount != _amount || _current.IsExecutable == null || _current.IsExecutable.Count != _states.Count)
            {
                return false;
            }

            foreach (var pair in _states)
            {
                IsBuildCommandExecutable.State state;
                // With equal counts, a match for every key means the two maps are equal.
                if (!_current.IsExecutable.TryGetValue(pair.Key, out state) || state != pair.Value)
                {
                    return false;
                }
            }

            return true;
        }

        private void Watch<TEntity>(IGroup<TEntity> _group) where TEntity : Entity
        {
            // The handlers ignore their arguments, so any event on any watched entity marks the
            // state dirty.
            _group.OnEntityAdded += (_g, _e, _i, _c) => isDirty = true;
            _group.OnEntityRemoved += (_g, _e, _i, _c) => isDirty = true;
            _group.OnEntityUpdated += (_g, _e, _i, _p, _n) => isDirty = true;
        }
    }
}
