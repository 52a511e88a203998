/*
 * Sets a reward icon's sprite from the icon atlas and its count text, formatted by
 * Utils.AbbrWanGreatThan10000.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 领取成就奖励时飞出的奖励图标
    public class AchievementReward : MonoBehaviour
    {
        public Image icon;
        public Text textCount;

        public void SetRewardData(string iconName, int count)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", iconName);
            textCount.text = Utils.AbbrWanGreatThan10000(count);
        }
    }
}
