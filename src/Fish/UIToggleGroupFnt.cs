/*
 * Swaps the font of each child toggle's label by state: select when on, normal when off. Refresh
 * attaches a listener per child toggle, then turns each toggle on so that a changed value runs it.
 */
using UnityEngine.UI;
using UnityEngine;
namespace Fish
{
    public class UIToggleGroupFnt : MonoBehaviour
    {
        public Font normal;
        public Font select;
        public void Refresh()
        {
            ToggleGroup group = GetComponent<ToggleGroup>();
            for (int i = 0, max = transform.childCount; i < max; i++)
            {
                Transform child = transform.GetChild(i);
                Toggle toggle = child.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener((bool value) => {
                    OnSelect(child, value);
                });
                toggle.isOn = true;
            }
        }
        void OnSelect(Transform toggle, bool isOn)
        {
            for (int i = 0, max = toggle.childCount; i < max; i++)
            {
                Transform child = toggle.GetChild(i);
                // Only direct children named exactly Text are updated; deeper or differently named
                // labels keep their font.
                if (child.name == "Text")
                {
                    child.GetComponent<Text>().font = isOn ? select : normal;
                }
            }
        }
    }
}
