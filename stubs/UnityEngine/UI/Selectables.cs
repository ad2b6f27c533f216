// Stand-in for Unity's UnityEngine.UI controls Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar
// and ScrollRect, written from the game's callers. They keep their state and fire their events; the
// host clicks with Button.Press() / Toggle.Press().
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        /// <summary>
        /// A tap only counts on an active, enabled, interactable control. Listener exceptions are
        /// logged, as Unity's event system does.
        /// </summary>
        protected bool Click(Action _action)
        {
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return false;
            }
            try
            {
                _action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>
        /// Host entry for a tap: invokes onClick when the button is active, enabled and interactable;
        /// returns whether it did.
        /// </summary>
        public bool Press()
        {
            return Click(m_OnClick.Invoke);
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;

        /// <summary>
        /// Turning a toggle on turns the others of its group off; an on toggle in a group without
        /// allowSwitchOff stays on.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set { SetToggleGroup(value, true); }
        }

        /// <summary>
        /// Host entry for a tap: flips isOn when the toggle is active, enabled and interactable;
        /// returns whether it did.
        /// </summary>
        public bool Press()
        {
            return Click(() => isOn = !isOn);
        }

        void Set(bool _value)
        {
            if (m_IsOn == _value)
            {
                return;
            }
            m_IsOn = _value;
            if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled
                && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            if (m_IsOn == _value)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        void SetToggleGroup(ToggleGroup _group, bool _setMember)
        {
            if (m_Group != null)
            {
                m_Group.m_Toggles.Remove(this);
            }
            if (_setMember)
            {
                m_Group = _group;
            }
            if (_group != null && isActiveAndEnabled)
            {
                if (!_group.m_Toggles.Contains(this))
                {
                    _group.m_Toggles.Add(this);
                }
                if (m_IsOn)
                {
                    _group.NotifyToggleOn(this);
                }
            }
        }

        void OnEnable()
        {
            SetToggleGroup(m_Group, false);
        }

        void OnDisable()
        {
            SetToggleGroup(null, false);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        internal void NotifyToggleOn(Toggle _toggle)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t != _toggle)
                {
                    t.isOn = false;
                }
            }
        }

        internal bool AnyTogglesOn()
        {
            return m_Toggles.Exists(_t => _t.isOn);
        }

        public void SetAllTogglesOff()
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in m_Toggles.ToArray())
            {
                t.isOn = false;
            }
            m_AllowSwitchOff = old;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        /// <summary>
        /// Clamped to [minValue, maxValue]; a change fires onValueChanged.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Size = 0.2f;

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private float m_HorizontalNormalizedPosition;

        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalNormalizedPosition; }
            set { m_HorizontalNormalizedPosition = value; }
        }
    }
}
