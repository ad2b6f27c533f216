/*
 * Reactive system that shows an upgrade icon over each view-model cell whose ActionableCellInfo
 * allows upgrading. Initialize must run first, because it finds the scene root and loads the
 * prefab, and Execute does nothing while the root is missing. Each icon is stored on its entity as
 * an UpgradableIconViewLink. Removing that link triggers a handler that destroys the GameObject.
 * TearDown destroys every child of the root.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Extensions;
using UnityEngine;

namespace Code.Features
{
	public class RenderUpgradableIconSystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem, ITearDownSystem
	{
		private readonly Contexts contexts;

		private GameObject root;
		private IGroup<ViewModelEntity> views;
		private GameObject prefab;
		
		public RenderUpgradableIconSystem(Contexts _contexts) : base(_contexts.viewModel)
		{
			contexts = _contexts;
		}

		/// <summary>
		/// Accepts every collected entity, including ones that just left the group, so they can
		/// lose or hide their icon.
		/// </summary>
		protected override	bool Filter(ViewModelEntity _entity)
		{
			return	true;
		}

		public void Initialize()
		{
			root = GameObject.Find("UpgradableIconRoot");
			prefab = Resources.Load<GameObject>(Res.Names.UpgradableIconPrefab.ToString());
			// The loaded prefab is deactivated, so instances start inactive until visibility is
			// applied below.
			prefab.gameObject.SetActive(false);
		}

		public void TearDown()
		{
			if (root)
			{
				root.transform.DestroyChildren();
			}
		}
		
		protected override void Execute(List<ViewModelEntity> _entities)
		{
			if (!root)
			{
				return;
			}
			
			foreach (var entity in _entities)
			{
				if (!entity.hasActionableCellInfo || !entity.actionableCellInfo.CanUpgrade)
				{
					if (entity.hasUpgradableIconViewLink)
					{
						entity.RemoveUpgradableIconViewLink();
					}

					continue;
				}
				
				if (!entity.hasUpgradableIconViewLink)
				{
					var pos = entity.actionableCellInfo.CellPos;

					GameObject instance = Object.Instantiate(prefab);
					instance.transform.SetParent(root.transform, false);
					entity.ReplaceUpgradableIconViewLink(instance);
					// World position comes from the cell position, then local Z is forced to 0
					// under the root.
					instance.transform.position = pos.GetWorldPosition(contexts);
					instance.transform.SetLocalZ(0.0f);
					instance.gameObject.SetActive(entity.isVisible);
					
					// never happens with the current implementation as the dispose happens directly
					// and when a cell is removed all child components get removed, too. But to be sure...
					entity.OnComponentRemoved += EntityOnOnComponentRemoved; 
				}
				else
				{
					// Existing icons only follow visibility; for example, an entity losing Visible
					// leaves the group and its icon is hidden rather than destroyed.
					entity.upgradableIconViewLink.View.gameObject.SetActive(entity.isVisible);
				}
			}
		}
		/// <summary>
		/// Destroys the icon GameObject when an UpgradableIconViewLink is removed; removals of
		/// other components are ignored.
		/// </summary>
		private void EntityOnOnComponentRemoved(IEntity _entity, int _index, IComponent _component)
		{
			var view = _component as UpgradableIconViewLink;
			
			if (view != null) 
			{
				Object.Destroy(view.View.gameObject);
			}
		}
		protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
		{
			// Collects entities entering or leaving the group that has both ActionableCellInfo and
			// Visible.
			return	_context.CreateCollector(ViewModelMatcher.AllOf(ViewModelMatcher.ActionableCellInfo, ViewModelMatcher.Visible), GroupEvent.AddedOrRemoved);
		}
	}
}
