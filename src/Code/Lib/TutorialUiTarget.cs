/*
 * Makes a UI element findable by tag. While it is enabled, its RectTransform is registered in
 * TutorialTargetRegistry under UiTag, and it is removed again on disable. If the object has a
 * Button, each click marks every listening quest whose button-pressed condition names the same tag
 * as fulfilled.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Lib
{
    [RequireComponent(typeof(RectTransform))]
    public class TutorialUiTarget : MonoBehaviour
    {
        public string UiTag;
        RectTransform rect;
        Button button;
        IGroup<QuestEntity> buttonListeners;

        void Awake()
        {
            rect = GetComponent<RectTransform>();
            button = GetComponent<Button>();
            if (button)
            {
                button.onClick.AddListener(ButtonClicked);
            }

            // The group holds only quest entities that have both a UI-button condition and
            // Listening, so a click checks only active listeners.
            buttonListeners = Contexts.sharedInstance.quest.GetGroup(Matcher<QuestEntity>.AllOf(QuestMatcher.UiButtonPressedCondition, QuestMatcher.Listening));
        }

        void ButtonClicked()
        {
            foreach(QuestEntity entity in buttonListeners.GetEntities())
            {
                if (entity.uiButtonPressedCondition.UiTag == UiTag)
                {
                    entity.isConditionFulfilled = true;
                }
            }
        }

        public void OnEnable()
        {
            if (!string.IsNullOrEmpty(UiTag))
                TutorialTargetRegistry.Instance.Registry[UiTag] = rect;
        }

        void OnDisable()
        {
            if (!string.IsNullOrEmpty(UiTag))
                TutorialTargetRegistry.Instance.Registry.Remove(UiTag);
        }

        public void SetUiTag(string _newTag)
        {
            // Disabled targets are not in the registry, so only the tag is stored to avoid
            // registering an inactive rect; OnEnable registers it later.
            if (!enabled)
            {
                UiTag = _newTag;
                return;
            }

            if (!string.IsNullOrEmpty(UiTag))
                TutorialTargetRegistry.Instance.Registry.Remove(UiTag);
            // An enabled target moves from its old registry key to the new one.
            UiTag = _newTag;
            TutorialTargetRegistry.Instance.Registry[UiTag] = rect;
        }
    }
}
