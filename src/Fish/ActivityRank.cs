/*
 * Rank 2 shows the sprite common_medal_2 and hides the text; rank 7 shows "7"; 0 or below shows
 * the string_weishangbang text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
// 排名显示: 前三名显示奖牌, 其余显示名次, 没有名次显示"未上榜"
public class ActivityRank : MonoBehaviour {
    public Image medal;
    public Text rank;

    public void SetRank(int value) {
        bool top3 = value >= 1 && value <= 3;
        medal.gameObject.SetActive(top3);
        rank.gameObject.SetActive(!top3);
        if (top3) {
            medal.sprite = Asset.LoadSprite("atlas_common", "common_medal_" + value);
        } else {
            rank.text = value > 0 ? value.ToString() : Config.Str("string_weishangbang");
        }
    }
}
}
