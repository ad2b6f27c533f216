/*
 * Computes and renders a per-cell height map for the hex terrain. UpdateCellElevationCacheSystem
 * reacts to lock-state changes: it seeds the cache when it is empty and recomputes each changed
 * cell. It then propagates outward from the highest pending cells, so locked cells sit FALLOFF
 * below their highest neighbour, clamped at MIN_HEIGHT. The result is stored as the unique
 * CellElevationCache component in the render context, and replacing it triggers
 * RenderCellElevationSystem to apply the heights to the 3D cells. A new terrain entity grid
 * removes the cache, so the next run rebuilds it from scratch.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Systems;
using Code.Systems.Render;
using Code.Tools;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    [Render]
    [Unique]
    public class CellElevationCache : IComponent
    {
        /// <summary>
        /// Height per grid point. The update system edits this dictionary in place and passes the
        /// same instance back through ReplaceCellElevationCache.
        /// </summary>
        public Dictionary<GridPoint2, float> Data;
    }

    /// <summary>
    /// Pushes the whole cached height map to the 3D cells whenever the cache component is added or
    /// replaced; every entry is reapplied, not only the changed ones.
    /// </summary>
    public class RenderCellElevationSystem : ReactiveSystem<RenderEntity>
    {
        private readonly Contexts contexts;

        private GameObject root;

        private CellLevelView prefab;

        public RenderCellElevationSystem(Contexts _contexts) : base(_contexts.render)
        {
            contexts = _contexts;
        }

        protected override bool Filter(RenderEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<RenderEntity> _entities)
        {
            var render = contexts.render;
            Grid2<HexCell3D> grid = render.terrainRenderGrid.Grid;
            Dictionary<GridPoint2, float> cache = render.cellElevationCache.Data;

            foreach (var pair in cache)
            {
                var hexCell3D = grid[pair.Key];
                // Unity's object bool check skips grid slots whose cell is missing or destroyed.
                if (!hexCell3D)
                {
                    continue;
                }

                hexCell3D.SetHeight(pair.Value);
            }
        }

        protected override Collector<RenderEntity> GetTrigger(IContext<RenderEntity> _context) =>
            _context.CreateCollector(RenderMatcher.CellElevationCache, GroupEvent.Added);
    }

    public class UpdateCellElevationCacheSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;

        private GameObject root;

        private CellLevelView prefab;

        /// <summary>
        /// Drop from a locked cell's highest neighbour to the cell itself.
        /// </summary>
        private const float FALLOFF = 3.0f;

        private const float START_HEIGHT = 0;

        public const float UNLOCKABLE_HEIGHT = -0.7f;

        /// <summary>
        /// Floor for locked cells. With FALLOFF 3 and neighbour heights at or below 0, a locked
        /// cell always clamps here: 0 - 3 = -3 becomes -1.65.
        /// </summary>
        private const float MIN_HEIGHT = -1.65f;

        public UpdateCellElevationCacheSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        /// <summary>
        /// A new terrain entity grid invalidates the cache; removing it makes the next Execute
        /// reseed every terrain point.
        /// </summary>
        public void Initialize()
        {
            var group = contexts.game.GetGroup(GameMatcher.TerrainEntityGrid);
            group.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                if (contexts.render.hasCellElevationCache)
                {
                    contexts.render.RemoveCellElevationCache();
                }
            };
        }

        protected override bool Filter(GameEntity _entity)
        {
            // Lock-state changes on disabled cells are ignored.
            return _entity.isEnabled;
        }

        private static bool AlwaysOnTop(GameEntity _entity)
        {
            // PortalTower cells stay at height 0 whatever their lock state, and propagation never
            // lowers them.
            return _entity.hasBuilding && _entity.building.Data == BuildingType.PortalTower;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            Grid2<GameEntity> grid = contexts.game.terrainEntityGrid.Grid;

            bool changed = false;

            // Reuses the existing dictionary when there is one, so the edits below go straight
            // into the component's data; a fresh one is used after the cache was removed.
            Dictionary<GridPoint2, float> cache = contexts.render.hasCellElevationCache
                ? contexts.render.cellElevationCache.Data
                : new Dictionary<GridPoint2, float>();

            var check = new HashSet<GridPoint2>();

            // An empty cache means a first run or a reset grid; every terrain point is seeded so
            // the neighbour lookups below find a value instead of throwing.
            if (cache.Count == 0)
            {
                changed = true;
                foreach (var point in contexts.game.terrainData.Data.Points)
                {
                    var entity = grid[point];
                    if (!entity.hasLockState || AlwaysOnTop(entity))
                    {
                        cache[point] = 0.0f;
                    }
                    else if (entity.IsUnlockable())
                    {
                        cache[point] = UNLOCKABLE_HEIGHT;
                    }
                    else
                    {
                        // Locked cells are seeded at -100, below the MIN_HEIGHT floor.
                        cache[point] = -100f;
                    }
                }
            }

            foreach (var pair in cache)
            {
                if (pair.Value > 0f)
                {
                    check.Add(pair.Key);
                }
            }

            // Each collected cell is recomputed: 0 by default, UNLOCKABLE_HEIGHT if it is
            // unlockable, and if it is locked, FALLOFF below its highest in-grid neighbour.
            foreach (var entity in _entities)
            {
                GridPoint2 cellPos = entity.GetCellPosition();
                float height = 0;
                if (!AlwaysOnTop(entity))
                {
                    if (entity.IsUnlockable())
                    {
                        height = UNLOCKABLE_HEIGHT;
                    }

                    // Checked after IsUnlockable, so when both hold, the locked height overrides
                    // the unlockable one.
                    if (entity.IsLocked())
                    {
                        var max = 0f;

                        bool ContainsCheck(GridPoint2 a)
                        {
                            return grid.Contains(a);
                        }

                        float HeightSelector(GridPoint2 gridPoint2)
                        {
                            return cache[gridPoint2];
                        }

                        // DefaultIfEmpty keeps Max from throwing when no neighbour lies in the
                        // grid, and 0 is used instead. Example: neighbours at 0, -0.7 and -1.65
                        // give a max of 0, so the height is max(0 - 3, -1.65) = -1.65.
                        max = GridExt.NEIGHBOURS
                            .Select(delegate(GridPoint2 a) { return a + cellPos; })
                            .Where(ContainsCheck)
                            .Select(HeightSelector)
                            .DefaultIfEmpty(max)
                            .Max();
                        height = Mathf.Max(max - FALLOFF, MIN_HEIGHT);
                    }
                }

                // Only a real change queues the cell for propagation and forces the component to
                // be replaced.
                if (System.Math.Abs(height - cache[cellPos]) > Mathf.Epsilon)
                {
                    check.Add(cellPos);
                    cache[cellPos] = height;
                    changed = true;
                }
            }

            // Caps propagation at 100000 passes; reaching the cap logs an error and stops with the
            // cache only partly relaxed.
            var retryCount = 100000;
            while (check.Count > 0)
            {
                if ((retryCount--) == 0)
                {
                    Debug.LogError("endless");
                    break;
                }

                float MaxSelector(GridPoint2 a)
                {
                    return cache[a];
                }

                // Takes the highest pending cell first, so lower cells are derived from higher
                // cells that are already settled.
                var current = check.MaxBy(MaxSelector);
                foreach (var step in GridExt.NEIGHBOURS)
                {
                    var neighPos = step + current;
                    if (!grid.Contains(neighPos))
                    {
                        continue;
                    }

                    var neighbour = grid[neighPos];
                    // Only locked, non-portal neighbours take derived heights; all others keep
                    // their current value.
                    if (!neighbour.IsLocked() || AlwaysOnTop(neighbour))
                    {
                        continue;
                    }

                    bool ContainsCheck(GridPoint2 a)
                    {
                        return grid.Contains(a);
                    }

                    float HeightSelector(GridPoint2 gridPoint2)
                    {
                        return cache[gridPoint2];
                    }

                    // Same rule as for the collected cells, with 0 as the fallback when no
                    // neighbour is in the grid.
                    float neighHeight = GridExt.NEIGHBOURS
                        .Select(delegate(GridPoint2 a) { return a + neighPos; })
                        .Where(ContainsCheck)
                        .Select(HeightSelector)
                        .DefaultIfEmpty(0)
                        .Max();
                    float height = Mathf.Max(neighHeight - FALLOFF, MIN_HEIGHT);
                    // A changed neighbour is queued so its own neighbours are rechecked in turn.
                    if (System.Math.Abs(height - cache[neighPos]) > Mathf.Epsilon)
                    {
                        cache[neighPos] = height;
                        if (!check.Contains(neighPos))
                        {
                            check.Add(neighPos);
                        }

                        changed = true;
                    }
                }

                // Removed only after its neighbours are handled; it can be queued again later if a
                // neighbour's change alters its height.
                check.Remove(current);
            }

            // Replacing only on change avoids needless re-renders; a replacement fires the render
            // system's Added collector.
            if (changed)
            {
                contexts.render.ReplaceCellElevationCache(cache);
            }
        }

        /// <summary>
        /// Any cell gaining or losing a LockState component triggers a run.
        /// </summary>
        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context) =>
            _context.CreateCollector(Matcher<GameEntity>.AnyOf(GameMatcher.LockState), GroupEvent.AddedOrRemoved);
    }
}
