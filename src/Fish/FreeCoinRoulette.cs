/*
 * Shows progress toward the roulette reward. It reads ActivityFreeCoin.inst.rouletteCounter on
 * each "free_coin_info" event and shows up to four markers or the claim button. Claiming sends
 * request 3; the reward event here only writes a log line.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fish {
    public class FreeCoinRoulette : MonoBehaviour {
        private const int countNumber = 4;

        /// <summary>
        /// Filled in the editor; InitCounter indexes all four slots, so the array needs at least
        /// countNumber entries.
        /// </summary>
        public GameObject[] countersGo = new GameObject[FreeCoinRoulette.countNumber];
        public GameObject btnGo;
        public GameObject counterGo;
        public Button diceButton;
        public Button moneyButton;

        GameObject rouletteUIGo;

        void OnEnable() {
            EventCenter.Listen("free_coin_info", OnEventUpdate);
            EventCenter.Listen("free_coin_reward", OnEventReward);
        }

        void OnDisable() {
            EventCenter.Ignore("free_coin_info", OnEventUpdate);
            EventCenter.Ignore("free_coin_reward", OnEventReward);
        }

        /// <summary>
        /// A count of 4 or more shows the button. A count of 2 activates markers 0 and 1 and hides
        /// 2 and 3.
        /// </summary>
        void OnEventUpdate(params object[] args) {
            // 进度
            int count = ActivityFreeCoin.inst.rouletteCounter;
            if(count >= FreeCoinRoulette.countNumber) {
                ShowButton();
            } else {
                InitCounter(count);
                ShowCounter();
            }
        }

        void OnEventReward(params object[] args) {
            Debug.Log("OnEventReward_Roulette");

        }

        // Use this for initialization
        void Start() {

        }

        public void ShowButton() {
            btnGo.SetActive(true);
            counterGo.SetActive(false);
        }

        public void ShowCounter() {
            btnGo.SetActive(false);
            counterGo.SetActive(true);
        }

        public void InitCounter(int number) {
            for(int i = 0; i < FreeCoinRoulette.countNumber; i++) {
                if(i < number) {
                    countersGo[i].SetActive(true);
                } else {
                    countersGo[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sends FreeCoinGet(3) and locks the dice and money buttons for 1 s, until the delayed
        /// callback restores them.
        /// </summary>
        public void OnClickGetReawrd() {
            NetSender.FreeCoinGet(3);
            diceButton.interactable = false;
            moneyButton.interactable = false;
            gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(1.0f),
                        GAction.CallFunc(()=> {
                            diceButton.interactable = true;
                            moneyButton.interactable = true;
                        })
                    ));
        }

        // Update is called once per frame
        void Update() {

        }
    }
}
