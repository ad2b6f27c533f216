/*
 * Shows a claim button over each cell whose view-model entity reports it can be settled, and turns
 * a click into input for the game. RenderClaimButtonSystem reacts when a view-model entity enters
 * or leaves the group of entities with both ActionableCellInfo and Visible. It clones the button
 * prefab under the ClaimButtonRoot object, positions it at the cell and stores it in the entity's
 * ClaimButtonViewLink. When that link component is removed, a handler destroys the button. A click
 * creates two input entities: a grid touch on the stored cell and a build command for one
 * settlement.
 */
using System;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
	public class ClaimButtonView : UiViewMonoBehaviour
	{
		public Button Button;
		public TextMeshProUGUI Text;
		private Gamelogic.Grids2.GridPoint2 cellPos;

		public void Awake()
		{
			Button.onClick.AddListener(OnClick);
		}

		private void OnClick()
		{
			// Both entities are created on every click, in this order. cellPos is whatever SetData
			// last stored, or a default GridPoint2 if SetData was never called.
			Contexts.sharedInstance.input.CreateEntity().AddGridTouchInput(cellPos);
			Contexts.sharedInstance.input.CreateEntity().AddBuildInputCommand(BuildingType.Settlement, 1, true);
		}

		public void SetData(Gamelogic.Grids2.GridPoint2 _cellPos)
		{
			cellPos = _cellPos;
		}

		public override void OnPreShow()
		{
			base.OnPreShow();
		}

		public override void OnPostHide()
		{
			base.OnPostHide();
		}
	}

	[ViewModel]
	public class ClaimButtonViewLink : IComponent
	{
		public ClaimButtonView View;
	}

	public class RenderClaimButtonSystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem, ITearDownSystem
	{
		private readonly Contexts contexts;
		private GameObject root;
		private IGroup<ViewModelEntity> views;
		private ClaimButtonView prefab;

		public RenderClaimButtonSystem(Contexts _contexts) : base(_contexts.viewModel)
		{
			contexts = _contexts;
		}

		/// <summary>
		/// Every collected entity passes, including ones that just left the group. Execute checks
		/// them itself so their buttons can be removed.
		/// </summary>
		protected override bool Filter(ViewModelEntity _entity)
		{
			return true;
		}

		public void Initialize()
		{
			root = GameObject.Find("ClaimButtonRoot");
			prefab = Resources.Load<ClaimButtonView>(Res.Names.ClaimButtonPrefab.ToString());
			// The prefab asset is deactivated, so clones start inactive. That lets OnPreShow and
			// SetData run before the clone first becomes active.
			prefab.gameObject.SetActive(false);
		}

		public void TearDown()
		{
			if (root)
			{
				root.transform.DestroyChildren();
			}
		}

		protected override void Execute(System.Collections.Generic.List<ViewModelEntity> _entities)
		{
			if (!root)
			{
				return;
			}

			foreach (var e in _entities)
			{
				// The cell lost its info or can no longer be settled. Removing the link fires
				// EntityOnOnComponentRemoved, which destroys the button.
				if (!e.hasActionableCellInfo || !e.actionableCellInfo.CanSettle)
				{
					if (e.hasClaimButtonViewLink)
					{
						e.RemoveClaimButtonViewLink();
					}

					continue;
				}

				if (!e.hasClaimButtonViewLink)
				{
					var cellPos = e.actionableCellInfo.CellPos;
					var buttonView = GameObject.Instantiate(prefab);
					buttonView.transform.SetParent(root.transform, false);
					e.ReplaceClaimButtonViewLink(buttonView);
					buttonView.transform.position = cellPos.GetWorldPosition(contexts);
					// Local z is forced to 0 after the world position is set, so the button lies
					// on the root's plane.
					buttonView.transform.SetLocalZ(0f);
					buttonView.OnPreShow();
					buttonView.SetData(cellPos);
					// The button is activated once so the show lifecycle completes, then set to
					// match the entity's Visible flag.
					buttonView.gameObject.SetActive(true);
					buttonView.OnPostShow();
					buttonView.gameObject.SetActive(e.isVisible);
					// The handler is attached when a button is created, so that removing the link
					// later also destroys its GameObject.
					e.OnComponentRemoved += EntityOnOnComponentRemoved;
				}
				else
				{
					e.claimButtonViewLink.View.gameObject.SetActive(e.isVisible);
				}
			}
		}

		private void EntityOnOnComponentRemoved(IEntity _entity, int _index, IComponent _component)
		{
			if (_component is ClaimButtonViewLink)
			{
				UnityEngine.Object.Destroy((_component as ClaimButtonViewLink).View.gameObject);
			}
		}

		protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
		{
			// The collector fires when an entity gains or loses either component. Toggling Visible
			// alone therefore re-runs Execute for that entity.
			return _context.CreateCollector(Matcher<ViewModelEntity>.AllOf(ViewModelMatcher.ActionableCellInfo,
				ViewModelMatcher.Visible), GroupEvent.AddedOrRemoved);
		}
	}
}
