using Code.Features;
using Code.Tools;
using Entitas;

namespace Code.Systems.Input
{
    /// <summary>
    /// Sets the unique IsDestroyCommandExecutable flag while the selected cell holds an owned
    /// building that DestroyBuildingInputCommandProcessor would act on: never a permanent map
    /// building, and a Settlement only while more than two cells are owned. Rechecked each frame;
    /// the flag setter only acts on a change.
    /// </summary>
    public class UpdateDestroyCommandExecutableSystem : IExecuteSystem
    {
        private readonly Contexts contexts;
        private readonly IGroup<GameEntity> ownedCells;

        public UpdateDestroyCommandExecutableSystem(Contexts _contexts)
        {
            contexts = _contexts;
            ownedCells = _contexts.game.GetGroup(GameMatcher.PlayerOwned);
        }

        public void Execute()
        {
            var cell = contexts.GetSelectedCellEntity();
            var executable = cell != null
                             && cell.isPlayerOwned
                             && cell.hasBuilding
                             && !GameRules.IsPermanentMapBuilding(cell.building.Data)
                             && (cell.building.Data != BuildingType.Settlement || ownedCells.count > 2);
            contexts.input.isIsDestroyCommandExecutable = executable;
        }
    }
}
