/*
 * Drives the dialog for claiming a grid cell. SetData fills the headline, the list of unlocks, the
 * cost and ETA text and the state of the Claim button from the target cell and the view-model
 * costs. Update calls SetData again about once per second while a cell is set, so affordability
 * and the ETA stay current. One shared StringBuilder holds first the unlock text and then the
 * message text, and it is cleared between them. OnClick selects the cell, queues a force-replacing
 * level-1 settlement build command and hides the view.
 */
using System.Text;
using Code.Lib;
using Code.Tools;
using Code.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
    /// <summary>
    /// Shows the cost, unlocks and requirements for claiming a grid cell.
    /// </summary>
    public class ReallyClaimLandView : UiViewMonoBehaviour
    {
        [SerializeField] TextMeshProUGUI messageText;
        [SerializeField] TextMeshProUGUI headline;
        [SerializeField] TextMeshProUGUI unlocksText;
        [SerializeField] TextMeshProUGUI buttonText;
        [SerializeField] Button ok;
        [SerializeField] GameObject unlocksRoot;
        /// <summary>
        /// Null until SetData is first called, so Update skips refreshing and OnClick depends on
        /// SetData having run.
        /// </summary>
        GameEntity targetCell;
        /// <summary>
        /// Time of the last refresh. OnPreShow resets it to 0, so the first Update after showing
        /// refreshes at once whenever more than one second has passed since startup.
        /// </summary>
        float lastUpdate;
        /// <summary>
        /// Reused for every string built here to avoid allocations. Each use must start by clearing
        /// it.
        /// </summary>
        readonly StringBuilder builder = new StringBuilder(100);

        public void Awake()
        {
            // Registered once in Awake, so the click handler is not added again each time the view
            // is shown.
            ok.onClick.AddListener(OnClick);
        }
        
        public override void OnPreShow()
        {
            base.OnPreShow();
            lastUpdate = 0;
        }

        public override void OnPostShow()
        {
            base.OnPostShow();
        }

        void Update()
        {
            // Throttles refreshes to at most one per second of Time.time.
            if (Time.time - lastUpdate > 1)
            {
                if (targetCell != null)
                {
                    SetData(targetCell);
                }

                lastUpdate = Time.time;
            }
        }

        public void SetData(GameEntity _targetCell)
        {
            targetCell = _targetCell;
            // Hidden cells get a generic headline, so their terrain type is not shown.
            if (targetCell.isHidden)
            {
                headline.text = "Hidden Cell";
            }
            else
            {
                headline.text = "Claim <color=green>" + _targetCell.terrain.Type;
            }
            
            // The unlock section appears only for visible cells that have a claim effect.
            // Otherwise its root is hidden and the builder is left for the message text.
            if (!_targetCell.isHidden && _targetCell.hasClaimLandEffect)
            {
                unlocksRoot.gameObject.SetActive(true);
                
                builder.Remove(0, builder.Length);
                builder.Append("<b>Shrine Of Knowledge</b>\n<size=-1>Unlocks <color=green>");
                // Shared by all the sections below, so ", " goes only between entries. For
                // example, one terrain unlock and one building unlock give "X Settlements, Y".
                var first = true;
                foreach (var u in _targetCell.claimLandEffect.UnlocksTerrain)
                {
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    
                    builder.Append(u);
                    builder.Append(" Settlements");
                    first = false;
                }
                
                foreach (var u in _targetCell.claimLandEffect.UnlocksBuilding)
                {
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    
                    builder.Append(u);
                    first = false;
                }
                
                if (_targetCell.hasGlobalProductionBoost)
                {
                    var gpb = _targetCell.globalProductionBoost;
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    
                    builder.Append("All ");
                    // A type equal to Count is treated as "any", so it is left out. With both
                    // types equal to Count and a multiplier of 2, the text reads "All Production
                    // x2".
                    if (gpb.BuildingType != BuildingType.Count)
                    {
                        builder.Append(gpb.BuildingType);
                        builder.Append(" ");
                    }

                    if (gpb.ResourceType != ResourceType.Count)
                    {
                        builder.Append(Res.ResTypeToTmPro(gpb.ResourceType));
                        builder.Append(" ");
                    }
                    
                    builder.Append("Production x");
                    builder.Append(gpb.Multiplier);
                    first = false;
                }
                
                if (_targetCell.hasGlobalCartCapacityBoost)
                {
                    var gpb = _targetCell.globalCartCapacityBoost;
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    
                    builder.Append("All ");
                    if (gpb.BuildingType != BuildingType.Count)
                    {
                        builder.Append(gpb.BuildingType);
                        builder.Append(" ");
                    }

                    builder.Append("Carts Capacity x");
                    builder.Append(gpb.Multiplier);
                    first = false;
                }
                
                if (_targetCell.hasGlobalPrestigeBoost)
                {
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    
                    builder.Append("Prestige On Reset x");
                    builder.Append(_targetCell.globalPrestigeBoost.Multiplier);
                    first = false;
                }
                
                unlocksText.text = builder.ToString();
            }
            else
            {
                unlocksRoot.gameObject.SetActive(false);
            }
            // Despite its name, this holds the claim cost of the selected cell. It is compared
            // against next.AvailableResources.
            var available = Contexts.sharedInstance.viewModel.selectedGridCellClaimCost.Cost;
            var next = Contexts.sharedInstance.viewModel.nextSettlementCost;
            var buildingAllowed = GameRules.IsBuildingAllowed(Contexts.sharedInstance, targetCell, BuildingType.Settlement);
            
            // The button is enabled only when the cost can be paid, the rules report Executable,
            // no construction is under way and the cell is not already owned.
            ok.interactable = EconomyUtils.CanPayCostWithRes(available, next.AvailableResources) &&
                     (buildingAllowed & IsBuildCommandExecutable.State.Executable) != 0 &&
                     !targetCell.hasConstruction && !targetCell.isPlayerOwned;
            // Clears the unlock text before the same builder is reused for the message.
            builder.Remove(0, builder.Length);
            if (!targetCell.isHidden)
            {
                // Cost and ETA are shown only for visible cells.
                Cost2String(available, next.AvailableResources, builder);
                ProductionTimeEstimate2String(next);
            }

            // The leading "</style>" closes any style left open by the text before it, such as the
            // ETA, before the missing-settlements line starts.
            if (!targetCell.isHidden && (buildingAllowed & IsBuildCommandExecutable.State.ContentLocked) != 0)
            {
                builder.Append("</style>\nMissing <style=\"missingresource\">");
                builder.Append(targetCell.terrain.Type);
                builder.Append(" Settlements");
            }

            // For hidden cells "Distant Lands" replaces the border message, because the else-if
            // checks the Locked flag only for visible cells.
            if (targetCell.isHidden)
            {
                builder.Append("\n<style=\"missingresource\">Distant Lands");
            }
            else if ((buildingAllowed & IsBuildCommandExecutable.State.Locked) != 0)
            {
                builder.Append("\n<style=\"missingresource\">Too Far From Border");
            }

            if ((buildingAllowed & IsBuildCommandExecutable.State.ForbiddenByQuest) != 0)
            {
                builder.Append("\n<style=\"missingresource\">Complete Your Quest First");
            }
            
            // Owned cells show no message at all, even if text was built above.
            if (targetCell.isPlayerOwned)
            {
                buttonText.text = "Already Claimed";
                messageText.text = string.Empty;
            }
            else
            {
                messageText.text = builder.ToString();
                buttonText.text = "Claim";
            }
        }

        void ProductionTimeEstimate2String(NextSettlementCost _nsc)
        {
            // A NaN or non-positive ETA appends nothing.
            if (!double.IsNaN(_nsc.Eta) && _nsc.Eta > 0)
            {
                // Pads by 15 s, then rounds to a multiple of 15. For example, an ETA of 100 gives
                // 115 / 15 = 7.67, which rounds to 8, or 120 s. An ETA of 1 gives 15 s.
                var secs = System.Math.Round((_nsc.Eta + 15) / 15) * 15;
                var ts = System.TimeSpan.FromSeconds(secs);
                builder.Append(" <style=missingresource>ETA: ");
                ts.ToNiceTimeString(builder);
                builder.Append("</style>");
            }
        }

        void OnClick()
        {
            // The build command acts on the selected cell, so the selection must be set before the
            // command entity is created.
            Contexts.sharedInstance.input.ReplaceSelectedGridCell(GridEntityExt.GetCellPosition(targetCell));
            // Requests one level of settlement, with ForceReplace set so an existing different
            // building does not block it.
            Contexts.sharedInstance.input.CreateEntity().AddBuildInputCommand(BuildingType.Settlement, 1, true);
            Hide();
        }
        
        /// <summary>
        /// Appends each resource with a positive cost, separated by two spaces, followed by its
        /// icon. A cost that is more than the amount available is wrapped in the missingresource
        /// style. For example, a cost of [0, 50, 20] with [_, 30, 40] available gives the styled 50
        /// with icon 1, then 20 with icon 2. _avail is indexed in the same way as _cost, so it must
        /// be at least as long.
        /// </summary>
        void Cost2String(System.Collections.Generic.List<double> _cost, System.Collections.Generic.List<double> _avail, StringBuilder _builder)
        {
            var count = 0;
            for (var i = 0; i < _cost.Count; i++)
            {
                if (_cost[i] > 0)
                {
                    if (count > 0)
                    {
                        _builder.Append("  ");
                    }
                    if (_avail[i] < _cost[i])
                    {
                        _builder.Append("<style=missingresource>");
                        _builder.Append(NumberExt.ToIdleNum(_cost[i]));
                        _builder.Append("</style>");
                    }
                    else
                    {
                        _builder.Append(NumberExt.ToIdleNum(_cost[i]));
                    }
                    // The list index is cast to ResourceType to choose the icon, so the cost order
                    // must match the enum.
                    _builder.Append(Res.ResTypeToTmPro((ResourceType) i));
                    count++;
                }
            }
        }
    }
}
