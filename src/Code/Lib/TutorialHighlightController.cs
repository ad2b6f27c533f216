/*
 * Drives the tutorial pointers. It highlights either a map hex or a tagged UI element, and it can
 * block input everywhere else. Each highlight call first tears down the previous cell highlight,
 * UI highlight and input blocker, so a new highlight replaces the old one. UI targets are looked
 * up by tag in TutorialTargetRegistry, and a coroutine polls until the tag appears. Cell targets
 * are found by quest tag in the game context and mapped to their rendered hex. A game-loaded event
 * clears all highlights.
 */
using System.Collections;
using System.Collections.Generic;
using Code.Features.Quests;
using Code.Tools;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Lib
{
    public class TutorialHighlightController : Singleton<TutorialHighlightController>
    {
        [SerializeField] TutorialUiHighlighter uiHighLighter;
        [SerializeField] TutorialCellHighlighter cellHighlighter;
        [SerializeField] TutorialInputBlocker tutorialInputBlocker;

        RectTransform uiHighlightTarget;
        Coroutine uiTargetFinder;
        readonly WaitForSeconds targetFinderWait = new WaitForSeconds(0.2f);
        IGroup<GameEventsEntity> gameLoadedGroup;
        GroupChanged<GameEventsEntity> onGameLoaded;

        public void Start()
        {
            StopCellHighlight();
            StopUiHighlight();
            tutorialInputBlocker.gameObject.SetActive(false);
            // The delegate is kept in a field so that OnDestroy can unsubscribe this same
            // instance.
            onGameLoaded = (_group, _entity, _index, _component) => StopHighlight();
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

        public void StopHighlight()
        {
            StopCellHighlight();
            StopUiHighlight();
            tutorialInputBlocker.gameObject.SetActive(false);
        }

        public void HighlightCell(string _cellTag, bool _moveCam)
        {
            StopCellHighlight();
            StopUiHighlight();
            tutorialInputBlocker.gameObject.SetActive(false);

            GameEntity cell = Contexts.sharedInstance.game.GetEntityWithQuestTag(_cellTag);
            if (cell == null)
            {
                Debug.LogError("Invalid Cell Quest Tag: " + _cellTag);
                return;
            }

            HexCell3D hex = Contexts.sharedInstance.render.terrainRenderGrid.Grid[cell.GetCellPosition()];
            cellHighlighter.gameObject.SetActive(true);
            var scale = transform.lossyScale;
            // Sets the highlighter's local scale to the inverse of this object's world scale; for
            // example, a lossyScale of (2, 2, 2) gives (0.5, 0.5, 0.5).
            cellHighlighter.gameObject.transform.localScale = new Vector3(1/scale.x, 1/scale.y, 1/scale.z);
            cellHighlighter.Highlight(hex.gameObject);

            if (_moveCam)
            {
                CameraController.Instance.ZoomToPos(hex.transform.position, 1);
            }

            //block input
            tutorialInputBlocker.gameObject.SetActive(true);
            // Deactivating the blocker at the top of this method ran its OnDisable, which dropped
            // any earlier grid whitelist. Reactivating it lets its Update keep the open frame
            // around this hex.
            tutorialInputBlocker.BlockExcept(hex);
        }

        public void HighlightUi(string _tag, bool _block)
        {
            tutorialInputBlocker.gameObject.SetActive(false);
            StopCellHighlight();
            StopUiHighlight();
            // This tag skips the registry. It only shows the arrow on a GuideQuestHudUiView found
            // in the scene, if there is one, and starts no coroutine.
            if (_tag == "HARDCODED_GUIDEQUEST_HUD")
            {
                GuideQuestHudUiView questHud = FindObjectOfType<GuideQuestHudUiView>();
                if (questHud)
                {
                    questHud.ShowArrow(true);
                }

                return;
            }

            if(uiTargetFinder != null)
            {
                StopCoroutine(uiTargetFinder);
            }
            uiTargetFinder = StartCoroutine(DoHighlightUi(_tag, _block));
        }

        IEnumerator DoHighlightUi(string _tag, bool _block)
        {
            var tutorialRegistry = TutorialTargetRegistry.Instance.Registry;
            // StopUiHighlight cleared the target, so the loop runs. If the tag is already
            // registered, it ends without waiting; otherwise it retries every 0.2 s until a
            // TutorialUiTarget with that tag is enabled.
            while(!uiHighlightTarget)
            {
                if (tutorialRegistry.ContainsKey(_tag))
                {
                    uiHighlightTarget = tutorialRegistry[_tag];
                }
                else
                {
                    yield return targetFinderWait;
                }
            }

            uiHighLighter.gameObject.SetActive(true);
            uiHighLighter.Highlight(uiHighlightTarget);

            if (_block)
            {
                tutorialInputBlocker.gameObject.SetActive(true);
                tutorialInputBlocker.BlockExcept(uiHighlightTarget);
            }
        }

        void StopCellHighlight()
        {
            tutorialInputBlocker.gameObject.SetActive(false);
            cellHighlighter.gameObject.SetActive(false);
        }

        void StopUiHighlight()
        {
            tutorialInputBlocker.gameObject.SetActive(false);
            // Clearing the target and stopping the finder also cancels any poll that is still
            // waiting for a tag.
            uiHighlightTarget = null;
            uiHighLighter.gameObject.SetActive(false);
            if (uiTargetFinder != null)
            {
                StopCoroutine(uiTargetFinder);
            }

            uiTargetFinder = null;
        }
    }
}
