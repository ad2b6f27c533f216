/*
 * Keeps the upgrade menu button clickable and marks it happy through HappyButton when the
 * build-executable flags report both an Upgradable type and an Executable type. It is re-evaluated
 * at Start and on every add or update in the IsBuildCommandExecutable group. A removal makes the
 * button non-interactable until the next add or update.
 */
using System.Linq;
using Code.Features;
using Code.Tools;
using Entitas;
using UnityEngine.UI;

namespace Code.UI
{
    public class UpgradeBuildingMenuButton : UnityEngine.MonoBehaviour
    {
        private IGroup<InputEntity> group;
        private Button button;
        private GroupChanged<InputEntity> onAdded;
        private GroupUpdated<InputEntity> onUpdated;
        private GroupChanged<InputEntity> onRemoved;

        public void Start()
        {
            group = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsBuildCommandExecutable);
            onAdded =
                (_group, _entity, _index, _component) => { UpdateButton(); };
            onUpdated =
                (_group, _entity, _index, _previousComponent, _newComponent) => { UpdateButton(); };
            onRemoved =
                (_group, _entity, _index, _component) => { RemoveButton(_entity); };
            group.OnEntityAdded += onAdded;
            group.OnEntityUpdated += onUpdated;
            group.OnEntityRemoved += onRemoved;
            button = GetComponent<Button>();
            UpdateButton();
        }

        public void OnDestroy()
        {
            // group is null when Start never ran, so there is nothing to detach.
            if (group == null)
            {
                return;
            }
            group.OnEntityAdded -= onAdded;
            group.OnEntityUpdated -= onUpdated;
            group.OnEntityRemoved -= onRemoved;
        }

        private void RemoveButton(Entity _entity)
        {
            button.interactable = false;
        }

        private void UpdateButton()
        {
            // Interactable is set first, so the button stays clickable on every not-happy path
            // below, including when the component is missing.
            button.interactable = true;
            if (!Contexts.sharedInstance.input.hasIsBuildCommandExecutable)
            {
                GetComponent<HappyButton>().SetHappy(false);
                return;
            }
            var showButton = Contexts.sharedInstance.input.isBuildCommandExecutable;

            // The two Any checks are independent, so Upgradable on one type and Executable on
            // another still count as happy. Upgradable alone leaves the button not happy.
            if (showButton.IsExecutable.Any(_ => (_.Value & IsBuildCommandExecutable.State.Upgradable) != 0))
            {
                if (showButton.IsExecutable.Any(_ => (_.Value & IsBuildCommandExecutable.State.Executable) != 0))
                {
                    GetComponent<HappyButton>().SetHappy(true);
                }
                else
                {
                    GetComponent<HappyButton>().SetHappy(false);
                }
            }
            else
            {
                GetComponent<HappyButton>().SetHappy(false);
            }
        }
    }
}
