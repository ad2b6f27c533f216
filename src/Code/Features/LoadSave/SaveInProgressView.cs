using UnityEngine;
using Entitas;

namespace Code.Features.LoadSave
{
    /// <summary>
    /// Shows this object only while the simulation is frozen for saving.
    /// </summary>
    public class SaveInProgressView : MonoBehaviour
    {
        public void Start()
        {
            var group = Contexts.sharedInstance.appState.GetGroup(AppStateMatcher.FreezeSimForSaving);
            group.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                Freeze(true);
            };

            group.OnEntityRemoved += (_group, _entity, _index, _component) =>
            {
                Freeze(false);
            };

            // Hidden at start; an already frozen state is not picked up here.
            gameObject.SetActive(false);
        }

        void Freeze(bool _b)
        {
            gameObject.SetActive(_b);
        }
    }
}
