/*
 * Shows one resource type's available amount and per-second production on two lines, each
 * formatted with ToIdleNum. Add events from the TotalProduction and TotalAvailableResources groups
 * only set a dirty flag. Update redraws at most once per frame, so a burst of changes costs one
 * rebuild.
 */
using System;
using System.Text;
using Code.Features;
using Code.Tools;
using UnityEngine;

namespace Code.UI
{
    public class ResourceView : MonoBehaviour
    {
        public ResourceType Type;
        public TMPro.TextMeshProUGUI Text;
        private StringBuilder builder;
        private bool dirty;

        [SerializeField] private UnityEngine.UI.Image icon;

        private void Start()
        {
            builder = new StringBuilder(200);
            // Only additions are watched; replacing a component in place raises an addition too, so
            // it also marks the view dirty.
            var productionGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.TotalProduction);
            productionGroup.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                dirty = true;
            };
            var amountGroup = Contexts.sharedInstance.viewModel.GetGroup(ViewModelMatcher.TotalAvailableResources);
            amountGroup.OnEntityAdded += (_group, _entity, _index, _component) =>
            {
                dirty = true;
            };

            // The icon is set once at Start; changing Type later updates the text but not the
            // sprite.
            icon.sprite = Res.ResTypeToSprite(Type);
            UpdateText();
        }

        private void Update()
        {
            if (!dirty)
                return;
            dirty = false;
            UpdateText();
        }

        private void UpdateText()
        {
            var context = Contexts.sharedInstance.viewModel;
            // Until both unique components exist, the previous text stays on screen.
            if (!context.hasTotalAvailableResources || !context.hasTotalProduction)
                return;

            builder.Remove(0, builder.Length);
            // The enum value of Type is the index into both normalized arrays.
            builder.Append(Code.Tools.NumberExt.ToIdleNum(context.totalAvailableResources.NormalizedAmount[(int)Type]));
            // The TextMeshPro size tag renders the "+<production>/s" line two units smaller than
            // the amount line.
            builder.Append("\n<size=-2>+");
            builder.Append(Code.Tools.NumberExt.ToIdleNum(context.totalProduction.Normalized[(int) Type]));
            builder.Append("/s");

            Text.text = builder.ToString();
        }
    }
}
