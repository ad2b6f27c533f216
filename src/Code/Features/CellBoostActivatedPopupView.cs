/*
 * Shows a popup each time a cell's building unlocks a boost level, sliding it in and out by
 * tweening the layout group's bottom padding. The group handler queues every added
 * BoostLevelChangedEvent, and a single coroutine drains that queue one entry at a time, shortening
 * the animation while more entries wait. The showingBoost flag keeps a second coroutine from
 * starting, and the canvas is enabled only while the coroutine runs. OnEnable resets the flag, the
 * queue and the padding, so a run cut short by deactivation does not block later popups.
 */
using System.Collections;
using System.Collections.Generic;
using Code.Features;
using Code.Systems.Input;
using DG.Tweening;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
    public class CellBoostActivatedPopupView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI header;
        [SerializeField] private TextMeshProUGUI content;
        [SerializeField] private VerticalLayoutGroup verticalLayoutGroup;

        // The bottom padding while the panel is hidden.
        [SerializeField] private int paddingSlideValue = -50;

        private IGroup<GameEventsEntity> boostGroup;
        /// <summary>
        /// Hold time for the last queued popup; cached so each yield reuses the same instance.
        /// </summary>
        private YieldInstruction showDelay = new WaitForSeconds(1.6f);
        /// <summary>
        /// Shorter hold used while more entries are still waiting.
        /// </summary>
        private YieldInstruction fastShowDelay = new WaitForSeconds(0.1f);

        // Use the cached version instead to avoid garbage
        private DG.Tweening.Core.DOGetter<int> getterCache;
        private DG.Tweening.Core.DOSetter<int> setterCache;

        /// <summary>
        /// Filled by the group handler and drained by ShowNextBoost; each entry keeps the cell
        /// entity, so its building type is read when the popup is shown, not when it is queued.
        /// </summary>
        private readonly Queue<BoostQueueEntry> queue = new Queue<BoostQueueEntry>();

        /// <summary>
        /// True while ShowNextBoost runs; the handler checks it so only one coroutine drains the
        /// queue.
        /// </summary>
        private bool showingBoost;

        private RectTransform verticalLayoutGroupTrans;

        private Canvas canvas;

        struct BoostQueueEntry
        {
            public GameEntity Cell;
            public int Level;
        }

        private void Awake()
        {
            getterCache = Getter;
            setterCache = Setter;
            // Starts in the hidden position that paddingSlideValue describes.
            verticalLayoutGroup.padding.bottom = paddingSlideValue;
            verticalLayoutGroupTrans = verticalLayoutGroup.GetComponent<RectTransform>();
            canvas = GetComponent<Canvas>();
        }

        void OnEnable()
        {
            if (boostGroup == null)
            {
                // Fetched lazily once and reused across enable cycles, so the same group gets the
                // handler attached and detached.
                boostGroup = Contexts.sharedInstance.gameEvents.GetGroup(GameEventsMatcher.BoostLevelChangedEvent);
            }

            // We don't want to animate when we're initially enabling the object
            verticalLayoutGroup.padding.bottom = paddingSlideValue;

            // Attached here and removed in OnDisable, so a disabled popup queues nothing.
            boostGroup.OnEntityAdded += BoostGroupOnOnEntityAdded;

            canvas.enabled = false;
            showingBoost = false;
            // Clears state left by a coroutine that deactivation stopped mid-run; otherwise
            // showingBoost could stay true and no popup would start again.
            queue.Clear();
        }

        void OnDisable()
        {
            boostGroup.OnEntityAdded -= BoostGroupOnOnEntityAdded;
        }

        private void BoostGroupOnOnEntityAdded(IGroup<GameEventsEntity> _group, GameEventsEntity _entity, int _index,
            IComponent _component)
        {
            // The group only matches BoostLevelChangedEvent, so the added component is cast to
            // that type to read the cell and level.
            var event1 = _component as BoostLevelChangedEvent;
            queue.Enqueue(new BoostQueueEntry {Cell = event1.Cell, Level = event1.BoostLevelUnlocked});
            if (!showingBoost)
            {
                // An entry queued while a coroutine is already running is picked up by that
                // coroutine's loop instead.
                StartCoroutine(ShowNextBoost());
            }
        }

        private IEnumerator ShowNextBoost()
        {
            showingBoost = true;
            canvas.enabled = true;
            // Waits one frame after enabling the canvas before the first tween starts.
            yield return null;

            // Loop until all boosts have appeared.
            while (true)
            {
                // The coroutine starts only after an enqueue, and the loop below exits as soon as
                // the queue is empty, so each pass has an entry to take.
                var boost = queue.Dequeue();
                header.text = "Level " + boost.Level + " Boost Unlocked";
                // The building type is read from the cell entity at display time.
                content.text = BalanceTools.BoostText(boost.Cell.building.Data, boost.Level);

                // Speed up the animation up if we have more things in the queue.
                if (queue.Count > 0)
                {
                    // Fast path while more entries wait: 0.1 s slide in to padding 0, a 0.1 s
                    // hold, then 0.1 s back out; WaitForCompletion suspends until each tween ends.
                    yield return DOTween.To(getterCache, setterCache, 0, 0.1f).SetEase(Ease.OutCubic).WaitForCompletion();
                    yield return fastShowDelay;
                    yield return DOTween.To(getterCache, setterCache, paddingSlideValue, 0.1f)
                        .SetEase(Ease.InCubic)
                        .WaitForCompletion();
                }
                else
                {
                    // Last entry: 0.3 s slide in, a 1.6 s hold, then 0.15 s back out.
                    yield return DOTween.To(getterCache, setterCache, 0, 0.3f).SetEase(Ease.OutCubic).WaitForCompletion();
                    yield return showDelay;
                    yield return DOTween.To(getterCache, setterCache, paddingSlideValue, 0.15f)
                        .SetEase(Ease.InCubic)
                        .WaitForCompletion();
                }

                // Rechecked after the animation because entries can arrive while it plays; if any
                // did, the loop shows them before the canvas is hidden.
                if (queue.Count == 0)
                {
                    break;
                }
            }

            canvas.enabled = false;
            showingBoost = false;
        }

        void Setter(int a)
        {
            verticalLayoutGroup.padding.bottom = a;
            // Marks the layout for rebuild so the changed padding takes effect on screen.
            LayoutRebuilder.MarkLayoutForRebuild(verticalLayoutGroupTrans);
        }

        int Getter()
        {
            return verticalLayoutGroup.padding.bottom;
        }
    }
}
