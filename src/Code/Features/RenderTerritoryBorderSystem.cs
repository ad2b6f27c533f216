/*
 * Draws the outline of the player's territory as closed line loops whenever any cell gains or
 * loses player ownership. Each rebuild gathers every player-owned cell position, destroys the
 * previous lines, and starts a loop at each hex edge that faces a non-owned neighbour.
 * CreateBorderLoop follows that edge around the region until it returns to its start, recording
 * corner points. Edges already traced are remembered in handledSides, so each loop is drawn once.
 * Initialize must run before the first Execute because it locates the prototype LineRenderer and
 * the parent object for the lines.
 */
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    public class RenderTerritoryBorderSystem : ReactiveSystem<GameEntity>, IInitializeSystem, ITearDownSystem
    {
        private readonly Contexts contexts;
        private LineRenderer borderPrototype;
        private GameObject borderRoot;
        private readonly List<Vector3> linePoints;
        private readonly HashSet<GridPoint2> pointsInTerritory = new HashSet<GridPoint2>();
        private readonly HashSet<HexSide> handledSides = new HashSet<HexSide>();
        /// <summary>
        /// Identifies one edge of a hex cell. Side counts through GridExt.NEIGHBOURS_CLOCKWISE and
        /// also picks the corner in GridExt.HEX_POINTS.
        /// </summary>
        private struct HexSide
        {
            public GridPoint2 Pos;
            public int Side;
        }
        
        public RenderTerritoryBorderSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
            linePoints = new List<Vector3>(256);
        }

        
        public void Initialize()
        {
            borderRoot = GameObject.Find("BorderRoot");
            if (!borderPrototype)
            {
                var proto = GameObject.Find("BorderRoot/BorderPrototype");
                borderPrototype = proto.GetComponent<LineRenderer>();
                borderPrototype.useWorldSpace = true;
                borderPrototype.transform.SetParent(borderRoot.transform);
                borderPrototype.transform.ResetLocal();
                borderPrototype.gameObject.SetActive(false);
            }

            // Generated lines go under a fresh child, so DestroyChildren on each rebuild removes
            // only them and leaves the hidden prototype alone.
            var subroot = new GameObject("Subroot");
            subroot.transform.SetParent(borderRoot.transform);
            subroot.transform.ResetLocal();
            borderRoot = subroot;
        }
        
        
        public void TearDown()
        {
            
        }
        

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(GameMatcher.PlayerOwned, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            // The collected entities are ignored; the whole border is rebuilt from the current
            // PlayerOwned group.
            RenderLine();
        }

        private void RenderLine()
        {
            var cells = contexts.game.GetGroup(GameMatcher.PlayerOwned).GetEntities();

            pointsInTerritory.Clear();
            foreach (var cell in cells)
            {
                pointsInTerritory.Add(cell.GetCellPosition());
            }

            handledSides.Clear();
            borderRoot.transform.DestroyChildren();
            var current = new HexSide {Side = -1, Pos = GridPoint2.Zero};
            foreach (var point in pointsInTerritory)
            {
                var side = 0;
                foreach (var neighbour in GridExt.NEIGHBOURS_CLOCKWISE)
                {
                    // An owned neighbour means this side is interior; the counter still advances
                    // so side stays aligned with the direction index.
                    if (pointsInTerritory.Contains(point + neighbour))
                    {
                        side++;
                        continue;
                    }
                    current.Pos = point;
                    current.Side = side;
                    CreateBorderLoop(current);
                    side++;
                }
            }
        }
        
        private void CreateBorderLoop(HexSide _start)
        {
            if (_start.Side == -1)
                return;
            // Sides traced by an earlier loop are skipped, so one border is not drawn twice from
            // different starting edges.
            if (handledSides.Contains(_start))
                return;
            linePoints.Clear();
            var current = _start;
            int iterate = 100000;
            while (iterate-- > 0)
            {
                // Records the corner for this side, lowered by 0.18 on the y axis.
                var start = Contexts.sharedInstance.render.terrainMap.Map.GridToWorld(current.Pos)
                    + GridExt.HEX_POINTS[current.Side].To3DXZ();
                var wcur = start;
                linePoints.Add(wcur + new Vector3(0, -0.18f));
                
                handledSides.Add(current);
                var outsideSide = (current.Side + 1) % 6;
                var outsideGrid = current.Pos + GridExt.NEIGHBOURS_CLOCKWISE[outsideSide];
                // This flag is true when the neighbour across the next side is owned.
                bool outside = pointsInTerritory.Contains(outsideGrid);
                if (!outside)
                {
                    //back at the start
                    if (_start.Pos == current.Pos && _start.Side == outsideSide)
                        break;
                    // The neighbour is not owned, so the border continues along the next side of
                    // the same cell.
                    current.Side = outsideSide;
                    continue;
                }

                var next = outsideGrid;
                // The neighbour is owned, so the walk crosses into it and resumes on side
                // (outsideSide + 4) % 6; for example, outsideSide 3 gives side 1.
                var nextSide = (outsideSide + 4) % 6;
                if (_start.Pos == next && _start.Side == nextSide)
                    break;
                current.Pos = next;
                current.Side = nextSide;
            }
            
            if(iterate == 0)
                Debug.LogError("That looked endless");

            // Repeating the first point closes the loop visually.
            linePoints.Add(linePoints[0]);
            var lineRenderer = Object.Instantiate(borderPrototype);
            lineRenderer.name = "border";
            lineRenderer.transform.SetParent(borderRoot.transform);
            lineRenderer.transform.ResetLocal();
            lineRenderer.positionCount = linePoints.Count;
            lineRenderer.SetPositions(linePoints.ToArray());
            lineRenderer.gameObject.SetActive(true);
        }
    }
}
