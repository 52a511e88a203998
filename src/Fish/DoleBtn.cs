/*
 * Button handler that opens the dole_main popup from the ui_dole bundle.
 */
using UnityEngine;

namespace Fish
{
    public class DoleBtn : MonoBehaviour
    {
        public void OnBtnDole()
        {
            UIPopup.Load("ui_dole", "dole_main", true);
        }
    }
}
