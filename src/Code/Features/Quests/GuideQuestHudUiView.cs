/*
 * Fills a fixed set of HUD slots, the GuideQuestHudUiEntry children of Container, with uncompleted
 * guide quests that are Active or Finished. It listens to the group of guide quests that have
 * State and lack Complete. In Entitas a State replacement raises removed and then added on that
 * group, so each state change first frees the quest's slot and then assigns one again. The
 * click-me indicator shows while any slot holds a Finished quest. The arrow appears when an entry
 * finishes, until the player has opened the overview.
 */
using System.Linq;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Entitas;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features.Quests
{

    public class GuideQuestHudUiView : MonoBehaviour
    {
        public RectTransform Container;
        private GuideQuestHudUiEntry[] items;
        private IGroup<QuestEntity> filter;

        [SerializeField] GameObject clickmeIndicator;
        [SerializeField] private GameObject arrow;

        /// <summary>
        /// Set once the overview has been opened; after that the arrow appears only when forced.
        /// </summary>
        bool seenOverview = false;





        public void Awake()
        {
            items = Container.GetComponentsInChildren<GuideQuestHudUiEntry>();
            arrow.gameObject.SetActive(false);
        }

        public void Start()
        {
            filter = Contexts.sharedInstance.quest.GetGroup(Matcher<QuestEntity>
                .AllOf(QuestMatcher.GuideQuest, QuestMatcher.State)
                .NoneOf(QuestMatcher.Complete));

            filter.OnEntityAdded += RelevantQuestsEntityAdded;
            filter.OnEntityRemoved += RelevantQuestsEntityRemoved;

            //remove any default junk
            foreach (var item in items)
            {
                item.SetQuest(null);
                item.gameObject.SetActive(false);
                // Container is set before any quest is bound, because entries call back into it
                // when their quest finishes.
                item.Container = this;
            }

            //setup initial quests
            foreach (var e in filter.GetEntities())
            {
                UpdateQuest(e);
            }
        }

        private void OnDestroy()
        {
            // If Start has not run, filter is still null and there is nothing to unsubscribe.
            if (filter == null)
            {
                return;
            }
            filter.OnEntityAdded -= RelevantQuestsEntityAdded;
            filter.OnEntityRemoved -= RelevantQuestsEntityRemoved;
        }

        [UsedImplicitly]
        public void ShowOverview()
        {
            seenOverview = true;
            arrow.gameObject.SetActive(false);

            Singleton<UiController>.Instance.ShowGuideQuestOverviewUiView();
        }

        void RelevantQuestsEntityAdded(IGroup<QuestEntity> _group, QuestEntity _entity, int _index, IComponent _component)
        {
            UpdateQuest(_entity);
            CheckCollectables();
        }

        private void CheckCollectables()
        {
            bool anyFinished = items.Any(item => item.Quest != null && item.Quest.state.Value == State.States.Finished);
            clickmeIndicator.gameObject.SetActive(anyFinished);
        }

        private void UpdateQuest(QuestEntity _entity)
        {
            GuideQuestHudUiEntry entry = GetEntryForQuest(_entity);

            // Quests in any other state, such as Available, give up the slot they hold and are not
            // shown.
            if (_entity.state.Value != State.States.Active && _entity.state.Value != State.States.Finished)
            {
                if (entry != null)
                    entry.SetQuest(null);

                return;
            }

            if (entry == null)
            {
                // A free slot is one whose GameObject is inactive, since SetQuest(null) hides it.
                // When every slot is taken, the quest stays unshown until
                // RelevantQuestsEntityRemoved frees a slot.
                entry = items.FirstOrDefault(a => a.gameObject.activeSelf == false);
            }
            if (entry == null)
                return;

            entry.SetQuest(_entity);

        }


        public void ShowArrow(bool _force)
        {
            if (!seenOverview || _force)
            {
                arrow.gameObject.SetActive(true);
            }
        }

        void RelevantQuestsEntityRemoved(IGroup<QuestEntity> _group, QuestEntity _entity, int _index, IComponent _component)
        {
            GuideQuestHudUiEntry entry = GetEntryForQuest(_entity);

            // Uses Unity's bool conversion. A quest that held no slot has nothing to free.
            if (!entry) return;

            entry.SetQuest(null);

            // Give the freed slot to a quest that was waiting for one, unless the quest only
            // changed state: it is still in the group and takes a slot again at once.
            if (!_group.GetEntities().Contains(_entity))
            {
                foreach (var e in _group.GetEntities())
                {
                    if (GetEntryForQuest(e) == null)
                        UpdateQuest(e);
                }
            }

            CheckCollectables();
        }

        private GuideQuestHudUiEntry GetEntryForQuest(QuestEntity _entity)
        {
            GuideQuestHudUiEntry entry = null;
            foreach (var item in items)
            {
                if (item.Quest == _entity)
                {
                    entry = item;
                    break;
                }
            }

            return entry;
        }
    }

}
