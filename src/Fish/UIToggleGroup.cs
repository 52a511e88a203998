/*
 * Styles the TextMeshPro label of each child toggle by its state, using the select colour and size
 * when on and the normal ones when off. Refresh must be called once the toggles exist. It attaches
 * a listener to each child toggle and then turns the toggle on, which runs the listener whenever
 * that changes the value.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;
namespace Fish
{
    public class UIToggleGroup : MonoBehaviour
    {
        public Color normal;
        public Color select;
        public int normalFontSize;
        public int selectFontSize;
        public void Refresh()
        {
            ToggleGroup group = GetComponent<ToggleGroup>();
            for (int i = 0, max = transform.childCount; i < max; i++)
            {
                Transform child = transform.GetChild(i);
                // Each child must carry a Toggle; the label is looked up once and captured by the
                // listener.
                Toggle toggle = child.GetComponent<Toggle>();
                TextMeshProUGUI label = child.GetComponentInChildren<TextMeshProUGUI>();
                toggle.onValueChanged.AddListener((bool value) => {
                    OnSelect(label, value);
                });
                toggle.isOn = true;
            }
        }
        
        void OnSelect(TextMeshProUGUI label, bool isOn)
        {
            if (isOn)
            {
                label.color = select;
                // A font size of 0 or less leaves the label's size unchanged, so only the colour
                // switches.
                if (selectFontSize > 0)
                {
                    label.fontSize = selectFontSize;
                }
            }
            else
            {
                label.color = normal;
                if (normalFontSize > 0)
                {
                    label.fontSize = normalFontSize;
                }
            }
        }
    }
}
