/*
 * View with a close button that hides it and a delete button that removes the saved game and
 * restarts from the first scene in the build.
 */
using Code.Features.LoadSave;
using Code.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Code.UI
{
    public class DmView : UiViewMonoBehaviour
    {
        [SerializeField] private Button closeButton;
        [SerializeField] private Button deleteSaveButton;

        private float lastOpen;
        private int openCount;

        private void Start()
        {
            closeButton.onClick.AddListener(CloseClicked);
            deleteSaveButton.onClick.AddListener(DeleteSave);
        }

        private void DeleteSave()
        {
            SaveGameTools.Delete();
            // A SaveSuppressed marker tagged "ManualDelete" is added to the appState context
            // before the scene reload.
            var r = Contexts.sharedInstance.appState.CreateEntity();
            r.AddSaveSuppressed("ManualDelete");
            SceneManager.LoadScene(0);
        }

        private void CloseClicked()
        {
            Hide();
        }
    }
}
