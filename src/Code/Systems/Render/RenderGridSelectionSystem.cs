/*
 * Marks the render cell under the input selection. On each add or removal of SelectedGridCell, the
 * previously selected cell is unselected. For a new selection it looks up the render cell,
 * completes the DOTween tweens targeting this system, marks the cell and remembers it. When the
 * selection is removed, the selection object made in Initialize is hidden.
 */
using System.Collections.Generic;
using Code.Features;
using DG.Tweening;
using Entitas;
using UnityEngine;

namespace Code.Systems.Render {
	public class RenderGridSelectionSystem : ReactiveSystem<InputEntity>,IInitializeSystem,ITearDownSystem{
	

		Contexts contexts;
		GameObject selection;
		HexCell3D previous;
		
		public RenderGridSelectionSystem(Contexts _contexts) : base(_contexts.input) {
			contexts = _contexts;
		}
		protected override bool Filter(InputEntity _entity) {
			return true;
		}
		
		public void Initialize() {
			// The prefab is loaded by the enum member's name and starts inactive.
			selection = Object.Instantiate(Resources.Load(Res.Names.HexCellSelectionPrefab.ToString()) as GameObject);
			selection.name = "HexSelection";
			selection.gameObject.SetActive(false);
		}

		public void TearDown() {
			if (selection) {
				Object.Destroy(selection);
			}
		}

		protected override void Execute(List<InputEntity> _entities) {
			foreach (var entity in _entities) {
				// The previous cell is cleared first, so at most one cell stays selected.
				if (previous!=null) {
					previous.Selected = false;
				}
				if (!entity.hasSelectedGridCell) {
					selection.gameObject.SetActive(false);
				} else {
					var cellEntity = contexts.render.terrainRenderGrid.Grid[entity.selectedGridCell.CellPos];
					// Finishes, with callbacks, any tweens whose target is this system, before the
					// new cell is marked.
					DOTween.Complete(this,true);
					cellEntity.Selected = true;
					previous = cellEntity;
					
				}
			}
		}
		

		protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> _context) {
			return _context.CreateCollector(InputMatcher.SelectedGridCell.AddedOrRemoved());
		}
	}
}
