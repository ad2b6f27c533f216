/*
 * Keeps a button's interactable state equal to the input context's IsDestroyCommandExecutable
 * flag. Start reads the flag once, and any add, update or removal in the flag's group reads it
 * again, so the button follows the flag as it is set and cleared.
 */
using Entitas;
using UnityEngine.UI;

namespace Code.UI
{
    public class DestroyButton : UnityEngine.MonoBehaviour
    {
        private Button button;
        private IGroup<InputEntity> group;

        public void Start()
        {
            group = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsDestroyCommandExecutable);
            group.OnEntityUpdated += OnGroupUpdated;
            group.OnEntityAdded += OnGroupChanged;
            group.OnEntityRemoved += OnGroupChanged;
            button = GetComponent<Button>();
            DoUpdate();
        }

        private void OnDestroy()
        {
            // group is null when Start never ran, so there is nothing to detach.
            if (group != null)
            {
                group.OnEntityUpdated -= OnGroupUpdated;
                group.OnEntityAdded -= OnGroupChanged;
                group.OnEntityRemoved -= OnGroupChanged;
            }
        }

        private void OnGroupUpdated(IGroup<InputEntity> _group, InputEntity _entity, int _index,
            IComponent _previousComponent, IComponent _newComponent)
        {
            DoUpdate();
        }

        private void OnGroupChanged(IGroup<InputEntity> _group, InputEntity _entity, int _index,
            IComponent _component)
        {
            DoUpdate();
        }

        private void DoUpdate()
        {
            // The context-level flag is read instead of the event's entity, so every handler gives
            // the same result.
            if (Contexts.sharedInstance.input.isIsDestroyCommandExecutable)
            {
                button.interactable = true;
            }
            else
            {
                button.interactable = false;
            }
        }
    }
}
