/*
 * Declares the meta-state reset counter that ExecuteGameResetSystem increments. It also defines a
 * view that shows the prestige total and, on a smaller second line, the gain per reset. The view
 * refreshes whenever the prestige or the prestige-gained-on-reset group reports an added entity,
 * and once at start.
 */
using System.Text;
using Code.Tools;
using Code.UI;
using Entitas;
using Entitas.CodeGenerator.Api;
using TMPro;
using UnityEngine;

namespace Code.Features
{
#pragma warning disable 0649

    [GameMetaState]
    [Unique]
    public class Resets : IComponent
    {
        public int Value;
    }

#pragma warning restore 0649
}

namespace Code.UI
{
    public class PrestigeView : MonoBehaviour
    {
        public TextMeshProUGUI Text;

        /// <summary>
        /// Reused for every refresh and emptied before each new text, so no new builder is
        /// allocated.
        /// </summary>
        StringBuilder builder;

        void Start()
        {
            builder = new StringBuilder(200);

            var buildingGroup = Contexts.sharedInstance.gameMetaState
                                        .GetGroup(GameMetaStateMatcher.Prestige);
            buildingGroup.OnEntityAdded += BuildingGroupOnOnEntityAdded;

            var infoGroup = Contexts.sharedInstance.viewModel
                                     .GetGroup(ViewModelMatcher.PrestigeGainedOnReset);
            infoGroup.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                UpdateText();
            };

            UpdateText();
        }

        void BuildingGroupOnOnEntityAdded(IGroup<GameMetaStateEntity> _group,
                                          GameMetaStateEntity _entity,
                                          int _index,
                                          IComponent _component)
        {
            UpdateText();
        }

        void UpdateText()
        {
            // Without a prestige component the view shows a plain zero and skips the preview line.
            if (!Contexts.sharedInstance.gameMetaState.hasPrestige)
            {
                Text.text = "0";
                return;
            }

            // Removing the whole length empties the builder while keeping its capacity.
            builder.Remove(0, builder.Length);
            builder.Append(
                Contexts.sharedInstance.gameMetaState.prestige.Value.ToIdleNum());
            // The second line reads the preview's Total without checking that the component
            // exists, which relies on CreatePrestigeSystem having created it.
            builder.Append(
                "\n<size=-1>+" +
                Contexts.sharedInstance.viewModel.prestigeGainedOnReset.Total.ToIdleNum() +
                "/R");
            Text.text = builder.ToString();
        }
    }
}
