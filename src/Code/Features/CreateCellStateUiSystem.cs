/*
 * Creates, refreshes and removes the per-cell state panel for game entities that have terrain,
 * position, building and resource producer together. Each panel is created under a scene root
 * found by name and linked through a CellStateViewLink on the entity's view model. Its
 * often-changing and rarely-changing parts are moved onto two separate child canvases. Whenever
 * the link is removed, a handler destroys the panel's GameObject. Without the root object the
 * system does nothing.
 */
using System.Collections.Generic;
using Code.Tools;
using Entitas;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    public class CreateCellStateUiSystem : ReactiveSystem<GameEntity>, IInitializeSystem, ITearDownSystem
    {
        readonly Contexts contexts;
        GameObject root;
        IGroup<ViewModelEntity> views;
        CellStateView prefab;
        GameObject dynaCanvas;
        GameObject dynaCanvas2;

        public CreateCellStateUiSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        /// <summary>
        /// Terrain whose Position was removed is skipped entirely. Destroyed entities (a reset
        /// destroys them all) pass, so their panels are taken down.
        /// </summary>
        protected override bool Filter(GameEntity _entity) => _entity.hasPosition || !_entity.hasTerrain;

        public void Initialize()
        {
            root = GameObject.Find("CellStateRoot");
            if (!root) return;

            prefab = Resources.Load<CellStateView>(Res.Names.CellStatePrefab.ToString());
            // Because the prefab is inactive, new instances start inactive, so OnPreShow and
            // SetData run before the view's OnEnable and Start.
            prefab.gameObject.SetActive(false);

            // Two extra canvases with override sorting hold the reparented panel parts; the second
            // one sits at local z -2.
            dynaCanvas = new GameObject("Dynamic");
            dynaCanvas.transform.SetParent(root.transform, false);
            dynaCanvas.layer = root.layer;
            Canvas canvas = dynaCanvas.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 1;

            dynaCanvas2 = new GameObject("Dynamic2");
            dynaCanvas2.transform.SetParent(root.transform, false);
            dynaCanvas2.layer = root.layer;
            dynaCanvas2.transform.SetLocalZ(-2f);
            canvas = dynaCanvas2.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 1;
        }

        public void TearDown()
        {
            if (root) root.transform.DestroyChildren();
        }

        protected override void Execute(List<GameEntity> _entities)
        {
            if (!root) return;

            foreach (GameEntity e in _entities)
            {
                ViewModelEntity viewModelEntity = e.GetViewModel();
                // An entity missing any of the four components loses its panel. Removing the link
                // fires EntityOnOnComponentRemoved, which destroys the GameObject.
                if (!e.hasTerrain || !e.hasBuilding || !e.hasResourceProducer || !e.hasPosition)
                {
                    if (viewModelEntity != null && viewModelEntity.hasCellStateViewLink)
                    {
                        viewModelEntity.RemoveCellStateViewLink();
                    }
                    continue;
                }

                if (e.hasTerrain)
                {
                    if (viewModelEntity == null)
                    {
                        viewModelEntity = e.EnsureViewModel();
                    }

                    GridPoint2 p = e.GetCellPosition();

                    if (!viewModelEntity.hasCellStateViewLink)
                    {
                        // On first appearance the panel is created, parented without keeping its
                        // world position, then placed at the cell's world position with local z 0.
                        var view = Object.Instantiate(prefab);
                        view.transform.SetParent(root.transform, false);
                        viewModelEntity.ReplaceCellStateViewLink(view);
                        view.transform.position = p.GetWorldPosition(contexts);
                        view.transform.SetLocalZ(0);

                        // The children move to the dynamic canvases and keep their world
                        // placement, so they stay over the cell after leaving the panel's
                        // hierarchy.
                        foreach (GameObject child in view.ChangedOften)
                        {
                            child.transform.SetParent(dynaCanvas.transform, true);
                            child.transform.SetLocalZ(0);
                        }

                        foreach (GameObject child in view.ChangedNotSoOften)
                        {
                            child.transform.SetParent(dynaCanvas2.transform, true);
                            child.transform.SetLocalZ(0);
                        }

                        // OnPreShow, SetData, activation and OnPostShow run in that order.
                        // Activation fires the view's OnEnable, which turns on the reparented
                        // children.
                        view.OnPreShow();
                        view.SetData(e);
                        view.gameObject.SetActive(true);
                        view.OnPostShow();
                        
                        //render behind other gui
                        view.transform.SetAsFirstSibling();

                        // The handler destroys the panel whenever the link component is later
                        // removed from this view-model entity.
                        viewModelEntity.OnComponentRemoved += EntityOnOnComponentRemoved;
                    }
                    else
                    {
                        // When the panel already exists, only the cell reference is refreshed; the
                        // position is not recomputed.
                        CellStateView view = viewModelEntity.cellStateViewLink.View;
                        view.SetData(e);
                    }
                }
            }
        }

        private void EntityOnOnComponentRemoved(IEntity _entity, int _index, IComponent _component)
        {
            // Only link removals matter; any other component removed from the view-model entity is
            // ignored.
            switch (_component)
            {
                case CellStateViewLink view:
                    Object.Destroy(view.View.gameObject);
                    break;
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            // Fires when an entity enters or leaves the group that has all four components, so
            // losing any one of them gets collected.
            return _context.CreateCollector(Matcher<GameEntity>.AllOf(GameMatcher.Terrain, GameMatcher.Position, GameMatcher.Building, GameMatcher.ResourceProducer), GroupEvent.AddedOrRemoved);
        }
    }
}
