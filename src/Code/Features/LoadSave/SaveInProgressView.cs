/*
 * Shows this GameObject while the appState FreezeSimForSaving flag is set, which GameSaveSystem
 * raises during a threaded save. Start subscribes to add and remove events on that flag's group;
 * OnDestroy removes the stored delegates.
 */
using UnityEngine;
using Entitas;

namespace Code.Features.LoadSave
{
    public class SaveInProgressView : MonoBehaviour
    {
        IGroup<AppStateEntity> group;
        GroupChanged<AppStateEntity> onFrozen;
        GroupChanged<AppStateEntity> onUnfrozen;

        public void Start()
        {
            group = Contexts.sharedInstance.appState.GetGroup(AppStateMatcher.FreezeSimForSaving);
            onFrozen = (_group, _entity, _index, _component) =>
            {
                Freeze(true);
            };
            group.OnEntityAdded += onFrozen;

            onUnfrozen = (_group, _entity, _index, _component) =>
            {
                Freeze(false);
            };
            group.OnEntityRemoved += onUnfrozen;

            // The object starts hidden even if a save is already running; only later add or remove
            // events change it.
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            // The group is null when Start never ran, so there is nothing to remove.
            if (group == null)
            {
                return;
            }
            group.OnEntityAdded -= onFrozen;
            group.OnEntityRemoved -= onUnfrozen;
        }

        void Freeze(bool _b)
        {
            gameObject.SetActive(_b);
        }
    }
}
