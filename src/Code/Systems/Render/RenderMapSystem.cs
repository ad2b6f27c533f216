using System.Collections.Generic;
using Code.Features;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Builds the hex map view whenever the game gets a new terrain entity grid (new game, load,
    /// reset): one HexCell3D from Resources "HexCellPrefab3D" per map cell under "TerrainRoot",
    /// placed by the terrain map, and the render grid that the other render systems and the
    /// input use. Cells of an earlier build are destroyed.
    /// </summary>
    public class RenderMapSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;
        private GameObject root;
        private HexCell3D prefab;

        public RenderMapSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        public void Initialize()
        {
            // Created when missing, as later systems look the root up by name.
            root = GameObject.Find("TerrainRoot") ?? new GameObject("TerrainRoot");
            prefab = Resources.Load<HexCell3D>(Res.Names.HexCellPrefab3D.ToString());
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.TerrainEntityGrid, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return _entity.hasTerrainEntityGrid;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            var game = contexts.game;
            if (!game.hasTerrainData || !game.hasTerrainEntityGrid)
            {
                return;
            }

            var render = contexts.render;
            if (render.hasTerrainRenderGrid)
            {
                foreach (var pair in render.terrainRenderGrid.Grid)
                {
                    if (pair.cell)
                    {
                        Object.Destroy(pair.cell.gameObject);
                    }
                }
            }

            if (!render.hasTerrainMap)
            {
                render.SetTerrainMap(new GridMap<GridPoint2>());
            }

            var map = render.terrainMap.Map;
            var entities = game.terrainEntityGrid.Grid;
            var grid = new Grid2<HexCell3D>(CreateStorage(game.terrainData.Radius));
            foreach (var point in grid.Points)
            {
                var cell = Object.Instantiate(prefab, root.transform);
                cell.transform.position = map.GridToWorld(point);
                cell.GridPos = point;
                cell.RememberPosition();

                var entity = entities[point];
                cell.SetCellEntity(entity);
                if (entity != null)
                {
                    cell.SetType(entity.isHidden || !entity.hasTerrain ? TerrainType.Count : entity.terrain.Type);
                    cell.SetBuilding(entity.hasBuilding ? entity.building.Data : BuildingType.Count);
                }

                grid[point] = cell;
            }

            render.ReplaceTerrainRenderGrid(grid);
        }

        /// <summary>
        /// The same hexagon storage as the game grids: radius 20 spans (-19,-19) with size 39x39.
        /// </summary>
        private static IExplicitShape<GridPoint2> CreateStorage(int _radius)
        {
            var bounds = new GridRect(new GridPoint2(1 - _radius, 1 - _radius), new GridPoint2(2 * _radius - 1, 2 * _radius - 1));
            return ImplicitShape.Hexagon(_radius).ToExplicit(bounds);
        }
    }
}
