/*
 * Shows progress toward the dice reward. On each "free_coin_info" event it reads
 * ActivityFreeCoin.inst.diceCounter and shows either up to five counter markers or the claim
 * button. Claiming sends request 2.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class FreeCoinDice : MonoBehaviour {
        private const int countNumber = 5;

        /// <summary>
        /// Filled in the editor; InitCounter indexes all five slots, so the array must hold at
        /// least countNumber entries.
        /// </summary>
        public GameObject[] countersGo = new GameObject[FreeCoinDice.countNumber];
        public GameObject btnGo;
        public GameObject counterGo;
        public Button rouletteBtn;
        public Button moneyBtn;

        void OnEnable() {
            EventCenter.Listen("free_coin_info", OnEventUpdate);
            EventCenter.Listen("free_coin_reward", OnEventReward);
        }

        void OnDisable() {
            EventCenter.Ignore("free_coin_info", OnEventUpdate);
            EventCenter.Ignore("free_coin_reward", OnEventReward);
        }

        /// <summary>
        /// A count of 5 or more shows the button. Below that, for example with 3, markers 0 to 2
        /// are activated and 3 to 4 are hidden.
        /// </summary>
        void OnEventUpdate(params object[] args) {
            // 进度
            int count = ActivityFreeCoin.inst.diceCounter;
            if(count >= FreeCoinDice.countNumber) {
                ShowButton();
            } else {
                InitCounter(count);
                ShowCounter();
            }
        }

        void OnEventReward(params object[] args) {

        }
        /// <summary>
        /// Sends FreeCoinGet(2) and makes the roulette and money buttons non-interactive for 1 s,
        /// until the delayed callback re-enables them.
        /// </summary>
        public void OnClickGetReawrd() {
            NetSender.FreeCoinGet(2);
            rouletteBtn.interactable = false;
            moneyBtn.interactable = false;
            gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(1.0f),
                        GAction.CallFunc(() => {
                            rouletteBtn.interactable = true;
                            moneyBtn.interactable = true;
                        })
                    ));
        }

        // Use this for initialization
        void Start() {

        }

        public void GetReward() {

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
            for(int i = 0; i < FreeCoinDice.countNumber; i ++) {
                if(i < number) {
                    countersGo[i].SetActive(true);
                } else {
                    countersGo[i].SetActive(false);
                }
            }
        }

        // Update is called once per frame
        void Update() {

        }
    }
}
