using UnityEngine;

namespace Code.UI
{
    /// <summary>
    /// Base of the panels and list elements. Show runs OnPreShow, activates the object and runs
    /// OnPostShow; Hide runs OnPreHide, deactivates it and runs OnPostHide. Overrides must call the
    /// base, which tracks IsShown. UiController opens the panels, one at a time.
    /// </summary>
    public class UiViewMonoBehaviour : MonoBehaviour
    {
        public bool IsShown { get; private set; }

        public virtual void OnPreShow()
        {
            IsShown = true;
        }

        public virtual void OnPostShow()
        {
        }

        public virtual void OnPreHide()
        {
        }

        public virtual void OnPostHide()
        {
            IsShown = false;
        }

        /// <summary>
        /// Called by UiController for the back button on the current view. True lets the
        /// controller close the view.
        /// </summary>
        public virtual bool OnBackButtonPressed()
        {
            return true;
        }

        public void Show()
        {
            OnPreShow();
            gameObject.SetActive(true);
            OnPostShow();
        }

        /// <summary>
        /// A view activated without Show (e.g. from the scene) is only deactivated, so hide
        /// handlers never run without their show handlers.
        /// </summary>
        public void Hide()
        {
            if (!IsShown)
            {
                gameObject.SetActive(false);
                return;
            }

            OnPreHide();
            gameObject.SetActive(false);
            OnPostHide();
        }
    }
}
