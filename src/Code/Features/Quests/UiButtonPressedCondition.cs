/*
 * Quest-context component holding only the UiTag string of a button-press condition.
 */
using Entitas;

namespace Code.Features.Quests {
    [Quest]
    public class UiButtonPressedCondition : IComponent {
        public string UiTag;
    }
}
