/*
 * Switches hex cell GameObjects on and off according to whether the main camera can see them,
 * using a Unity CullingGroup. Each time the render context's terrain render grid is added, Execute
 * disposes the previous culling group and walks a lattice of super-hex centres out from the
 * origin. It puts one bounding sphere at each centre and subscribes OnStateChanged. A sphere
 * stands for its centre cell plus the neighbours, so each visibility event toggles up to seven
 * cells together. Initialize must run first, because it finds TerrainRoot for the coroutine and
 * fills the offset table the walk uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Code.Tools;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Entitas;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Render {
    
    public class CullHexCellSystem : ReactiveSystem<RenderEntity>, IInitializeSystem, ITearDownSystem {
        readonly Contexts contexts;
        

        CullingGroup cullingGroup ;
        
        /// <summary>
        /// Six lattice steps from one super-hex centre to the next, in the layout sketched in
        /// Initialize.
        /// </summary>
        GridPoint2[] superHexNeighs;
        BoundingSphere[] boundingSpheres;
        /// <summary>
        /// Kept in fields so the culling callback and the coroutine can map sphere positions back
        /// to cells after Execute returns.
        /// </summary>
        GridMap<GridPoint2> renderMap;
        Grid2< HexCell3D> renderGrid;
        GameObject terrainRoot;
        CoroutineHost coroutineHost;

        public CullHexCellSystem(Contexts _contexts) : base(_contexts.render) {
           contexts = _contexts;
         
        }

        protected override bool Filter(RenderEntity _entity) {
            return true;
        }
        
        public void Initialize() {
            terrainRoot = GameObject.Find("TerrainRoot");
            coroutineHost = terrainRoot.EnsureComponent<CoroutineHost>();
            superHexNeighs = new[] {
                new GridPoint2(3,-2), //        o
                new GridPoint2(1,-3),//         o, o
                new GridPoint2(-2,-1),//      o, X, o
                new GridPoint2(-3,2),//        o, o
                new GridPoint2(-1, 3),//       o
                new GridPoint2(2, 1),
        };
        }

        public void TearDown() {
            // The culling group holds unmanaged state and is released on teardown.
            if(cullingGroup!=null)
                cullingGroup.Dispose();
        }

        protected override void Execute(List<RenderEntity> _entities) {
            // The old group is disposed before a new one is built, so its spheres and callback
            // stop firing.
            if(cullingGroup!=null)
                cullingGroup.Dispose();

            if (!contexts.render.hasTerrainRenderGrid) {
                return;
            }
            
            renderGrid = contexts.render.terrainRenderGrid.Grid;
            renderMap = contexts.render.terrainMap.Map;
            
            // Collects the super-hex centres found by the walk; it also stops the recursion from
            // revisiting points.
            var doneQueue = new HashSet<GridPoint2>();
            
            WalkNeighbours(renderGrid,renderMap, GridPoint2.Zero,doneQueue);                        
            
            // Each sphere sits 4 units above its centre cell's world position with radius 6; its
            // array index is the index that culling events and queries report.
            boundingSpheres = doneQueue.Select(a=>new BoundingSphere(renderMap.GridToWorld(a)+new Vector3(0,4,0),6)).ToArray();
            cullingGroup = new CullingGroup();
            cullingGroup.targetCamera = Camera.main;
            cullingGroup.SetBoundingSpheres(boundingSpheres);
            cullingGroup.SetBoundingSphereCount(boundingSpheres.Length);
            cullingGroup.onStateChanged += OnStateChanged;
            
            // doesnt work properly at the beginning, manually check after 2 frames
            coroutineHost.StartCoroutine(WaitAFrameAndCheck());
        }
        
        IEnumerator WaitAFrameAndCheck()
        {
            // Two yields wait two frames. QueryIndices(true, ...) then returns only the visible
            // spheres, and those cells are shown; spheres reported as not visible are left alone.
            yield return null;
            yield return null;
            var resultIndices = new int[boundingSpheres.Length];
            var numResults = cullingGroup.QueryIndices(true, resultIndices, 0);
                
            for (var i = 0; i < numResults; i++)
            {
                // Converting the sphere position back to the grid and rounding recovers the centre
                // cell it was built from.
                var gridPoint = renderMap.WorldToGrid(boundingSpheres[resultIndices[i]].position).ToGridPoint2Round();
                HandleVisibilityChange(gridPoint, true);
            }
        }

        void OnStateChanged(CullingGroupEvent _sphere) {
            GridPoint2 gridPoint= renderMap.WorldToGrid(boundingSpheres[_sphere.index].position).ToGridPoint2Round();
            var isVisible = _sphere.isVisible;
            HandleVisibilityChange(gridPoint,isVisible);
        }

        void HandleVisibilityChange(GridPoint2 _gridPoint,bool _isVisible) {
            // A centre stands for itself and its neighbours, so all of them change together.
            foreach (var n in GridExt.SELF_AND_NEIGHBOURS) {
                var gridP = _gridPoint + n;
                // Centres just off the grid are included by the walk, so some neighbour points may
                // not exist in the grid.
                if (!renderGrid.Contains(gridP)) {
                    continue;
                }
                
                var hGO = renderGrid[gridP];
                // The GameObject is toggled and the cell is also told, so it can react to the
                // change itself.
                hGO.gameObject.SetActive(_isVisible);
                hGO.VisibilityChanged(_isVisible);
            }
        }


        /// <summary>
        /// walk through all super hex neighbours recursively, collect those inside the grid or next to it
        /// </summary>
        /// <param name="_grid">grid</param>
        /// <param name="_map">grid map</param>
        /// <param name="_origin">current grid point</param>
        /// <param name="_done">hashset of done gridpoints</param>
        void WalkNeighbours(Grid2<HexCell3D> _grid, GridMap<GridPoint2> _map, GridPoint2 _origin,HashSet<GridPoint2> _done) {
            // Off-grid centres are kept only when a neighbour lies on the grid, so border cells
            // still have a sphere. They are recorded but not recursed from, which makes the walk
            // stop at the edge.
            foreach (var n in superHexNeighs) {
                var g = _origin + n;
                if (_done.Contains(g)) {
                    continue;
                }
                
                if (!_grid.Contains(g)) {
                    bool containsNeigh = false;
                    foreach (var n2 in GridExt.NEIGHBOURS) {
                        if (_grid.Contains(g + n2)) {
                            containsNeigh = true;
                            break;
                        }
                    }

                    if (!containsNeigh) {
                        continue;
                    }
                    
                }
                
                _done.Add(g);
                if (_grid.Contains(g)) {
                    WalkNeighbours(_grid,_map, g, _done);
                }
            }
        }

        protected override Collector<RenderEntity> GetTrigger(IContext<RenderEntity> _context) {
            // The collector fires when the terrain render grid component is added, which rebuilds
            // the culling set for the new grid.
            return _context.CreateCollector(RenderMatcher.TerrainRenderGrid);
        }
    }
}
