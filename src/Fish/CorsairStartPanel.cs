/*
 * Intro panel that shows the count of item 3559; both close and enter copy the toggle into
 * Me.isShowCorsirPanel before the panel destroys itself, and enter also opens the main board under
 * UI.view.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish {
    public class CorsairStartPanel : MonoBehaviour
    {
        public Toggle toggle;
        public Text counterText;
        void Start() {
            counterText.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
        }

        public void OnClickClose()
        {
            DealToggle();
            Destroy(gameObject);
        }

        public void OnClickEnter()
        {
            DealToggle();
            Asset.LoadPrefab(UI.view, "ui_activity_corsair", "main");
            Destroy(gameObject);
        }


        void DealToggle()
        {
            if (toggle.isOn)
            {
                Me.isShowCorsirPanel = true;
            }
            else
            {
                Me.isShowCorsirPanel = false;
            }
        }
    }
}
