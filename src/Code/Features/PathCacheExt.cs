/*
 * Memoizes A* paths between hex grid points in a two-level dictionary keyed by start point, then
 * end point, and stored in the cache context. The cache and the path finder settings are created
 * on first use. The accessibility test looks up the terrain grid captured at that moment and
 * accepts only player-owned cells. ClearPathCache empties each inner dictionary but keeps the
 * outer keys. An IsCleared flag makes repeated clears free until GetPath stores a new path.
 */
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids2;

namespace Code.Features
{
    public static class PathCacheExt
    {
        public static List<GridPoint2> GetPath
            (this Contexts _ctx, GridPoint2 _start, GridPoint2 _end)
        {
            if (!_ctx.cache.hasPathCache)
            {
                // A new cache starts flagged as cleared because it holds no paths yet.
                _ctx.cache.ReplacePathCache(
                    new Dictionary<GridPoint2, Dictionary<GridPoint2, List<GridPoint2>>>(),
                    true);
            }

            var pCache = _ctx.cache.pathCache.Data;
            Dictionary<GridPoint2, List<GridPoint2>> startCache;
            List<GridPoint2> path;
            // A stored null is a hit too, so a pair with no path is not searched again until the
            // cache is cleared.
            if (pCache.TryGetValue(_start, out startCache) &&
                startCache.TryGetValue(_end, out path))
            {
                return path;
            }

            var grid = _ctx.game.terrainEntityGrid.Grid;

            if (!_ctx.cache.hasPathFinderData)
            {
                // The lambda captures this grid instance, so it keeps testing that grid until the
                // finder data is removed.
                _ctx.cache.ReplacePathFinderData(
                    a => grid[a].isPlayerOwned,
                    PointyHexPoint.GetOrthogonalNeighbors,
                    new PathFinderContext<GridPoint2>());
            }

            var pathFinderData = _ctx.cache.pathFinderData;

            // The heuristic is the hex Manhattan distance and every step costs 1, so a path's cost
            // is its step count.
            var enu = PathFinder.AStar(
                grid,
                _start,
                _end,
                (p, q) => PointyHexPoint.ManhattanNorm(p - q),
                pathFinderData.IsAccessible,
                pathFinderData.GetOrthogonalNeighbors,
                (p, q) => 1,
                pathFinderData.PathFinderContext
            );

            // A null enumeration gives a null path, which is cached as it is.
            List<GridPoint2> resultPath = enu?.ToList();

            // startCache is null only when the start key is absent. An existing start with a new
            // end reuses its inner dictionary.
            if (startCache == null)
            {
                pCache[_start] = new Dictionary<GridPoint2, List<GridPoint2>>();
                pCache[_start][_end] = resultPath;
            }
            else
            {
                startCache[_end] = resultPath;
            }

            _ctx.cache.pathCache.IsCleared = false;
            return resultPath;
        }

        public static void ClearPathCache(this CacheContext _ctx)
        {
            if (!_ctx.hasPathCache || _ctx.pathCache.IsCleared)
            {
                return;
            }

            var pathCacheData = _ctx.pathCache.Data;

            // Inner dictionaries are emptied in place, so later lookups for the same start reuse
            // them without reallocating.
            foreach (var kvp in pathCacheData)
            {
                kvp.Value.Clear();
            }

            _ctx.pathCache.IsCleared = true;
        }
    }
}
