/*
 * Shows one tutorial text box. An optional button, spacer and darkening backdrop always appear or
 * disappear together. SetText fills in the text and shows the box at once or after a delay, and a
 * newer delayed call cancels a pending one. The whole object starts hidden and is hidden again
 * whenever a game-loaded event fires.
 */
using System.Collections;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Lib
{
    public class TutorialMessage : Singleton<TutorialMessage>
    {
        [SerializeField] TextMeshProUGUI text;
        [SerializeField] Button button;
        [SerializeField] RectTransform verticalSpacer;
        [SerializeField] RectTransform darken;
        [SerializeField] RectTransform main;
        IGroup<GameEventsEntity> gameLoadedGroup;
        GroupChanged<GameEventsEntity> onGameLoaded;

        void Start()
        {
            // This hides the instance's whole GameObject, not only the box held in main.
            Instance.gameObject.SetActive(false);
            button.gameObject.SetActive(false);
            darken.gameObject.SetActive(false);

            onGameLoaded = (_group, _entity, _index, _component) => { Instance.gameObject.SetActive(false); };
            gameLoadedGroup = Contexts.sharedInstance.gameEvents.GetGroup(GameEventsMatcher.GameLoadedEvent);
            gameLoadedGroup.OnEntityAdded += onGameLoaded;
        }

        void OnDestroy()
        {
            if (gameLoadedGroup != null)
            {
                gameLoadedGroup.OnEntityAdded -= onGameLoaded;
            }
        }

        public void SetText(string _message, bool _withButton, float _delay)
        {
            text.text = _message;
            button.gameObject.SetActive(_withButton);
            verticalSpacer.gameObject.SetActive(_withButton);
            darken.gameObject.SetActive(_withButton);

            // The delayed path starts a coroutine, which runs only while this GameObject is
            // active. Until the wait ends, main stays hidden.
            if (_delay == 0)
            {
                main.gameObject.SetActive(true);
            }
            else
            {
                main.gameObject.SetActive(false);
                StopAllCoroutines();
                StartCoroutine(ShowDelayed(_delay));
            }
        }

        IEnumerator ShowDelayed(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            main.gameObject.SetActive(true);
        }
    }
}
