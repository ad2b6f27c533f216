/*
 * Shows the reset panel with the current prestige and the prestige the next reset would give. The
 * reset needs two clicks. The first click only arms the button and changes its label. The second
 * creates a reset game event entity and hides the panel. While shown, the panel sets the UI mode
 * to reset and listens to the prestige preview group to refresh its texts. On hide it stops
 * listening and restores the normal mode.
 */
using Code.Tools;
using Code.UI;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
#pragma warning disable 0649

    public class ResetGameUiView : UiViewMonoBehaviour
    {
        [SerializeField] TMPro.TextMeshProUGUI text;
        [SerializeField] TMPro.TextMeshProUGUI currentStatusText;
        [SerializeField] TMPro.TextMeshProUGUI buttonText;
        [SerializeField] Button button;

        /// <summary>
        /// Confirmation state: 0 means not yet armed and 1 means armed. It is set back to 0 each
        /// time the panel is shown.
        /// </summary>
        int buttonClicks;

        void Awake()
        {
            button.onClick.AddListener(ButtonClicked);
        }

        void ButtonClicked()
        {
            // The first click arms the button and returns without creating any event.
            if (buttonClicks == 0)
            {
                buttonClicks = 1;
                UpdateButtonText();
                return;
            }

            if (buttonClicks == 1)
            {
                // Flagging a new entity is enough for the reset systems, which collect
                // ResetGameEvent on being added.
                Contexts.sharedInstance.gameEvents.CreateEntity()
                        .isResetGameEvent = true;

                Hide();
            }
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            Contexts.sharedInstance.viewModel.ReplaceGameUiMode(GameUiMode.Mode.ResetGame);

            // This subscription is paired with the removal in OnPostHide. A second show without a
            // hide in between would add the handler twice.
            Contexts.sharedInstance.viewModel
                    .GetGroup(ViewModelMatcher.PrestigeGainedOnReset)
                    .OnEntityAdded += PrestigeInfoChanged;

            buttonClicks = 0;
            UpdateText();
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            Contexts.sharedInstance.viewModel
                    .GetGroup(ViewModelMatcher.PrestigeGainedOnReset)
                    .OnEntityAdded -= PrestigeInfoChanged;
            Contexts.sharedInstance.viewModel.ReplaceGameUiMode(GameUiMode.Mode.Normal);
        }

        void PrestigeInfoChanged(IGroup<ViewModelEntity> _group,
                                 ViewModelEntity _entity,
                                 int _index,
                                 IComponent _component)
        {
            UpdateText();
        }

        void UpdateText()
        {
            // Without a preview component only the main text changes, and the status and button
            // texts keep their previous content.
            if (!Contexts.sharedInstance.viewModel.hasPrestigeGainedOnReset)
            {
                text.text = "Nothing to show";
                return;
            }

            currentStatusText.text =
                $"You currently have <color=\"green\">{Contexts.sharedInstance.gameMetaState.prestige.Value} prestige</color>.";

            var info = Contexts.sharedInstance.viewModel.prestigeGainedOnReset;

            text.text = $"You will gain <b><color=\"green\">" +
                $"{info.Total.ToIdleNum()} prestige</b></color>.";

            // Refreshing the button here keeps the armed label when the preview changes during a
            // confirmation.
            UpdateButtonText();
        }

        void UpdateButtonText()
        {
            if (buttonClicks == 0)
            {
                buttonText.text = "Reset";
            }

            if (buttonClicks == 1)
            {
                buttonText.text = "Press Again To Confirm!";
            }
        }
    }

#pragma warning restore 0649
}
