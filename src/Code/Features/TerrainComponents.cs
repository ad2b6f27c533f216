/*
 * Declares terrain-related components: world position, the unique terrain type grid and entity
 * grid, and per-cell terrain type, level and lock state. It also holds the render context's cell
 * grids and grid-to-world map, the land purchase cost, and the Hidden tag.
 */
using Entitas;
using FullSerializer;
using Gamelogic.Grids2;
using System;
using System.Collections.Generic;
using Entitas.CodeGenerator.Api;
using UnityEngine;

namespace Code.Features
{
    [Game] [Input] [Render] [fsObject("1")] [Serializable]
    public class Position : IComponent
    {
        public Vector3 Pos;
    }

    [Game]
    [fsObject("1")]
    [Unique]
    [Serializable]
    public class TerrainData : IComponent
    {
        /// <summary>
        /// Excluded from both .NET and FullSerializer serialization, so a deserialized component
        /// restores Radius but has no grid.
        /// </summary>
        [NonSerialized][fsIgnore]
        public Grid2<TerrainType> Data;
        public int Radius;
    }
    
    
    [Game]
    [fsObject("1")]
    [Unique]
    [Serializable]
    public class TerrainEntityGrid : IComponent
    {
        /// <summary>
        /// Excluded from serialization like TerrainData.Data, so a loaded component carries no
        /// grid.
        /// </summary>
        [NonSerialized][fsIgnore]
        public Grid2<GameEntity> Grid;
    }

    [Game] 
    [fsObject("1")] 
    [Serializable]
    public class Terrain : IComponent
    {
        public TerrainType Type;
    }

    
    [Render]
    [Unique]
    public class TerrainRenderGrid : IComponent
    {
        public Grid2<HexCell3D> Grid;
    }
    
    [Game]
    [fsObject("1")] 
    [Unique]
    [Serializable]
    public class MapVersion : IComponent
    {
        public int Value;
    }
    
    [Game]
    [fsObject("1")] 
    [Serializable]
    public class Level : IComponent
    {
        public int Data;
    }
    
    [Game]
    [fsObject("1")] 
    [Serializable]
    public class LockState : IComponent
    {
        public LockStates Value;
    }
    
    [Render]
    [Unique]
    public class TerrainMap : IComponent
    {
        public GridMap<GridPoint2> Map;
    }
    
    [Serializable]
    [fsObject("1")]
    [Game]
    public class AdditionalLandBuyCost : IComponent
    {
        public List<double> Amount;
    }
    
    /// <summary>
    /// Tag on terrain entities that are still covered; RevealTerrainSystem clears it near newly
    /// owned cells.
    /// </summary>
    [Game]
    public class Hidden : IComponent {}
}
