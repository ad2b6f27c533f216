/*
 * Shows this GameObject exactly while the unique appState Loading flag is present. Start
 * subscribes to add and remove events on the Loading group and sets the initial state from
 * isLoading, so a flag raised before Start still shows the screen. OnDestroy removes the stored
 * handlers and clears the group reference, and does nothing if Start never ran.
 */
using Entitas;
using UnityEngine;

namespace Code
{
    public class LoadingScreenView : MonoBehaviour
    {
        private IGroup<AppStateEntity> loadingGroup;
        private GroupChanged<AppStateEntity> onLoadingAdded;
        private GroupChanged<AppStateEntity> onLoadingRemoved;

        public void Start()
        {
            var group = Contexts.sharedInstance.appState.GetGroup(AppStateMatcher.Loading);
            loadingGroup = group;
            onLoadingAdded = (_group, _entity, _index, _component) =>
            {
                gameObject.SetActive(true);
            };
            group.OnEntityAdded += onLoadingAdded;

            onLoadingRemoved = (_group, _entity, _index, _component) =>
            {
                gameObject.SetActive(false);
            };
            group.OnEntityRemoved += onLoadingRemoved;

            // This covers the case where the flag was already set or cleared before the
            // subscriptions existed.
            gameObject.SetActive(Contexts.sharedInstance.appState.isLoading);
        }

        private void OnDestroy()
        {
            if (loadingGroup == null)
            {
                return;
            }

            loadingGroup.OnEntityAdded -= onLoadingAdded;
            loadingGroup.OnEntityRemoved -= onLoadingRemoved;
            loadingGroup = null;
        }
    }
}
