using System.Collections.Generic;
using Code.Tools;
using Code.UI;
using Entitas;
using Gamelogic.Extensions;
using UnityEngine;

namespace Code.Features
{
    /// <summary>
    /// Button placed over a cell that the selected building can be linked to in Link mode. Its
    /// look and click come from the prefab.
    /// </summary>
    public class ResourceLinkButtonView : UiViewMonoBehaviour
    {
    }

    /// <summary>
    /// Puts a link button (prefab ResourceLinkButtonPrefab, under ClaimButtonRoot) over every
    /// viable target of SelectedGridCellResourceLinkInfo, linked from the target cell's view
    /// model, and removes the buttons of cells that are no longer targets.
    /// </summary>
    public class RenderResourceLinkButtonSystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem
    {
        private readonly Contexts contexts;
        private readonly IGroup<ViewModelEntity> linked;
        private GameObject root;
        private ResourceLinkButtonView prefab;

        public RenderResourceLinkButtonSystem(Contexts _contexts) : base(_contexts.viewModel)
        {
            contexts = _contexts;
            linked = _contexts.viewModel.GetGroup(ViewModelMatcher.ResourceLinkButtonViewLink);
        }

        public void Initialize()
        {
            root = GameObject.Find("ClaimButtonRoot");
            prefab = Resources.Load<ResourceLinkButtonView>(Res.Names.ResourceLinkButtonPrefab.ToString());
        }

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
        {
            return _context.CreateCollector(ViewModelMatcher.SelectedGridCellResourceLinkInfo, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(ViewModelEntity _entity)
        {
            return true;
        }

        protected override void Execute(List<ViewModelEntity> _entities)
        {
            var targets = contexts.viewModel.hasSelectedGridCellResourceLinkInfo
                ? contexts.viewModel.selectedGridCellResourceLinkInfo.ViableTargets
                : new HashSet<GameEntity>();

            foreach (var viewModel in linked.GetEntities())
            {
                if (!viewModel.hasGameEntityLink || !targets.Contains(viewModel.gameEntityLink.Entity))
                {
                    Object.Destroy(viewModel.resourceLinkButtonViewLink.View.gameObject);
                    viewModel.RemoveResourceLinkButtonViewLink();
                }
            }

            if (!root || !prefab)
            {
                return;
            }

            foreach (var target in targets)
            {
                var viewModel = target.EnsureViewModel();
                if (viewModel.hasResourceLinkButtonViewLink)
                {
                    continue;
                }

                var view = Object.Instantiate(prefab);
                view.transform.SetParent(root.transform, false);
                view.transform.position = target.GetCellPosition().GetWorldPosition(contexts);
                view.transform.SetLocalZ(0f);
                view.OnPreShow();
                view.gameObject.SetActive(true);
                view.OnPostShow();
                viewModel.AddResourceLinkButtonViewLink(view);
            }
        }
    }
}
