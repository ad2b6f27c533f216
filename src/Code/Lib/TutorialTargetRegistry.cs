/*
 * Singleton map from UI tag to RectTransform; enabled TutorialUiTarget components fill it, and
 * highlighting reads it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Lib
{
    public class TutorialTargetRegistry : Singleton<TutorialTargetRegistry>
    {
        public Dictionary<string, RectTransform> Registry = new Dictionary<string, RectTransform>();
    }
}
