/*
 * Acts as the entry panel for the monopoly mode: on start it shows the player's count of item
 * 3564. Closing and entering both save the toggle state to Me.isShowMonopolyPanel before the panel
 * destroys itself. Entering also loads the monopoly prefab under UI.view first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyStartPanel : MonoBehaviour
    {
        public Toggle toggle;

        public TextMeshProUGUI counterText;
        void Start()
        {
            counterText.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
        }

        public void OnClickClose()
        {
            DealToggle();
            Destroy(gameObject);
        }

        public void OnClickEnter()
        {
            DealToggle();
            Asset.LoadPrefab(UI.view, "ui_monopoly", "monopoly");
            Destroy(gameObject);
        }

        private void DealToggle()
        {
            if (toggle.isOn)
            {
                Me.isShowMonopolyPanel = true;
            }
            else
            {
                Me.isShowMonopolyPanel = false;
            }
        }


    }
}
