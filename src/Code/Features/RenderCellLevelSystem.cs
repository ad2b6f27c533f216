/*
 * Shows a level number label over each game entity that has a Level component. The label is
 * created when the entity first gets a level, and later changes update its text and play a
 * punch-scale animation. It is removed when the level goes away or the entity's building data is
 * 0. Labels hang under a scene root found by name and are linked through a CellLevelViewLink on
 * the entity's view model; removing the link destroys the label.
 */
using System.Collections.Generic;
using Code.Tools;
using DG.Tweening;
using Entitas;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using UnityEngine;

namespace Code.Features
{
    public class RenderCellLevelSystem : ReactiveSystem<GameEntity>, IInitializeSystem, ITearDownSystem
    {
        readonly Contexts contexts;
        GameObject root;
        CellLevelView prefab;

        public RenderCellLevelSystem(Contexts _contexts) : base(_contexts.game)
        {
            contexts = _contexts;
        }

        protected override bool Filter(GameEntity _entity) => true;

        public void Initialize()
        {
            root = GameObject.Find("CellLevelRoot");
            // The prefab is loaded and deactivated even when the root is missing; in that case
            // Execute skips all work.
            prefab = Resources.Load<CellLevelView>(Res.Names.CellLevelPrefab.ToString());
            prefab.gameObject.SetActive(false);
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
                // Removing the link triggers EntityOnOnComponentRemoved, which destroys the
                // label's GameObject.
                if (!e.hasLevel || (e.hasBuilding && e.building.Data == 0))
                {
                    ViewModelEntity viewModelEntity = e.GetViewModel();
                    if (viewModelEntity != null)
                    {
                        if (viewModelEntity.hasCellLevelViewLink)
                        {
                            viewModelEntity.RemoveCellLevelViewLink();
                        }
                    }
                    continue;
                }
                ViewModelEntity g = e.EnsureViewModel();

                if (!g.hasCellLevelViewLink)
                {
                    GridPoint2 p = e.GetCellPosition();
                    CellLevelView view = Object.Instantiate(prefab);
                    view.transform.SetParent(root.transform, false);
                    g.ReplaceCellLevelViewLink(view);
                    view.transform.position = p.GetWorldPosition(contexts);

                    view.transform.SetLocalZ(0);

                    // The position is worked out only once, at creation; later updates change only
                    // the text.
                    view.Text.text = e.level.Data.ToString();

                    g.OnComponentRemoved += EntityOnOnComponentRemoved;
                }
                else
                {
                    CellLevelView view = g.cellLevelViewLink.View;
                    view.Text.text = e.level.Data.ToString();

                    // Completing any running tween first resets the scale, so repeated level
                    // changes don't stack punches and make the scale drift.
                    view.transform.DOKill(true);
                    // Punches the scale by 0.5 on x and y over 0.7 seconds with 10 vibrations.
                    view.transform.DOPunchScale(new Vector3(0.5f, 0.5f), 0.7f, 10);
                }
            }
        }

        private void EntityOnOnComponentRemoved(IEntity _entity, int _index, IComponent _component)
        {
            switch (_component)
            {
                case CellLevelViewLink view:
                    Object.Destroy(view.View.gameObject);
                    break;
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> _context)
        {
            return _context.CreateCollector(Matcher<GameEntity>.AnyOf(GameMatcher.Level), GroupEvent.AddedOrRemoved);
        }
    }
}
