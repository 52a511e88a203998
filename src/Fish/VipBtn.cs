/*
 * Opens the ui_lobby vip popup when its button is clicked.
 */
using Fish;

namespace Fish
{
    public class VipBtn : UnityEngine.MonoBehaviour
    {
        public void OnBtnVIP()
        {
            UIPopup.Load("ui_lobby", "vip");
        }
    }
}
