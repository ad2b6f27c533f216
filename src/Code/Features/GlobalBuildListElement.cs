/*
 * A single card in the global build list for one GlobalBuildInfo entry, showing the name, the cost
 * and either production or a transport icon, and sliding its selection panel up when building is
 * allowed. SetBuildInfoEntity stores the entry and runs UpdateUI, which refreshes the texts and
 * overlays, animates cost rises and finally calls UpdateAllowed. UpdateAllowed combines the
 * build-executable flags for the type, the lock state and the not-yet-seen list, then passes the
 * result to SetAllowed and ShowButton. While the card is shown, updates to the build-executable
 * input component re-run UpdateAllowed. OnPreShow adds that subscription and OnPostHide removes
 * it, so the two calls must stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Code.Lib;
using Code.Tools;
using DG.Tweening;
using Entitas;
using Gamelogic.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
    public class GlobalBuildListElement : Code.UI.UiViewMonoBehaviour
    {
        public TextMeshProUGUI Headline;
        public TextMeshProUGUI Production;
        public TextMeshProUGUI Cost;
        [SerializeField] public Toggle toggle;
        [SerializeField] private GameObject selectionShiftingPanel;
        [SerializeField] private Image disabledOverlay;
        [SerializeField] private Image costFlashingBackground;
        [SerializeField] private Button button;
        [SerializeField] private Button acknowledgeUnlockButton;
        [SerializeField] private GameObject lockOverlay;
        [SerializeField] private GameObject unlockOverlay;
        [SerializeField] private GameObject transportProvisionRoot;
        [SerializeField] private GameObject productionProvisionRoot;
        [SerializeField] private Image transportProvisionIcon;
        
        /// <summary>
        /// The authored y offset of the selection panel, read in Awake. ShowButton slides the panel
        /// to this offset when building is allowed and back to zero otherwise.
        /// </summary>
        private float selectionYDistance;
        private StringBuilder builder = new StringBuilder(200);
        public Color MissingResourceColor;
        /// <summary>
        /// Shared by every element: a TMPro color tag built from the MissingResourceColor of
        /// whichever element fills it first, used by Cost2String for amounts the player cannot
        /// afford.
        /// </summary>
        private static string s_missingResourceColorCache;
        public GlobalBuildInfo.Entry buildInfo;
        private BuildingType lastType;
        private bool hasLastType;
        /// <summary>
        /// The cost from the previous UpdateUI, compared with the new cost to choose between a
        /// tween, an immediate redraw or leaving the text as it is.
        /// </summary>
        private List<double> oldCost;
        /// <summary>
        /// The cost values currently drawn. TweenCost moves them toward buildInfo.Cost step by
        /// step.
        /// </summary>
        private List<double> currentShownCost;
        private bool oldCanPay;
        private Code.Lib.TutorialUiTarget tutorialUiTarget;
        private Coroutine costTween;

        private void Awake()
        {
            selectionYDistance = selectionShiftingPanel.GetComponent<RectTransform>().anchoredPosition3D.y;
            toggle.onValueChanged.AddListener(Toggled);
            button.onClick.AddListener(OnButtonClick);
            acknowledgeUnlockButton.onClick.AddListener(AcknowledgeUnlockButtonPressed);
            oldCost = ResourceTools.CreateResourceList();
            currentShownCost = ResourceTools.CreateResourceList();
            costFlashingBackground.enabled = false;
            lockOverlay.gameObject.SetActive(false);
            unlockOverlay.gameObject.SetActive(false);
            // The tutorial target sits on the button, and UpdateUI sets its tag from the building
            // type.
            tutorialUiTarget = button.gameObject.AddComponent<TutorialUiTarget>();
        }

        void AcknowledgeUnlockButtonPressed()
        {
            Contexts contexts = Contexts.sharedInstance;
            // Removes the type from the not-yet-seen dictionary, then replaces the component with
            // the same dictionary so Entitas raises its replaced event for anything watching it.
            contexts.gameMetaState.contentNotYetSeenState.BuildingState.Remove(buildInfo.Type);
            contexts.gameMetaState.ReplaceContentNotYetSeenState(contexts.gameMetaState.contentNotYetSeenState.BuildingState);
            // Redrawing hides the unlock overlay and lets UpdateAllowed allow this entry again.
            UpdateUI(buildInfo);
        }

        void Toggled(bool _isOn)
        {
            UpdateAllowed();
        }

        public void Start()
        {
        }

        public void OnValidate()
        {
            // Runs in the editor when values change, so the shared tag follows edits to
            // MissingResourceColor.
            s_missingResourceColorCache = "<#" + UnityExt.ToHexString(MissingResourceColor) + ">";
        }

        public void SetBuildInfoEntity(GlobalBuildInfo.Entry _entity)
        {
            buildInfo = _entity;
            UpdateUI(buildInfo);
        }

        public override void OnPreShow()
        {
            base.OnPreShow();

            // Fills the shared color tag before any cost text is drawn. The list view calls
            // OnPreShow before SetBuildInfoEntity.
            if (string.IsNullOrEmpty(s_missingResourceColorCache))
            {
                s_missingResourceColorCache = "<#" + UnityExt.ToHexString(MissingResourceColor) + ">";
            }

            IGroup<InputEntity> group = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsBuildCommandExecutable);
            // Re-evaluates on every change to the build-executable component. OnPostHide removes
            // this handler again.
            group.OnEntityUpdated += InputGroupOnOnEntityUpdated;
        }

        public override void OnPostShow()
        {
            base.OnPostShow();
            // The panel starts in the lowered position, and the next UpdateAllowed slides it up if
            // building is allowed.
            selectionShiftingPanel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            IGroup<InputEntity> group = Contexts.sharedInstance.input.GetGroup(InputMatcher.IsBuildCommandExecutable);
            group.OnEntityUpdated -= InputGroupOnOnEntityUpdated;
            selectionShiftingPanel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        void InputGroupOnOnEntityUpdated(IGroup<InputEntity> _group1, InputEntity _inputEntity, int _i,
            IComponent _previousComponent, IComponent _newComponent1)
        {
            UpdateAllowed();
        }

        private bool UpdateAllowed()
        {
            // Reads the flags for this building type only, from the shared input context.
            IsBuildCommandExecutable.State exec =
                Contexts.sharedInstance.input.isBuildCommandExecutable.IsExecutable[buildInfo.Type];

            IsBuildCommandExecutable.State confirmOrDeny = IsBuildCommandExecutable.State.NotAllowed |
                                           IsBuildCommandExecutable.State.MissingSettlement |
                                           IsBuildCommandExecutable.State.BuildingInProgress |
                                           IsBuildCommandExecutable.State.InvalidTerrain |
                                           IsBuildCommandExecutable.State.Upgradable;

            // Any one of these five flags denies. For example, exec equal to InvalidTerrain gives
            // false, while a flag outside the mask, such as OccupiedWithOtherBuilding alone,
            // leaves allowed true.
            bool allowed = (exec & confirmOrDeny) == 0;

            allowed = allowed && buildInfo.LockState == ContentLock.Unlocked;

            // A type still in the not-yet-seen list stays disallowed until its unlock is
            // acknowledged.
            allowed = allowed && (!Contexts.sharedInstance.gameMetaState.hasContentNotYetSeenState ||
                                  !Contexts.sharedInstance.gameMetaState.contentNotYetSeenState.BuildingState
                                      .ContainsKey(buildInfo.Type));
            
            SetAllowed(allowed);
            return allowed;
        }

        void SetAllowed(bool _allowed)
        {
            // The grey overlay appears only on a disallowed, unselected card while a grid cell is
            // selected and neither the lock nor the unlock overlay is active. UpdateUI sets those
            // overlays before it calls this.
            disabledOverlay.enabled = !_allowed && !toggle.isOn && Contexts.sharedInstance.input.hasSelectedGridCell &&
                                      !lockOverlay.gameObject.activeSelf && !unlockOverlay.gameObject.activeSelf;
            toggle.interactable = _allowed;
            ShowButton(_allowed);
        }

        private void ShowButton(bool _isOn)
        {
            // Kills any running move first, so a show tween and a hide tween never run on the
            // panel at once.
            selectionShiftingPanel.GetComponent<RectTransform>().DOKill();
            if (_isOn)
            {
                selectionShiftingPanel.GetComponent<RectTransform>()
                    .DOAnchorPos(new Vector2(0, selectionYDistance), 0.35f).SetEase(Ease.OutBack);
            }
            else
            {
                selectionShiftingPanel.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.25f);
            }
        }

        void UpdateUI(GlobalBuildInfo.Entry _entry)
        {
            // Skips any entry other than the stored buildInfo.
            if (_entry != buildInfo)
            {
                return;
            }

            // True only when the previous update showed the same building type. After a first show
            // or a type change the cost is not tweened and the tutorial tag is set.
            bool wasShown = hasLastType && lastType == buildInfo.Type;
            lastType = buildInfo.Type;
            hasLastType = true;

            Headline.text = _entry.Type.ToString();

            if (_entry.Type == BuildingType.Shaman)
            {
                Headline.text = "Shaman (Forest)";
            }

            Contexts contexts = Contexts.sharedInstance;
            // A rise in the largest cost value starts the animation. For example, an old maximum
            // of 100 and a new one of 150 starts TweenCost, restarting it if one is already
            // running.
            if (wasShown && _entry.Cost.Max() > oldCost.Max())
            {
                if (costTween != null)
                {
                    StopCoroutine(costTween);
                }
                costTween = StartCoroutine(TweenCost());
            }
            else
            {
                // Otherwise the text is redrawn at once when affordability or any single cost
                // value changed, and left as it is when nothing changed.
                bool costEqual = oldCanPay == _entry.EnoughResources;
                // Compares every resource, the same count that TweenCost animates.
                for (int i = 0; i < (int)ResourceType.Count; i++)
                {
                    if (oldCost[i] != _entry.Cost[i])
                    {
                        costEqual = false;
                        break;
                    }
                }

                if (!costEqual)
                {
                    if (costTween != null)
                    {
                        StopCoroutine(costTween);
                        costTween = null;
                    }
                    // Snapping currentShownCost to the new cost makes a later TweenCost start from
                    // what is on screen.
                    currentShownCost.Clear();
                    currentShownCost.AddRange(_entry.Cost);
                    builder.Remove(0, builder.Length);
                    Cost2String(_entry.Cost, contexts.viewModel.totalAvailableResources.Amount, builder);
                    Cost.text = builder.ToString();
                }
            }

            builder.Remove(0, builder.Length);
            // These storage-type buildings show the icon of the first resource they collect
            // instead of a production line.
            if (_entry.Type == BuildingType.FoodStore || _entry.Type == BuildingType.Stockpile || _entry.Type == BuildingType.Library)
            {
                productionProvisionRoot.gameObject.SetActive(false);
                transportProvisionRoot.gameObject.SetActive(true);
                transportProvisionIcon.sprite = Res.ResTypeToSprite(BalanceTools.CollectedResourceTypesForBuildingType(_entry.Type).First());
            }
            else
            {
                Production2String(BalanceTools.BuildingProduction(contexts, _entry.Type, 1), builder);
                productionProvisionRoot.gameObject.SetActive(true);
                transportProvisionRoot.gameObject.SetActive(false);
                Production.text = builder.ToString();
            }

            // The button is clickable whenever resources suffice, independent of the allowed state
            // that UpdateAllowed sets on the toggle.
            button.interactable = buildInfo.EnoughResources;

            lockOverlay.gameObject.SetActive(buildInfo.LockState == ContentLock.Hinted);

            bool showUnlockOverlay = contexts.gameMetaState.hasContentNotYetSeenState && contexts.gameMetaState.contentNotYetSeenState.BuildingState.ContainsKey(buildInfo.Type);
            unlockOverlay.gameObject.SetActive(showUnlockOverlay);

            // Must run after the overlays are set, because SetAllowed reads their active state.
            UpdateAllowed();

            // Stored last, so the next call compares against this cost.
            oldCost.Clear();
            oldCost.AddRange(_entry.Cost);

            oldCanPay = _entry.EnoughResources;

            // The tutorial tag changes only when the type shown changes.
            if (!wasShown)
            {
                tutorialUiTarget.SetUiTag(buildInfo.Type.ToString());
            }
            
        }

        /// <summary>
        /// Eases the drawn cost toward buildInfo.Cost, redrawing about every 0.05 s, while the cost
        /// background flashes white and fades out over 0.6 s.
        /// </summary>
        IEnumerator TweenCost()
        {
            WaitForSeconds wait = new WaitForSeconds(0.05f);
            float t = 0;

            // Completes any running fade first, so the new flash starts from full white.
            costFlashingBackground.DOKill(true);
            costFlashingBackground.color = Color.white;
            costFlashingBackground.enabled = true;
            costFlashingBackground.DOFade(0.0f, 0.6f).OnComplete(() => { costFlashingBackground.enabled = false; });
            // Each pass closes the fraction t of the remaining gap: a gap of 100 moves 5, then 9.5
            // of the remaining 95, and so on. The loop ends only after a pass whose t is above 1,
            // which clamps to 1 and lands exactly on the target.
            while (t <= 1)
            {
                t += 0.05f;
                for (int i = 0; i < (int)ResourceType.Count; i++)
                {
                    currentShownCost[i] = currentShownCost[i] + (buildInfo.Cost[i] - currentShownCost[i]) * Mathf.Clamp01(t);
                }

                builder.Remove(0, builder.Length);
                // Reads the current available resources on every pass, so the colors follow
                // affordability while the numbers animate.
                Cost2String(currentShownCost, Contexts.sharedInstance.viewModel.totalAvailableResources.Amount, builder);
                Cost.text = builder.ToString();
                yield return wait;
            }
        }

        public void OnButtonClick()
        {
            InputContext inputContext = Contexts.sharedInstance.input;
            // Queues a build of this type as a new input entity. The last argument is false here,
            // while the replace dialog sends true.
            inputContext.CreateEntity().AddBuildInputCommand(buildInfo.Type, 1, false);
        }

        private void Cost2String(List<double> _cost, List<double> _avail, StringBuilder _builder)
        {
            // Writes one line per positive cost as the amount plus the resource icon. Each line
            // uses the shared missing tag when less is available than the cost, and white
            // otherwise; for example, cost 30 with 10 available is drawn in the missing color.
            int colored = 0;
            for (int i = 0; i < _cost.Count; i++)
            {
                // The negated comparison also skips NaN values, not only zero and negative ones.
                if (!(_cost[i] > 0))
                {
                    continue;
                }

                if (colored > 0)
                {
                    _builder.Append("\n");
                }

                if (_avail[i] < _cost[i])
                {
                    _builder.Append(s_missingResourceColorCache);
                }
                else
                {
                    _builder.Append("<#ffffff>");
                }

                _builder.Append(_cost[i].ToIdleNum());
                _builder.Append(Res.ResTypeToTmPro((ResourceType) i));
                _builder.Append("</color>");
                colored++;
            }

            // With no positive cost at all, "FREE" is written instead.
            if (colored == 0)
            {
                _builder.Append("FREE");
            }
        }

        /// <summary>
        /// Walks the values the same way for production, joining entries with commas and adding "
        /// /s". Nothing is written when no value is positive.
        /// </summary>
        private void Production2String(List<double> _prod, StringBuilder _builder)
        {
            int colored = 0;
            for (int i = 0; i < _prod.Count; i++)
            {
                if (!(_prod[i] > 0))
                {
                    continue;
                }

                if (colored > 0)
                {
                    _builder.Append(", ");
                }

                _builder.Append(_prod[i].ToIdleNum());
                _builder.Append(Res.ResTypeToTmPro((ResourceType) i));
                _builder.Append(" /s");
                colored++;
            }
        }
    }
}
