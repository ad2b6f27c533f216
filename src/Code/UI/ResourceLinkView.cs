/*
 * Switches the game UI mode to Link while this view is shown and back to Normal when it is hidden.
 */
using Code.Features;

namespace Code.UI {
    public class ResourceLinkView : UiViewMonoBehaviour {
        
        public void Awake()
        {
        }

        public override void OnPreShow()
        {
            base.OnPreShow();
            Contexts.sharedInstance.viewModel.ReplaceGameUiMode(GameUiMode.Mode.Link);
        }

        public override void OnPostHide()
        {
            base.OnPostHide();
            Contexts.sharedInstance.viewModel.ReplaceGameUiMode(GameUiMode.Mode.Normal);
        }
    }
}
