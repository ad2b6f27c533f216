/*
 * Draws the progress bar and cost text for the next settlement from the unique NextSettlementCost
 * view-model component. The group's add event only sets a dirty flag, and Update redraws text and
 * bar at most once per frame. The bar animates toward the average fraction of each required
 * resource on hand, with distinct colors for gain and loss. The text lists the remaining deficit
 * per resource and an optional ETA.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Code.Lib;
using Code.Tools;
using DG.Tweening;
using Entitas;
using Entitas.CodeGenerator.Api;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
    [ViewModel]
    [Unique]
    public class NextSettlementCost : IComponent
    {
        public List<double> BuildCost;
        public IsBuildCommandExecutable.State State;
        public List<double> AvailableResources;
        public List<double> MaxResources;
        /// <summary>
        /// Seconds until the cost is covered. -1 means no estimate is possible, and NaN means some
        /// needed resource has no production.
        /// </summary>
        public double Eta;
    }

    public class NextSettlementProgressView : MonoBehaviour
    {
        private StringBuilder builder;
        private IGroup<ViewModelEntity> costGroup;
        private bool dirty;

        [SerializeField]
        private Image fillImage;

        [SerializeField]
        private Image fillPreviewImage;

        [SerializeField]
        private Image storageCapImage;

        [SerializeField]
        private TextMeshProUGUI text;

        [SerializeField]
        private Color normal;

        [SerializeField]
        private Color gain;

        [SerializeField]
        private Color loss;

        private Tween tween;
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private float storeFillAmount;

        private void Awake()
        {
            storageCapImage.fillAmount = 0;
            fillImage.fillAmount = 0;
        }

        private void Start()
        {
            builder = new StringBuilder(200);
            // This is the group's single entity, and UpdateBar and UpdateText read it with
            // GetSingleEntity.
            costGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.NextSettlementCost);
            costGroup.OnEntityAdded += (_group, _entity, _index, _component) => dirty = true;
            // A color pulse on the storage-cap image that loops back and forth forever. It is
            // created paused.
            tween = storageCapImage.DOColor(storageCapImage.color + Color.white * 0.2f, 1f).SetLoops(-1, LoopType.Yoyo);
            tween.Pause();
        }

        private void Update()
        {
            if (!dirty) {
                return;
            }

            dirty = false;
            UpdateText();
            UpdateBar();
        }

        private void UpdateBar()
        {
            // The fill is the mean of available / cost per resource with a nonzero cost, each
            // capped at 1. For example, cost [100, 0, 50] with available [50, 10, 80] gives (0.5 +
            // 1) / 2 = 0.75.
            var ns = costGroup.GetSingleEntity().nextSettlementCost;

            var val = 0.0;
            var count = 0;

            for (var i = 0; i < ns.BuildCost.Count; i++) {
                if (ns.BuildCost[i] == 0) {
                    continue;
                }

                val += Math.Min(1, ns.AvailableResources[i] / ns.BuildCost[i]);
                ++count;
            }

            // When no resource has a cost, the bar keeps its current fill.
            if (count == 0) {
                return;
            }

            var newFill = (float)val / count;
            var cmp = newFill - fillImage.fillAmount;

            // On a gain, the preview jumps to the new value in the gain color behind the bar. The
            // main fill then catches up after a 0.4 s delay.
            if (cmp > Mathf.Epsilon) {
                fillImage.DOKill();
                fillImage.DOFillAmount(newFill, 1.5f).SetDelay(0.4f);
                fillImage.color = normal;
                fillPreviewImage.fillAmount = newFill;
                fillPreviewImage.color = gain;
                fillPreviewImage.transform.SetAsFirstSibling();
            }
            else if (cmp < -Mathf.Epsilon) {
                fillImage.DOKill(false);
                fillImage.DOFillAmount(newFill, 1.5f);
                fillImage.color = loss;
                fillPreviewImage.fillAmount = newFill;
                fillPreviewImage.color = normal;
                fillPreviewImage.transform.SetAsLastSibling();
            }
        }

        private void UpdateText()
        {
            builder.Remove(0, builder.Length);
            var ns = costGroup.GetSingleEntity().nextSettlementCost;
            // Availability shown here comes from totalAvailableResources.Amount, not from the
            // component's AvailableResources list.
            Cost2String(ns.BuildCost, Contexts.sharedInstance.viewModel.totalAvailableResources.Amount, builder);
            ProductionTimeEstimate2String(ns);
            text.text = builder.ToString();
        }

        private void ProductionTimeEstimate2String(NextSettlementCost _nsc)
        {
            // Skips both the -1 and NaN markers, so no ETA text appears.
            if (double.IsNaN(_nsc.Eta) || _nsc.Eta <= 0) {
                return;
            }

            // Rounds to a 15 s step after adding 15. For example, 100 s gives round(115 / 15) = 8,
            // which is 120 s, and 7 s gives 15 s. A positive ETA never shows as 0.
            var eta = Math.Round((_nsc.Eta + 15) / 15) * 15;
            var ts = TimeSpan.FromSeconds(eta);
            builder.Append("   ETA: ");
            ts.ToNiceTimeString(builder);
        }

        private void Cost2String(List<double> _cost, List<double> _avail, StringBuilder _builder)
        {
            var numEntries = 0;
            for (var i = 0; i < _cost.Count; i++) {
                // Resources with no cost get no entry, and the separator goes only between
                // entries.
                if (_cost[i] <= 0) {
                    continue;
                }

                if (numEntries > 0) {
                    _builder.Append(" | ");
                }

                if (_avail[i] < _cost[i]) {
                    // The deficit is shown, so cost 100 with 40 available reads " in 60" in
                    // idle-number format.
                    var delta = _cost[i] - _avail[i];
                    _builder.Append(" in ");
                    _builder.Append(delta.ToIdleNum());
                    _builder.Append(string.Empty);
                }
                else {
                    _builder.Append("NOW!");
                }

                ++numEntries;
            }
        }
    }
}
