/*
 * Keeps the active state of each cell level label's GameObject matched to the view-model entity's
 * Visible flag. It reacts whenever an entity that has a level link gains or loses that flag.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Code.Features
{
    public class CellLevelViewVisibilitySystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem, ITearDownSystem
    {
        readonly Contexts contexts;
        GameObject root;
        IGroup<ViewModelEntity> views;
        ClaimButtonView prefab;

        public CellLevelViewVisibilitySystem(Contexts _contexts) : base(_contexts.viewModel)
        {
            contexts = _contexts;
        }

        protected override bool Filter(ViewModelEntity _entity) => true;
        public void Initialize() { }
        public void TearDown() { }

        protected override void Execute(List<ViewModelEntity> _entities)
        {
            foreach (ViewModelEntity e in _entities)
            {
                // An entity collected because its link was removed no longer has the link, so
                // there is no view to toggle.
                if (!e.hasCellLevelViewLink) continue;
                e.cellLevelViewLink.View.gameObject.SetActive(e.isVisible);
            }
        }

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
        {
            return _context.CreateCollector(Matcher<ViewModelEntity>.AllOf(ViewModelMatcher.CellLevelViewLink, ViewModelMatcher.Visible), GroupEvent.AddedOrRemoved);
        }
    }
}
