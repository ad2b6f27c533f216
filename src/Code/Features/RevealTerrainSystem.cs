/*
 * Uncovers hidden terrain around each cell as soon as it becomes player-owned, clearing the Hidden
 * flag on terrain entities reached by a spiral walk from that cell.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using JetBrains.Annotations;

namespace Code.Features
{
    [UsedImplicitly]
    public class RevealTerrainSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        public RevealTerrainSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }
        
        public void Initialize()
        {
        }

        
        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.AllOf(GameMatcher.PlayerOwned), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }
        
        protected override void Execute(List<GameEntity> _entities)
        {
            // Each newly owned cell reveals its own surroundings; overlapping areas are simply
            // visited again.
            foreach (var e in _entities)
            {
                var newCell = e.GetCellPosition();
                var terrainGrid = contexts.game.terrainEntityGrid.Grid;
                // The spiral runs over the terrain entity grid with argument 5; positions it
                // yields outside the grid are skipped below.
                var spiralIterator = PointyHexPoint.GetSpiralIterator(terrainGrid, newCell, 5);
                foreach (var pos in spiralIterator)
                {
                    if(!terrainGrid.Contains(pos)) continue;
                    var terrain = terrainGrid[pos];
                    // Only still-hidden cells are changed; terrain that is already revealed is
                    // left as it is.
                    if(!terrain.isHidden) continue;
                    terrain.isHidden = false;
                }
            }
        }
    }
}
