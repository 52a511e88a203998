/*
 * Shows NewbieReward.rwd in a result popup and counts down five seconds on textText, then closes
 * the same way a tap does. The animator switches to state 1 and the fly sound plays after 0.75 s.
 * OnBtnEffectEnd then requests fresh reward info, shows the amount on the second label and
 * destroys the popup three seconds later.
 */
using TMPro;
using UnityEngine;

namespace Fish
{
    public class NewbieRewardPoP : MonoBehaviour
    {
        public Animator ani;

        public TextMeshProUGUI rewardNum;
        public TextMeshProUGUI rewardNum2;
        public TextMeshProUGUI textText;
        public UnityEngine.UI.Image rewardImg;
        public UnityEngine.UI.Image mask;

        private int leftTime = 5;
        void Start()
        {
            Audio.PlayEffect("reward");
            rewardNum.text = NewbieReward.rwd + "元";
            InvokeRepeating("CountDown", 1, 1);
        }

        /// <summary>
        /// The first tick comes one second after Start and shows 4; the fifth tick reaches 0 and
        /// closes the popup.
        /// </summary>
        private void CountDown()
        {
            leftTime--;
            if (leftTime <= 0)
            {
                CancelInvoke("CountDown");
                OnBtnPanel();

            }
            else
            {
                textText.text = leftTime + "";
            }
        }
        public void OnBtnPanel()
        {
            CancelInvoke("CountDown");
            ani.SetInteger("state", 1);
            Invoke("DelayForEffect", 0.75f);
        }

        private void DelayForEffect()
        {
            Audio.PlayEffect("newcomer_telcharge_card_fly");
        }
        public void OnBtnEffectEnd()
        {
            NetSender.NewbieRewardInfo();
            
            mask.gameObject.SetActive(false);
            rewardNum2.text = NewbieReward.rwd + "元";
            Debug.LogWarning("OnBtnEffectEnd");
            Destroy(gameObject, 3.0f);
        }
    }
}
