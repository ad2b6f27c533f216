/*
 * Popup that lists what claiming cells unlocks, showing one queued cell at a time. Cells are
 * queued with Add before the view is shown. OnPreShow shows the first cell, and each OK press
 * shows the next until the queue is empty, when the popup hides. Each entry lists the unlocked
 * terrain and buildings and any global production, cart capacity or prestige boosts on the cell.
 */
using System.Collections.Generic;
using System.Text;
using Code.Features;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class ClaimLandEffectPopupView : UiViewMonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI contentText;
        [SerializeField] private Button okButton;

        public Queue<GameEntity> ClaimQueue = new Queue<GameEntity>();

        void Start()
        {
            okButton.onClick.AddListener(OkButtonClicked);
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            // Takes the first cell from the queue here; if the queue is empty, the previous text
            // stays in place.
            ShowNextEffect();
            //start scale from zero
            transform.localScale = Vector3.zero;
        }

        public override void OnPostShow()
        {
            base.OnPostShow();
            // Scales from zero to full size over 0.3 seconds with an overshoot, after a 1.5 second
            // delay.
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(1.5f);
        }

        private void OkButtonClicked()
        {
            // The popup hides on the press after the last queued entry was shown.
            if (ClaimQueue.Count == 0)
            {
                Hide();
                return;
            }

            ShowNextEffect();
        }

        private void ShowNextEffect()
        {
            if (ClaimQueue.Count == 0) return;

            GameEntity cellWithEffect = ClaimQueue.Dequeue();
            var claimEffects = cellWithEffect.claimLandEffect;

            string content = string.Empty;
            foreach (TerrainType terrain in claimEffects.UnlocksTerrain)
            {
                content += $"You can now claim <color=green><uppercase>{terrain}</uppercase></color> tiles.\n";
            }

            foreach (BuildingType building in claimEffects.UnlocksBuilding)
            {
                // An S is added to each building name, and the uppercase tag shows the names in
                // capitals.
                content += $"You can now build <color=green><uppercase>{building}S</uppercase></color>.\n";
            }

            {
                StringBuilder sb = new StringBuilder();
                if (cellWithEffect.hasGlobalProductionBoost)
                {
                    GlobalProductionBoost globalProductionBoost = cellWithEffect.globalProductionBoost;
                    sb.Append("All ");
                    // Count stands for "any". For example, with BuildingType Count, a resource and
                    // multiplier 2, the line reads "All", then the resource's TextMeshPro text,
                    // then "Production x2".
                    if (globalProductionBoost.BuildingType != BuildingType.Count)
                    {
                        sb.Append(globalProductionBoost.BuildingType.ToString());
                        sb.Append(" ");
                    }

                    if (globalProductionBoost.ResourceType != ResourceType.Count)
                    {
                        sb.Append(globalProductionBoost.ResourceType.ResTypeToTmPro());
                        sb.Append(" ");
                    }

                    sb.Append("Production x");
                    sb.Append(globalProductionBoost.Multiplier);
                    sb.Append("\n");
                }

                if (cellWithEffect.hasGlobalCartCapacityBoost)
                {
                    GlobalCartCapacityBoost globalCartCapacity = cellWithEffect.globalCartCapacityBoost;
                    sb.Append("All ");
                    if (globalCartCapacity.BuildingType != BuildingType.Count)
                    {
                        sb.Append(globalCartCapacity.BuildingType.ToString());
                        sb.Append(" ");
                    }
                    sb.Append("Carts Capacity x");
                    sb.Append(globalCartCapacity.Multiplier);
                    sb.Append("\n");
                }

                if (cellWithEffect.hasGlobalPrestigeBoost)
                {
                    sb.Append("Prestige On Reset x");
                    sb.Append(cellWithEffect.globalPrestigeBoost.Multiplier);
                    sb.Append("\n");
                }

                // The builder's text is added after the unlock lines, so boosts appear last.
                content += sb;

                contentText.text = content;
            }
        }

        public void Add(GameEntity _forCell)
        {
            ClaimQueue.Enqueue(_forCell);
        }
    }
}
