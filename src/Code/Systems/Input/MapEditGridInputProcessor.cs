/*
 * Lets the map editor paint terrain by touching the grid, but only while the UI is in MapEdit
 * mode. Each grid touch inside the terrain sets the selected terrain type on four places that must
 * agree: the terrain entity, the terrain data, the render tile, and the editor's map record. Every
 * valid touch also updates the selected cell.
 */
using System.Collections.Generic;
using Code.Features;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Systems.Input
{
    [MapEditor]
    [Unique]
    public class EditorMapData : IComponent
    {
        /// <summary>
        /// The map file being edited. Painting writes into its Map directly.
        /// </summary>
        public MapResourceFileData Value;
    }

    public class MapEditGridInputProcessor : ReactiveSystem<InputEntity>, ICleanupSystem, IInitializeSystem
    {
        private readonly Contexts contexts;

        public MapEditGridInputProcessor(Contexts _contexts)
            : base(_contexts.input)
        {
            this.contexts = _contexts;
        }

        public void Initialize()
        {
            // Count means nothing is selected, so touches only select cells until a terrain is
            // picked.
            contexts.mapEditor.SetSelectedTerrainType(TerrainType.Count);
        }

        protected override bool Filter(InputEntity _entity)
        {
            // Every collected touch is processed, and the mode check happens in Execute instead.
            return true;
        }

        protected override void Execute(List<InputEntity> _entities)
        {
            if (!contexts.viewModel.hasGameUiMode || contexts.viewModel.gameUiMode.Value != GameUiMode.Mode.MapEdit) {
                return;
            }

            foreach (var e in _entities) {
                var gp = e.gridTouchInput.Gridpoint;
                // Touches outside the loaded terrain are dropped, including the cell selection.
                if (!contexts.game.terrainData.Data.Contains(gp)) {
                    continue;
                }

                var terrain = contexts.game.terrainEntityGrid.Grid[gp];
                var t = contexts.mapEditor.selectedTerrainType.Value;
                if (t != TerrainType.Count) {
                    terrain.ReplaceTerrain(t);
                    contexts.game.terrainData.Data[gp] = t;
                    contexts.render.terrainRenderGrid.Grid[gp].SetType(t);

                    var m = contexts.mapEditor.editorMapData.Value.Map;
                    if (m.ContainsKey(gp)) {
                        m[gp].Terrain = t;
                    }
                    else {
                        // A new record gets Building set to Count, meaning no building, so it
                        // stores only the painted terrain.
                        m[gp] = new MapResourceFileData.MapResourcePoint() { Building = BuildingType.Count, Terrain = t };
                    }
                }

                contexts.input.ReplaceSelectedGridCell(gp);
            }
        }

        public void Cleanup()
        {
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context)
        {
            // Fires when a GridTouchInput component is added to an input entity.
            return _context.CreateCollector(InputMatcher.GridTouchInput, GroupEvent.Added);
        }
    }
}
