using UnityEngine;

namespace Code
{
    public class LoadingScreenView : MonoBehaviour
    {
        public void Start()
        {
            var group = Contexts.sharedInstance.appState.GetGroup(AppStateMatcher.Loading);
            group.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                gameObject.SetActive(true);
            };

            group.OnEntityRemoved += (_group, _entity, _index, _component) =>
            {
                gameObject.SetActive(false);
            };

            // Group events only report changes, so the current state is applied once at start.
            gameObject.SetActive(Contexts.sharedInstance.appState.isLoading);
        }
    }
}
