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
    /// <summary>
    /// Visible only while the selected cell has a construction in progress. It listens to both
    /// selection changes and construction changes.
    /// </summary>
    public class CancelConstructionCommandButton : MonoBehaviour
    {
        private Button button;

        public void Start()
        {
            var group = Contexts.sharedInstance.input.GetGroup(InputMatcher.SelectedGridCell);
            group.OnEntityAdded +=
                (_group, _entity, _index, _component) => { UpdateButton(); };
            group.OnEntityUpdated +=
                (_group, _entity, _index, _previousComponent, _newComponent) => { UpdateButton(); };
            group.OnEntityRemoved +=
                (_group, _entity, _index, _component) => { RemoveButton(_entity); };

            // A construction can start or finish without the selection changing, so the
            // construction group is watched as well.
            var constructionGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.Construction);
            constructionGroup.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                UpdateButton();
            };
            constructionGroup.OnEntityRemoved += (_group, _entity, _index, _component) =>
            {
                UpdateButton();
            };

            button = GetComponent<Button>();
            button.onClick.AddListener(OnButtonClick);
            gameObject.SetActive(false);
        }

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
            // The state is checked again on click because the construction may have ended after
            // the button was last updated.
            var entity = Contexts.sharedInstance.GetSelectedCellEntity();
            if (entity == null || !entity.hasConstruction)
            {
                gameObject.SetActive(false);
                return;
            }

            Contexts.sharedInstance.input.CreateEntity().AddCancelConstructionInputCommand(
                entity.position.Pos.ToGridPoint2Trunc()
            );
        }
    }
}
