/*
 * Rule window: for reward type 3 off iOS it swaps in the alternative rule image, and OnBtnPanel
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class NewbieRewardRule : WindowBase
    {
        public Image detail;

        void Start()
        {
            if (NewbieReward.rewardType == 3)
            {
                if (Global.platform != "ios")
                {
                    detail.sprite = Asset.LoadSprite("atlas_newbie_reward", "newbie_reward_rule1");
                }
            }
        }

        public void OnBtnPanel()
        {
            Destroy(gameObject);
        }
    }
}
