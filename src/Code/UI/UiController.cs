using System.Collections;
using Code.Features;
using Code.Features.Quests;
using Code.Lib;
using UnityEngine;

namespace Code.UI
{
    /// <summary>
    /// Opens the scene's panels, one at a time: showing a panel hides the one shown before.
    /// Panels are found in the scene by type, inactive ones included. A delayed show opens its
    /// panel unless it is hidden by type or by HideCurrent first; a show of a panel that is already
    /// open, or that opens before the delay ends, is done at once, so a panel closed after it stays
    /// closed. The back button is passed to the current panel, which may keep itself open.
    /// </summary>
    public class UiController : Singleton<UiController>
    {
        private UiViewMonoBehaviour current;
        private Coroutine pendingShow;
        private UiViewMonoBehaviour pendingView;

        /// <summary>
        /// The last panel shown, or null once it has been hidden.
        /// </summary>
        public UiViewMonoBehaviour CurrentView
        {
            get { return current != null && current.IsShown ? current : null; }
        }

        public ReallyClaimLandView ReallyClaimLandView
        {
            get { return Find<ReallyClaimLandView>(); }
        }

        public void ShowGlobalBuildListView()
        {
            Show(Find<GlobalBuildListView>());
        }

        public void HideGlobalBuildMenuIfActive()
        {
            HideIfActive<GlobalBuildListView>();
        }

        public void ShowUpgradeView(float _delay)
        {
            ShowAfter(Find<UpgradeView>(), _delay);
        }

        public void HideUpgradeViewIfActive()
        {
            HideIfActive<UpgradeView>();
        }

        public void ShowReallyClaimLandView(GameEntity _cell)
        {
            var view = Find<ReallyClaimLandView>();
            Show(view);
            if (view != null)
            {
                view.SetData(_cell);
            }
        }

        public void ShowReallyReplaceExistingBuildingView(GameEntity _cell, BuildingType _newType)
        {
            var view = Find<ReallyReplaceExistingBuildingView>();
            Show(view);
            if (view != null)
            {
                view.SetData(_cell, _newType);
            }
        }

        /// <summary>
        /// Cells queue up while the popup is open; it shows them one per OK.
        /// </summary>
        public void ShowClaimLandEffectPopupView(GameEntity _cell)
        {
            var view = Find<ClaimLandEffectPopupView>();
            if (view != null)
            {
                view.Add(_cell);
                Show(view);
            }
        }

        public void ShowFastForwardResultView(FastforwardResultEvent _event, float _delay)
        {
            var view = Find<FastForwardResultView>();
            if (view != null)
            {
                view.SetData(_event);
            }
            ShowAfter(view, _delay);
        }

        public void ShowGuideQuestOverviewUiView()
        {
            Show(Find<GuideQuestOverviewUiView>());
        }

        public void HideCurrent()
        {
            CancelPendingShow();
            if (CurrentView != null)
            {
                CurrentView.Hide();
            }
        }

        /// <summary>
        /// Shows _view and hides the panel shown before; a view already shown stays as it is.
        /// Public so scene buttons can open panels that no code opens.
        /// </summary>
        public void Show(UiViewMonoBehaviour _view)
        {
            if (_view == null)
            {
                return;
            }

            if (CurrentView != null && CurrentView != _view)
            {
                CurrentView.Hide();
            }

            if (pendingView == _view)
            {
                CancelPendingShow();
            }

            current = _view;
            if (!_view.IsShown)
            {
                _view.Show();
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && CurrentView != null && CurrentView.OnBackButtonPressed())
            {
                CurrentView.Hide();
            }
        }

        private void ShowAfter(UiViewMonoBehaviour _view, float _delay)
        {
            if (_delay <= 0 || _view == null || _view.IsShown)
            {
                Show(_view);
                return;
            }

            CancelPendingShow();
            pendingView = _view;
            pendingShow = StartCoroutine(ShowLater(_view, _delay));
        }

        private IEnumerator ShowLater(UiViewMonoBehaviour _view, float _delay)
        {
            yield return new WaitForSeconds(_delay);
            pendingShow = null;
            pendingView = null;
            Show(_view);
        }

        private void CancelPendingShow()
        {
            if (pendingShow != null)
            {
                StopCoroutine(pendingShow);
            }

            pendingShow = null;
            pendingView = null;
        }

        private void HideIfActive<T>() where T : UiViewMonoBehaviour
        {
            if (pendingView is T)
            {
                CancelPendingShow();
            }

            if (CurrentView is T)
            {
                CurrentView.Hide();
            }
        }

        private static T Find<T>() where T : UiViewMonoBehaviour
        {
            return FindObjectOfType<T>(true);
        }
    }
}
