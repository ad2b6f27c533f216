/*
 * Rebuilds PossibleBuildLocationInfo whenever the chosen build type is set or cleared, sorting
 * every terrain entity by the state flags from GameRules.IsBuildingAllowed. Clearing the build
 * type removes the info instead. The results are stored as grid cell positions.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using Entitas;

namespace Code.Features
{
    public class UpdatePossibleBuildLocationInfoSystem : ReactiveSystem<ViewModelEntity>, ITearDownSystem
    {
        readonly Contexts contexts;

        public UpdatePossibleBuildLocationInfoSystem(Contexts _contexts) : base(_contexts.viewModel)
        {
            contexts = _contexts;
        }

        public void TearDown()
        {
        }

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
        {
            return _context.CreateCollector(ViewModelMatcher.SelectedBuildTypeForConstruction, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(ViewModelEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<ViewModelEntity> _entities)
        {
            foreach (var entity in _entities)
            {
                if (!entity.hasSelectedBuildTypeForConstruction)
                {
                    if (contexts.viewModel.hasPossibleBuildLocationInfo)
                    {
                        contexts.viewModel.RemovePossibleBuildLocationInfo();
                    }
                    continue;
                }

                var buildType = entity.selectedBuildTypeForConstruction.Type;
                var terrainEntities = contexts.game.GetGroup(GameMatcher.Terrain).GetEntities();

                // Candidates leave out any tile whose state has the NotAllowed or InvalidTerrain
                // bit; the three lists below are drawn only from these candidates.
                var candidates = terrainEntities.Where(t =>
                {
                    var state = GameRules.IsBuildingAllowed(contexts, t, buildType);
                    return (state & (IsBuildCommandExecutable.State.NotAllowed | IsBuildCommandExecutable.State.InvalidTerrain)) == 0;
                }).ToList();

                // A tile is possible when no construction is in progress and the Executable bit is
                // set.
                var possible = candidates.Where(t =>
                    !t.hasConstruction
                    && (GameRules.IsBuildingAllowed(contexts, t, buildType) & IsBuildCommandExecutable.State.Executable) != 0);

                // A tile is occupied when a construction is in progress, or when it holds another
                // building and lacks the Upgradable bit.
                var occupied = candidates.Where(t =>
                {
                    if (t.hasConstruction) return true;
                    var state = GameRules.IsBuildingAllowed(contexts, t, buildType);
                    return (state & IsBuildCommandExecutable.State.OccupiedWithOtherBuilding) != 0
                           && (state & IsBuildCommandExecutable.State.Upgradable) == 0;
                });

                // A tile is locked when the MissingSettlement bit is set. The lists can overlap: a
                // tile with both Executable and MissingSettlement appears in both the possible and
                // locked lists.
                var locked = candidates.Where(t =>
                    (GameRules.IsBuildingAllowed(contexts, t, buildType) & IsBuildCommandExecutable.State.MissingSettlement) != 0);

                // The three queries are lazy and run here, calling IsBuildingAllowed again for
                // each tile; the arguments follow the component's field order of possible, locked,
                // occupied.
                contexts.viewModel.ReplacePossibleBuildLocationInfo(
                    buildType,
                    possible.Select(GridEntityExt.GetCellPosition).ToList(),
                    locked.Select(GridEntityExt.GetCellPosition).ToList(),
                    occupied.Select(GridEntityExt.GetCellPosition).ToList());
            }
        }
    }
}
