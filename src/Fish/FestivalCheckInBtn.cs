/*
 * Opens the festival check-in popup when its button handler is invoked.
 */
using UnityEngine;

namespace Fish
{
    public class FestivalCheckInBtn : MonoBehaviour
    {
        public void OnBtnFestivalCheckIn()
        {
            UIPopup.Load("ui_festival_checkin", "festival_main");
        }
    }
}
