/*
 * Shows a labelled stat as an old value next to a new one.
 */
using Code.Tools;
using TMPro;
using UnityEngine;

namespace Code.UI
{
    public class StatOldNewElement : MonoBehaviour
    {
        public TextMeshProUGUI Old;
        public TextMeshProUGUI New;
        public TextMeshProUGUI Label;

        public void SetData(double _old, double _new, string _label, bool _isInteger)
        {
            // Non-integer values use the ToIdleNum formatting; integer values use plain ToString.
            if (!_isInteger)
            {
                Old.text = _old.ToIdleNum();
                New.text = _new.ToIdleNum();
            }
            else
            {
                Old.text = _old.ToString();
                New.text = _new.ToString();
            }
            Label.text = _label;
        }
    }
    
}
