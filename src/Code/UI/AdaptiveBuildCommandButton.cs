/*
 * Shows one build or upgrade option for the selected grid cell. The option is chosen by Index from
 * the view-model entities that carry SelectedGridCellBuildInfo. Start subscribes to that group and
 * then hides the object. Each added or updated entity whose Index matches makes the button visible
 * and rewrites its labels from that entity's info, and removing the shown entity hides it again.
 * One StringBuilder is cleared and reused for every label, so each text is copied out with
 * ToString before the next clear. A click turns the stored building type into a build command
 * entity in the input context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Code.Features;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Code.UI
{
    public class AdaptiveBuildCommandButton : MonoBehaviour
    {
        private IGroup<ViewModelEntity> group;
        private GroupChanged<ViewModelEntity> onAdded;
        private GroupUpdated<ViewModelEntity> onUpdated;
        private GroupChanged<ViewModelEntity> onRemoved;
        private Button button;
        public Text typeText;
        public Text actionText;
        public Text sustenanceCostText;
        public Text productionText;
        public Text produces;
        public TextMeshProUGUI costText;

        private BuildingType type;
        private StringBuilder builder;

        /// <summary>
        /// Slot this button answers to. Entities whose SelectedGridCellBuildInfo.Index differs are
        /// ignored, so each button on screen needs its own value.
        /// </summary>
        public int Index;

        /// <summary>
        /// Entity last drawn. RemoveButton compares against it, so removals for other slots leave
        /// this button visible.
        /// </summary>
        private Entity buildInfo;

        public void Start()
        {
            builder = new StringBuilder(200);
            group = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.SelectedGridCellBuildInfo);
            onAdded =
                (_group, _entity, _index, _component) => { UpdateButton(_entity); };
            onUpdated =
                (_group, _entity, _index, _previousComponent, _newComponent) => { UpdateButton(_entity); };
            onRemoved =
                (_group, _entity, _index, _component) => { RemoveButton(_entity); };
            group.OnEntityAdded += onAdded;
            group.OnEntityUpdated += onUpdated;
            group.OnEntityRemoved += onRemoved;
            button = GetComponent<Button>();
            button.onClick.AddListener(OnButtonClick);
            // The object is hidden only after subscribing, so the handlers still run while it is
            // inactive and UpdateButton can reactivate it. Unity calls Start only on an active
            // object, so the object must begin active for this wiring to happen.
            gameObject.SetActive(false);
        }

        public void OnDestroy()
        {
            // group stays null when Start never ran, and then there is nothing to unsubscribe.
            if (group == null)
            {
                return;
            }
            group.OnEntityAdded -= onAdded;
            group.OnEntityUpdated -= onUpdated;
            group.OnEntityRemoved -= onRemoved;
        }

        private void RemoveButton(Entity _entity)
        {
            if (_entity == buildInfo)
            {
                gameObject.SetActive(false);
            }
        }

        private void UpdateButton(ViewModelEntity _entity)
        {
            if (_entity.selectedGridCellBuildInfo.Index != Index) return;
            buildInfo = _entity;
            gameObject.SetActive(true);
            var info = _entity.selectedGridCellBuildInfo;
            type = info.Type;
            builder.Remove(0, builder.Length);
            // Upgrades label the level "Next Level: N" and the action "Upgrade <type>". New builds
            // show "Level: N", and a Village gets the action "Settle" instead of "Build <type>".
            if (info.IsUpgrade)
            {
                builder.Append("Next Level: ");
                builder.Append(info.NextLevel);
                typeText.text = builder.ToString();
                actionText.text = "Upgrade " + type;
            }
            else
            {
                builder.Append("Level: ");
                builder.Append(info.NextLevel);
                typeText.text = builder.ToString();
                if (info.Type == BuildingType.Village)
                    actionText.text = "Settle";
                else
                    actionText.text = "Build " + type;
            }
            var executables = Contexts.sharedInstance.input.isBuildCommandExecutable.IsExecutable;

            builder.Remove(0, builder.Length);
            Cost2String(info.BuildCost, info.ResourcesAvailable, builder);
            costText.text = builder.ToString();

            builder.Remove(0, builder.Length);
            Consumption2String(info.SustenanceCostOld, info.SustenanceCostNew, builder, info.NextLevel);
            sustenanceCostText.text = builder.ToString();
            // Consumption2String writes nothing when no entry is positive, so an empty text hides
            // the whole line.
            sustenanceCostText.gameObject.SetActive(!string.IsNullOrEmpty(sustenanceCostText.text));

            builder.Remove(0, builder.Length);
            Production2String(info.ProductionBoostOld, info.ProductionBoostNew, builder, info.NextLevel);
            productionText.text = builder.ToString();
            productionText.color = Color.green;
            productionText.gameObject.SetActive(!string.IsNullOrEmpty(productionText.text));
            // The "produces" label follows the production text, so both disappear together when
            // nothing is produced.
            produces.gameObject.SetActive(!string.IsNullOrEmpty(productionText.text));
            sustenanceCostText.color = Color.red;

            // executables is indexed by building type. The button is clickable only when that
            // type's flags include Executable, which is decided apart from the visibility set
            // above.
            button.interactable = (executables[type] & IsBuildCommandExecutable.State.Executable) != 0;
        }

        /// <summary>
        /// Uses the type from the most recent UpdateButton for this slot.
        /// </summary>
        public void OnButtonClick()
        {
            Contexts.sharedInstance.input.CreateEntity().AddBuildInputCommand(
                type,
                1,
                false
            );
        }

        /// <summary>
        /// Writes one line per resource with a positive cost, wrapped in a TextMeshPro color tag:
        /// red when the available amount is below the cost, green otherwise. List positions are
        /// cast to ResourceType, and _avail must be at least as long as _cost.
        /// </summary>
        private void Cost2String(List<double> _cost, List<double> _avail, StringBuilder _builder)
        {
            int count = 0;
            for (var i = 0; i < _cost.Count; i++)
            {
                if (_cost[i] <= 0) continue;
                if (count > 0) _builder.Append("\n");
                if (_avail[i] < _cost[i])
                {
                    _builder.Append("<#ff0000>");
                }
                else
                {
                    _builder.Append("<#00ff00>");
                }
                _builder.Append(_cost[i].ToString("N1"));
                _builder.Append(' ');
                _builder.Append((ResourceType)i);
                _builder.Append(" (");
                // Coverage is capped at 100 and rounded half up by adding 0.5 before truncating.
                // For example, 33 available against a cost of 40 gives 82.5, which becomes 83,
                // while 50 against 40 gives 100.
                var percent = (int) (System.Math.Min(100, _avail[i] / _cost[i] * 100) + 0.5);
                _builder.Append(percent);
                _builder.Append("%)");
                _builder.Append("</color>");
                count++;
            }
        }

        /// <summary>
        /// Joins every positive new cost as "-amount &lt;type&gt;/s", separated by ", ". Above
        /// level 1 each entry is prefixed by the old cost and " -&gt; ", so old 2 and new 3 give
        /// "-2.0 -&gt; -3.0 &lt;type&gt;/s". The old list is read at the same positions.
        /// </summary>
        private void Consumption2String(List<double> _sustenanceCostOld, List<double> _cost, StringBuilder _builder, int _nextLevel)
        {
            int count = 0;
            for (var i = 0; i < _cost.Count; i++)
            {
                if (_cost[i] <= 0) continue;
                if (count > 0)
                    _builder.Append(", ");
                if (_nextLevel > 1)
                {
                    _builder.Append('-');
                    _builder.Append(_sustenanceCostOld[i].ToString("N1"));
                    _builder.Append(" -> ");
                }
                _builder.Append('-');
                _builder.Append(_cost[i].ToString("N1"));
                _builder.Append(' ');
                _builder.Append((ResourceType)i);
                _builder.Append("/s");
                count++;
            }
        }

        /// <summary>
        /// Same layout as Consumption2String but without the minus signs, for example "1.5 -&gt;
        /// 2.0 &lt;type&gt;/s" above level 1.
        /// </summary>
        private void Production2String(List<double> _productionBoostOld, List<double> _prod, StringBuilder _builder, int _nextLevel)
        {
            int count = 0;
            for (var i = 0; i < _prod.Count; i++)
            {
                if (_prod[i] <= 0) continue;
                if (count > 0)
                    _builder.Append(", ");
                if (_nextLevel > 1)
                {
                    _builder.Append(_productionBoostOld[i].ToString("N1"));
                    _builder.Append(" -> ");
                }
                _builder.Append(_prod[i].ToString("N1"));
                _builder.Append(' ');
                _builder.Append((ResourceType)i);
                _builder.Append("/s");
                count++;
            }
        }
    }
}
