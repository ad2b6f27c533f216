/*
 * Unique map-editor component holding the terrain type to paint. TerrainType.Count disables
 * painting.
 */
using Code.Features;
using Code.Lib;
using Code.Tools;
using Entitas;
using Entitas.CodeGenerator.Api;
using FullSerializer;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Systems.Input
{
    [MapEditor]
    [Unique]
    public class SelectedTerrainType : IComponent
    {
        public TerrainType Value;
    }
}
