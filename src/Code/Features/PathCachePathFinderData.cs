/*
 * Defines the A* working collections and the unique cache component that bundles the accessibility
 * test, the neighbor function and one such context. PathCacheExt.GetPath creates the component
 * lazily and passes its members to each search.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic.Grids2;

namespace Code.Features
{
    /// <summary>
    /// One instance is stored in the component and handed to every search, so its sets and maps are
    /// reused from call to call.
    /// </summary>
    public class PathFinderContext<TPoint>
    {
        public HashSet<TPoint> closedSet = new HashSet<TPoint>();
        public HashSet<TPoint> openSet = new HashSet<TPoint>();
        public Dictionary<TPoint, TPoint> cameFrom = new Dictionary<TPoint, TPoint>();
        public Dictionary<TPoint, float> gScore = new Dictionary<TPoint, float>();
        public Dictionary<TPoint, float> fScore = new Dictionary<TPoint, float>();

        public List<TPoint> currentNeighbors = new List<TPoint>();
    }

    [Unique, Cache]
    public class PathFinderData : IComponent
    {
        /// <summary>
        /// Set by GetPath to check the player-owned flag of the cell in the grid captured when this
        /// component was created.
        /// </summary>
        public Func<GridPoint2, bool> IsAccessible;
        public Func<GridPoint2, IEnumerable<GridPoint2>> GetOrthogonalNeighbors;
        public PathFinderContext<GridPoint2> PathFinderContext;
    }
}
