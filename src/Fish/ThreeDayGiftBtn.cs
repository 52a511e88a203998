/*
 * Button handler that loads the three-day gift popup from the lobby.
 */
using UnityEngine;

namespace Fish
{
    public class ThreeDayGiftBtn : MonoBehaviour
    {
        public void OnBtn3DayGift() {
            UIPopup.Load("ui_lobby", "3day_gift",false);
        }
    }
}
