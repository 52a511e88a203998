// Stand-in for Unity UI's Slider and Scrollbar: a clamped value; the Slider tells onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps clamped values; unlike Unity's Scrollbar, this one raises no event when its value
    /// changes.
    /// </summary>
    public class Slider : Selectable, IDumpable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float m_Value;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public string Dump() => "Slider " + m_Value.ToString("0.##");
    }

    public class Scrollbar : Selectable
    {
        float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}
