/*
 * Declares two components: a serializable path of grid points for game entities, and a unique
 * cache component holding stored paths.
 */
using System;
using FullSerializer;
using Gamelogic.Grids2;
using System.Collections.Generic;
using Code.Features;
using Code.Tools;
using Entitas;
using Entitas.CodeGenerator.Api;
using Gamelogic;

namespace Code.Features
{
    [Serializable, Game]
    [fsObject("1")]
    public class Path : IComponent
    {
        public List <GridPoint2> Data;
    }

    [Cache, Unique]
    public class PathCache : IComponent
    {
        /// <summary>
        /// Two-level lookup keyed by grid point that yields a list of grid points.
        /// </summary>
        public Dictionary<GridPoint2, Dictionary<GridPoint2, List<GridPoint2>>> Data;
        public bool IsCleared;
    }
}
