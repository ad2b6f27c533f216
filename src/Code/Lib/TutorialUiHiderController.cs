/*
 * Keeps the set of hidden UI tags. It raises HideStateChanged with the tag only when a tag is
 * actually added or removed, so a repeated Hide or Unhide changes nothing and raises no event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Lib
{
    public sealed class TutorialUiHiderController : Singleton<TutorialUiHiderController>
    {
        public event Action<string> HideStateChanged;

        /// <summary>
        /// Used as a set: the keys are tags and every value is null.
        /// </summary>
        readonly Dictionary<string, GameObject> hidden = new Dictionary<string, GameObject>();

        public void Hide(string _tag)
        {
            if (hidden.ContainsKey(_tag))
            {
                return;
            }

            hidden.Add(_tag, null);
            OnHideStateChanged(_tag);
        }

        public void Unhide(string _tag)
        {
            if (!hidden.ContainsKey(_tag))
            {
                return;
            }

            hidden.Remove(_tag);
            OnHideStateChanged(_tag);
        }

        public bool IsHidden(string _tag)
        {
            return hidden.ContainsKey(_tag);
        }

        void OnHideStateChanged(string _obj)
        {
            HideStateChanged?.Invoke(_obj);
        }
    }
}
