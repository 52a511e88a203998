/*
 * Shows a tips popup once: the object destroys itself unless the weapon id is at least 2127 and
 * enteredRoom is set, and a PlayerPrefs flag keeps it from showing on later runs.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

namespace Fish
{
    public class LobbyModeTips : MonoBehaviour
    {
        private static bool showed = false;

        public static bool enteredRoom = false;
        void Start()
        {
            if (showed || Me.weaponId < 2127 || !enteredRoom)
            {
                Destroy(gameObject);
                return;
            }
            if (PlayerPrefs.GetInt("lobby_mode_tips_showed", 0) == 1)
            {
                showed = true;
                Destroy(gameObject);
                return;
            }
            // Saved as soon as it is shown, not when OK is pressed.
            PlayerPrefs.SetInt("lobby_mode_tips_showed", 1);
            showed = true;
        }

        public void OnBtnOk()
        {
            Destroy(gameObject);
        }
    }
}
