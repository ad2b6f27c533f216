/*
 * Lists every guide quest that has a State other than Hidden, with one pooled
 * GuideQuestOverViewUiEntry per quest. On first show, Initialize turns the container's first child
 * into a hidden prototype and builds the pool. Each show subscribes to the quest group and
 * rebuilds the list, and hiding unsubscribes. The map from quest to row lets UpdateList reuse a
 * quest's row. It also lets RemoveInvalidQuests return the rows of disabled, stateless or Hidden
 * quests to the pool.
 */
using System.Collections.Generic;
using Code.UI;
using Entitas;
using Gamelogic.Extensions;
using UnityEngine;

namespace Code.Features.Quests
{
    public class GuideQuestOverviewUiView : UiViewMonoBehaviour
    {
        [SerializeField] RectTransform container;
        private GuideQuestOverViewUiEntry prototype;
        Entitas.ObjectPool<GuideQuestOverViewUiEntry> entryPool;
        private IGroup<QuestEntity> quests;
        private Dictionary<QuestEntity, GuideQuestOverViewUiEntry> map;
        private readonly List<QuestEntity> deleteMe = new List<QuestEntity>();

        private bool initialized;

        private void Initialize()
        {
            // The container must have at least one child at first show. That child is detached,
            // the other children are destroyed, and it is reattached and hidden to serve as the
            // template for new rows.
            Transform child = container.GetChild(0);
            child.transform.SetParent(null);
            container.transform.DestroyChildren();
            child.transform.SetParent(container);
            child.gameObject.SetActive(false);

            prototype = child.GetComponent<GuideQuestOverViewUiEntry>();
            entryPool = new Entitas.ObjectPool<GuideQuestOverViewUiEntry>(
                () =>
                {
                    var obj = Instantiate(prototype);
                    obj.transform.SetParent(container);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localRotation = Quaternion.identity;
                    return obj;
                },
                _entry =>
                {
                    // This reset step runs when a row is pushed back to the pool: it unbinds the
                    // quest and hides the row.
                    _entry.SetQuest(null);
                    _entry.gameObject.SetActive(false);
                });

            map = new Dictionary<QuestEntity, GuideQuestOverViewUiEntry>();

            initialized = true;
        }

        public override void OnPreShow()
        {
            base.OnPreShow();

            if (!initialized)
            {
                Initialize();
            }

            // This group has no NoneOf(Complete), so completed quests stay listed; only Hidden
            // ones are skipped in UpdateList.
            quests = Contexts.sharedInstance.quest.GetGroup(Matcher<QuestEntity>
                .AllOf(QuestMatcher.GuideQuest, QuestMatcher.State));
            quests.OnEntityAdded += QuestsOnOnEntityAdded;
            quests.OnEntityRemoved += QuestsOnOnEntityRemoved;
            UpdateList();

        }

        public override void OnPostHide()
        {
            base.OnPostHide();

            quests.OnEntityAdded -= QuestsOnOnEntityAdded;
            quests.OnEntityRemoved -= QuestsOnOnEntityRemoved;
        }

        private void QuestsOnOnEntityAdded(IGroup<QuestEntity> _group, QuestEntity _entity, int _index, IComponent _component)
        {
            UpdateList();
        }

        private void QuestsOnOnEntityRemoved(IGroup<QuestEntity> _group, QuestEntity _entity, int _index, IComponent _component)
        {
            UpdateList();
        }

        private void UpdateList()
        {
            RemoveInvalidQuests();

            QuestEntity[] entites = quests.GetEntities();
            foreach (var quest in entites)
            {
                if (quest.state.Value == State.States.Hidden)
                {
                    continue;
                }

                // Pooled rows come back hidden, so the row is activated after binding.
                var entry = !map.ContainsKey(quest) ? entryPool.Get() : map[quest];
                entry.SetQuest(quest);
                entry.gameObject.SetActive(true);

                map[quest] = entry;
            }
        }

        private void RemoveInvalidQuests()
        {
            // Keys are collected in deleteMe and removed after the loop, because a Dictionary
            // cannot be modified while it is being enumerated.
            foreach (KeyValuePair<QuestEntity, GuideQuestOverViewUiEntry> entry in map)
            {
                if (!entry.Key.isEnabled || !entry.Key.hasState || entry.Key.state.Value == State.States.Hidden)
                {
                    entryPool.Push(entry.Value);
                    deleteMe.Add(entry.Key);
                }
            }

            foreach (var del in deleteMe)
            {
                map.Remove(del);
            }

            deleteMe.Clear();
        }
    }

}
