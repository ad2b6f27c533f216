using Entitas;
using UnityEngine.UI;

namespace Code.UI
{
    public class DestroyButton : UnityEngine.MonoBehaviour
    {
        private Button button;

        public void Start()
        {
            var group = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsDestroyCommandExecutable);
            group.OnEntityUpdated +=
                (_group, _entity, _index, _previousComponent, _newComponent) => { DoUpdate(); };
            group.OnEntityAdded +=
                (_group, _entity, _index, _component) => { DoUpdate(); };
            group.OnEntityRemoved +=
                (_group, _entity, _index, _component) => { DoUpdate(); };
            button = GetComponent<Button>();
            DoUpdate();
        }

        /// <summary>
        /// Mirrors the flag directly: the button is enabled only while the destroy command is
        /// executable.
        /// </summary>
        private void DoUpdate()
        {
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
