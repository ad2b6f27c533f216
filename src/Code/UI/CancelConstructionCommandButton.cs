/*
 * Shows a cancel button only while the selected cell has a Construction component, and turns a
 * click into a cancel-construction command for that cell. Visibility is recomputed when a
 * selection entity is added or updated, and when any Construction component appears or disappears
 * in the game context, since either can change the answer for the selected cell. Removing the
 * selection hides the button outright.
 */
using Code.Features;
using Code.Lib;
using Code.Tools;
using Entitas;
using Gamelogic.Grids2;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class CancelConstructionCommandButton : MonoBehaviour
    {
        private Button button;
        private IGroup<InputEntity> group;
        private IGroup<GameEntity> constructionGroup;

        public void Start()
        {
            group = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            // The handlers are method groups, so the matching -= in OnDestroy builds equal
            // delegates and removes them.
            group.OnEntityAdded += OnSelectionAdded;
            group.OnEntityUpdated += OnSelectionUpdated;
            group.OnEntityRemoved += OnSelectionRemoved;

            constructionGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.Construction);
            constructionGroup.OnEntityAdded += OnConstructionChanged;
            constructionGroup.OnEntityRemoved += OnConstructionChanged;

            button = GetComponent<Button>();
            button.onClick.AddListener(OnButtonClick);
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            // Both groups are null when Start never ran, in which case nothing was subscribed.
            if (group != null)
            {
                group.OnEntityAdded -= OnSelectionAdded;
                group.OnEntityUpdated -= OnSelectionUpdated;
                group.OnEntityRemoved -= OnSelectionRemoved;
            }
            if (constructionGroup != null)
            {
                constructionGroup.OnEntityAdded -= OnConstructionChanged;
                constructionGroup.OnEntityRemoved -= OnConstructionChanged;
            }
        }

        private void OnSelectionAdded(IGroup<InputEntity> _group, InputEntity _entity, int _index, IComponent _component)
        {
            UpdateButton();
        }

        private void OnSelectionUpdated(IGroup<InputEntity> _group, InputEntity _entity, int _index, IComponent _previousComponent, IComponent _newComponent)
        {
            UpdateButton();
        }

        private void OnSelectionRemoved(IGroup<InputEntity> _group, InputEntity _entity, int _index, IComponent _component)
        {
            RemoveButton(_entity);
        }

        private void OnConstructionChanged(IGroup<GameEntity> _group, GameEntity _entity, int _index, IComponent _component)
        {
            UpdateButton();
        }

        /// <summary>
        /// The removed entity is not inspected; losing the selection always hides the button.
        /// </summary>
        private void RemoveButton(Entity _entity)
        {
            gameObject.SetActive(false);
        }

        private void UpdateButton()
        {
            var entity = Contexts.sharedInstance.GetSelectedCellEntity();
            if (entity == null || !entity.hasConstruction)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
        }

        public void OnButtonClick()
        {
            var entity = Contexts.sharedInstance.GetSelectedCellEntity();
            // The state is checked again because the selection or the construction may have
            // changed since the last refresh. A stale click just hides the button.
            if (entity == null || !entity.hasConstruction)
            {
                gameObject.SetActive(false);
                return;
            }

            // The cell's position is truncated to a grid point to identify the construction to
            // cancel.
            Contexts.sharedInstance.input.CreateEntity().AddCancelConstructionInputCommand(
                entity.position.Pos.ToGridPoint2Trunc()
            );
        }
    }
}
