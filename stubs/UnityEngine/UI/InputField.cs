// Stand-in for Unity UI's InputField: the player types by setting text (onValueChanged) and ends with onEndEdit.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IDumpable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                value = value ?? "";
                if (value == m_Text) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }

        public string Dump() => "InputField \"" + m_Text + "\"";
    }
}
