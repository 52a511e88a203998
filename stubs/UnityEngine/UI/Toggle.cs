// Stand-in for Unity UI's Toggle and ToggleGroup: a click flips isOn; a toggle with no group set uses the ToggleGroup
// of its parent (how the game's prefabs wire them; a blank parent gets one only for toggles that have sibling toggles),
// and turning one on turns the others of the group off.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, IDumpable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleGroup group
        {
            get => m_Group != null ? m_Group : transform.parent == null ? null : transform.parent.gameObject.components.OfType<ToggleGroup>().FirstOrDefault()
                ?? (transform.parent.children.Any(c => c != transform && c.gameObject.components.OfType<Toggle>().Any()) ? transform.parent.GetComponent<ToggleGroup>() : null);
            set { m_Group = value; if (value != null && !value.registered.Contains(this)) value.registered.Add(this); }
        }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                var g = group;
                if (value && g != null) g.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsInteractable()) return;
            var g = group;
            if (isOn && g != null && !g.allowSwitchOff) return;
            isOn = !isOn;
        }

        public string Dump() => "Toggle " + (isOn ? "on" : "off");
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
        internal readonly List<Toggle> registered = new List<Toggle>();

        List<Toggle> Toggles()
        {
            var list = registered.FindAll(t => t != null && t.group == this);
            for (int i = 0; i < transform.childCount; i++)
            {
                var t = transform.GetChild(i).GetComponent<Toggle>();
                if (t != null && t.group == this && !list.Contains(t)) list.Add(t);
            }
            return list;
        }

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in Toggles()) if (t != on) t.isOn = false;
        }

        public void SetAllTogglesOff()
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in Toggles()) t.isOn = false;
            allowSwitchOff = old;
        }
    }
}
