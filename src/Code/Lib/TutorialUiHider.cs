/*
 * Shows or hides this GameObject to match a tag's hidden state kept by a shared controller. Start
 * caches the sibling target, subscribes to the controller's change event and applies the current
 * state. Each event for the same tag re-reads that state.
 */
using UnityEngine;

namespace Code.Lib
{
    [RequireComponent(typeof(TutorialUiTarget))]
    public class TutorialUiHider : MonoBehaviour
    {
        TutorialUiTarget tutorialUiTarget;

        void Start()
        {
            tutorialUiTarget = GetComponent<TutorialUiTarget>();
            Singleton<TutorialUiHiderController>.Instance.HideStateChanged += InstanceOnHideStateChanged;
            if (Singleton<TutorialUiHiderController>.Instance.IsHidden(tutorialUiTarget.UiTag))
                Hide();
        }

        void OnDestroy()
        {
            // Unsubscribing stops the controller from calling back into this destroyed object.
            Singleton<TutorialUiHiderController>.Instance.HideStateChanged -= InstanceOnHideStateChanged;
        }

        void InstanceOnHideStateChanged(string _s)
        {
            if ((_s != tutorialUiTarget.UiTag)) return;
            if (Singleton<TutorialUiHiderController>.Instance.IsHidden(tutorialUiTarget.UiTag))
                Hide();
            else
                Unhide();
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }

        void Unhide()
        {
            gameObject.SetActive(true);
        }
    }
}
