/*
 * Enables the build-menu button and sets its label from the currently selected cell. It refreshes
 * once at Start and whenever an IsBuildCommandExecutable entity is updated; entities added to or
 * removed from that group do not trigger a refresh.
 */
using Code.Tools;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class BuildMenuToggleButton : MonoBehaviour
    {
        private IGroup<InputEntity> group;
        private Button button;
        private TextMeshProUGUI buttonText;
        private GroupUpdated<InputEntity> onEntityUpdated;

        public void Start()
        {
            group = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsBuildCommandExecutable);
            onEntityUpdated = (_group, _entity, _index, _previousComponent, _newComponent) =>
            {
                GroupOnOnEntityUpdated();
            };
            group.OnEntityUpdated += onEntityUpdated;
            button = gameObject.GetComponent<Button>();
            button.interactable = false;
            buttonText = button.GetComponentInChildren<TextMeshProUGUI>();

            GroupOnOnEntityUpdated();
        }

        private void OnDestroy()
        {
            if (group != null && onEntityUpdated != null)
                group.OnEntityUpdated -= onEntityUpdated;
        }

        private void GroupOnOnEntityUpdated()
        {
            var cell = Contexts.sharedInstance.GetSelectedCellEntity();
            // && binds before ||, so the button is disabled when no cell is selected or when the
            // cell's building is a Village.
            if (cell == null || cell.hasBuilding && cell.building.Data == Features.BuildingType.Village)
            {
                button.interactable = false;
            }
            else
            {
                button.interactable = true;
            }

            // With no selected cell the label keeps its previous text.
            if (cell != null)
            {
                if (cell.IsUnlockable())
                {
                    // The label is assigned only when it differs, so repeated updates leave the
                    // text untouched.
                    if (buttonText.text != "Settle")
                        buttonText.text = "Settle";
                }
                else
                {
                    if (buttonText.text != "Build")
                        buttonText.text = "Build";
                }
            }
        }
    }
}
