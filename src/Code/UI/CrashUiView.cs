/*
 * Crash screen whose OK button reloads the scene at build index 0.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Code.UI {
    public class CrashUiView : UiViewMonoBehaviour {
        // =========================================

        public Button Ok;
        
        // =========================================

        private void Awake() {

            Ok.onClick.AddListener(OkClick);
        }

        // =========================================

        void OkClick() {
            SceneManager.LoadScene(0); // hard reset
        }

        // =========================================
    }
}
