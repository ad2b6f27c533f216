/*
 * Popup showing the outcome of a fast-forward: the elapsed time, the resources gained and whether
 * the reward was doubled. Its buttons change no resources themselves; they only set flags on the
 * unique result event entity, either requesting a rewarded ad or asking for the result to be
 * applied. While shown, it listens to the rewarded-video availability group so the double button
 * follows ad availability. It subscribes in OnPreShow and unsubscribes in OnPostHide.
 */
using System.Text;
using Code.Lib;
using Code.Tools;
using Code.Tools.GameData;
using Code.UI;
using DG.Tweening;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Code.Features
{
    public class FastForwardResultView : UiViewMonoBehaviour
    {

        [SerializeField] private GameObject thankYou;
        [SerializeField] private GameObject mapUpdated;
        
        [SerializeField] private TextMeshProUGUI timeText;
        [SerializeField] private TextMeshProUGUI resourceText;
        [SerializeField] private Button okButton;
        [SerializeField] private Button doubleButton;

        public void Awake()
        {
            okButton.onClick.AddListener(OkButtonClick);
            doubleButton.onClick.AddListener(DoubleButtonClick);
        }

        private void DoubleButtonClick()
        {
            var contextsInstance = Contexts.sharedInstance;
            // Only raises a request flag on the result entity; no resources change here.
            contextsInstance.gameEvents.fastforwardResultEventEntity.isShowRewardedAdRequest = true;
        }

        private void OkButtonClick()
        {
            var contextsInstance = Contexts.sharedInstance;
            var resultEvent = contextsInstance.gameEvents.fastforwardResultEventEntity;
            // The result entity may already be gone, in which case the popup simply closes.
            if (resultEvent != null)
            {
                resultEvent.isApplyFastforwardResultEvent = true;
            }

            Hide();
        }

        public override bool OnBackButtonPressed()
        {
            GameEventsEntity resultEvent = Contexts.sharedInstance.gameEvents.fastforwardResultEventEntity;
            resultEvent.isApplyFastforwardResultEvent = true;

            return true;
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            // Starts at zero scale so the OutBack tween in OnPostShow grows it to full size over
            // 0.6 seconds.
            transform.localScale = Vector3.zero;
            // The map-updated notice appears when no map version is stored or the stored one is
            // below InitialMap.Version.
            mapUpdated.gameObject.SetActive(!Contexts.sharedInstance.game.hasMapVersion || Contexts.sharedInstance.game.mapVersion.Value < InitialMap.Version);

            var rewardedVideoGroup = Contexts.sharedInstance.appState.GetGroup(AppStateMatcher.RewardedVideoAvailable);
            // These subscriptions must be paired with the removals in OnPostHide, or each showing
            // would add another pair of handlers.
            rewardedVideoGroup.OnEntityAdded += AdsVail;
            rewardedVideoGroup.OnEntityRemoved += AdsGone;
        }

        private void AdsGone(IGroup<AppStateEntity> _group, AppStateEntity _entity, int _index, IComponent _component)
        {
            UpdateDoubleButtonInteractable();
        }

        private void AdsVail(IGroup<AppStateEntity> _group1, AppStateEntity _appStateEntity, int _i,
            IComponent _component1)
        {
            UpdateDoubleButtonInteractable();
        }

        public override void OnPostShow()
        {
            base.OnPostShow();
            transform.DOScale(Vector3.one, .6f).SetEase(Ease.OutBack);
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            var rewardedVideoGroup = Contexts.sharedInstance.appState.GetGroup(AppStateMatcher.RewardedVideoAvailable);
            rewardedVideoGroup.OnEntityAdded -= AdsVail;
            rewardedVideoGroup.OnEntityRemoved -= AdsGone;
        }

        public void SetData(FastforwardResultEvent _resultEvent)
        {
            UpdateDoubleButtonInteractable();

            var timeSpan = System.TimeSpan.FromSeconds(_resultEvent.TimespanSeconds);

            thankYou.gameObject.SetActive(_resultEvent.IsDoubleActive);

            var stringBuilder = new StringBuilder();
            timeSpan.ToNiceTimeString(stringBuilder);
            timeText.text = stringBuilder.ToString();

            StringBuilder _builder = new StringBuilder(200);
            var resourcesGained = _resultEvent.ResourcesGained;
            int amount = 0;
            // Only resources flagged in VIRTUAL_RESOURCES are listed, each as a number followed by
            // its icon markup. The amount variable counts entries already written, so a five-space
            // gap goes before every listed entry but the first.
            for (int i = 0; i < _resultEvent.ResourcesGained.Count; i++)
            {
                if (!ResourceTools.VIRTUAL_RESOURCES[i])
                {
                    continue;
                }

                if (i > 0 && amount > 0)
                {
                    _builder.Append("     ");
                }

                // The 2x prefix marks each positive amount when the reward is already doubled.
                if (_resultEvent.IsDoubleActive && resourcesGained[i] > Mathf.Epsilon)
                {
                    _builder.Append("2x ");
                }

                _builder.Append(resourcesGained[i].ToIdleNum());
                _builder.Append(Res.ResTypeToTmPro((ResourceType) i));
                

                ++amount;
            }

            resourceText.text = _builder.ToString();
        }

        private void UpdateDoubleButtonInteractable()
        {
            var contextsInstance = Contexts.sharedInstance;
            var resultEvent = contextsInstance.gameEvents.hasFastforwardResultEvent
                ? contextsInstance.gameEvents.fastforwardResultEvent
                : null;
            var isDoubleActive = resultEvent != null && resultEvent.IsDoubleActive;
            // The button is enabled only when the reward is not already doubled, a rewarded video
            // is available and IronSource does not report the Startup placement as capped.
            doubleButton.interactable = !isDoubleActive && contextsInstance.appState.isRewardedVideoAvailable &&
                                        !IronSource.Agent.isBannerPlacementCapped("Startup");
        }
    }
}
