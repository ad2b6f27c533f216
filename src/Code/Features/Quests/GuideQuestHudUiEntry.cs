/*
 * Shows one guide quest as a HUD row, with its short description, a progress bar and a finished
 * look. SetQuest moves the replacement listener from the previous entity to the new one, and a
 * null quest hides the row. The parent GuideQuestHudUiView assigns Container before binding,
 * because a finishing quest calls back into it to show the arrow.
 */
using Code.Tools;
using Code.UI;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features.Quests
{
    public class GuideQuestHudUiEntry : MonoBehaviour
    {

        [SerializeField] private TextMeshProUGUI shortDesc;
        [SerializeField] private Image background;
        [SerializeField] private Color normal;
        [SerializeField] private Color finished;
        [SerializeField] private GameObject blingStripe;
        [SerializeField] private Scrollbar scrollbar;

        public QuestEntity Quest;
        //store this to prevent allocation
        private EntityComponentReplaced entityOnComponentAddedCached;

        public GuideQuestHudUiView Container { get; set; }

        void Awake()
        {
            //store this to prevent allocation
            entityOnComponentAddedCached = EntityOnOnComponentAdded;
        }


        public void SetQuest(QuestEntity _entity)
        {
            // Rebinding the same entity returns early so the handler is not subscribed twice.
            if (Quest == _entity) return;

            if (Quest != null)
            {
                Quest.OnComponentReplaced -= entityOnComponentAddedCached;
            }

            Quest = _entity;

            if (Quest == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                scrollbar.gameObject.SetActive(false);
                shortDesc.text = _entity.description.Short;

                _entity.OnComponentReplaced += entityOnComponentAddedCached;
                if (_entity.hasState)
                {
                    // OnComponentReplaced reports only later replacements, so the current state is
                    // pushed through the handler once by hand. The null entity and -1 index are
                    // not read by it.
                    EntityOnOnComponentAdded(null, -1, null, _entity.state);
                }
            }
        }



        private void EntityOnOnComponentAdded(IEntity _entity, int _index, IComponent _component, IComponent _newComponent)
        {
            if (_newComponent is Progress)
            {
                Progress p = _newComponent as Progress;
                double pct = p.Value / p.MaxValue;
                scrollbar.size = (float)pct;
                scrollbar.gameObject.SetActive(true);
            }

            if (_newComponent is State)
            {
                // A Finished quest gets the finished colour and the stripe, asks the container for
                // the arrow without forcing it, and hides the progress bar. Any other state
                // restores the normal colour and hides the stripe.
                bool f = ((State)_newComponent).Value == State.States.Finished;
                background.color = f ? finished : normal;
                blingStripe.gameObject.SetActive(f);
                if (f)
                {
                    Container.ShowArrow(false);
                    scrollbar.gameObject.SetActive(false);
                }
            }

        }


    }


}
