/*
 * Keeps the active state of each cell state panel's GameObject matched to the view-model entity's
 * Visible flag. It reacts whenever an entity that has a state panel link gains or loses that flag.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Code.Features
{
    public class CellStateViewVisibilitySystem : ReactiveSystem<ViewModelEntity>, IInitializeSystem, ITearDownSystem
    {
        readonly Contexts contexts;
        GameObject root;
        IGroup<ViewModelEntity> views;
        ClaimButtonView prefab;

        public CellStateViewVisibilitySystem(Contexts _contexts) : base(_contexts.viewModel)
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
                if (!e.hasCellStateViewLink) continue;
                // Toggling the panel also runs its OnEnable or OnDisable, which switch the
                // reparented child objects along with it.
                e.cellStateViewLink.View.gameObject.SetActive(e.isVisible);
            }
        }

        protected override Collector<ViewModelEntity> GetTrigger(IContext<ViewModelEntity> _context)
        {
            return _context.CreateCollector(Matcher<ViewModelEntity>.AllOf(ViewModelMatcher.CellStateViewLink, ViewModelMatcher.Visible), GroupEvent.AddedOrRemoved);
        }
    }
}
