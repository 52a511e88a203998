/*
 * Counts down an idle timer once per second during play and calls NetSender.LeaveGame when it
 * reaches zero. A left mouse click or an active auto skill resets it to the full ten minutes, and
 * the last ten seconds are shown in tipsNode.
 */
using UnityEngine;
using TMPro;


namespace Fish {
    public class GameAutoQuit : MonoBehaviour {

        public GameObject tipsNode;
        public TextMeshProUGUI tipsSecond;

        const int QUIT_TIME = 60 * 10; // 10分钟
        const int lastSceondTime = 10;
        /// <summary>
        /// Remaining idle seconds; e.g. after 590 ticks with no input it is 10, and the countdown
        /// tip appears.
        /// </summary>
        int seconds = QUIT_TIME;

        void Start() {
            InvokeRepeating("OnTimer", 1f, 1f);
        }

        void Update() {
            if (!Game.playing) return;
            if (Input.GetMouseButtonDown(0)) {
                seconds = QUIT_TIME;
                tipsNode.SetActive(false);
            }
        }

        void OnTimer() {
            if (!Game.playing) return;
            if (Game.play.isSkillAuto) {
                seconds = QUIT_TIME;
                tipsNode.SetActive(false);
                return;
            }
            seconds--;
            if (seconds <= 0) {
                CancelInvoke("OnTimer");
                tipsNode.SetActive(false);
                NetSender.LeaveGame();
            } else {
                if (seconds <= lastSceondTime) {
                    tipsNode.SetActive(true);
                    tipsSecond.text = seconds + "";
                }
            }
        }
    }

}
