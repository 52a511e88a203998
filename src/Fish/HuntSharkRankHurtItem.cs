/*
 * Styles one damage-rank row by rank. Ranks 1 to 3 get a colored card and a medal, and the rest
 * get a blue card with a number. The row also shows the reward icon and count, the name and the
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkRankHurtItem : MonoBehaviour {
        public Image bg;
        public Image medal;
        public Text rank;
        public Image icon;
        public Text count;
        public Text userName;
        public Text score;


        public void Init(ActivityHuntShark.HurtItem hurtItem) {
            string bgName = "arena_lobby_card_blue";
            // Example: rank 2 gets the purple card and the medal sprite "common_medal_2".
            if (hurtItem.rank == 1) {
                bgName = "arena_lobby_card_yellow";
            } else if (hurtItem.rank == 2) {
                bgName = "arena_lobby_card_purple";
            } else if (hurtItem.rank == 3) {
                bgName = "arena_lobby_card_green";
            }
            bg.sprite = Asset.LoadSprite("atlas_arena_lobby", bgName);

            if (hurtItem.rank >= 1 && hurtItem.rank <= 3) {
                medal.gameObject.SetActive(true);
                rank.gameObject.SetActive(false);
                string medalName = "common_medal_" + hurtItem.rank;
                medal.sprite = Asset.LoadSprite("atlas_common", medalName);
            } else {
                medal.gameObject.SetActive(false);
                rank.gameObject.SetActive(true);
                // Rank 6 stands for places 6 through 10. It shows "6-10" in place of the number,
                // and a fixed label in place of a player's name.
                rank.text = hurtItem.rank == 6 ? "6-10" : hurtItem.rank.ToString();
            }

            icon.sprite = Asset.LoadSprite("atlas_icon", hurtItem.itemIcon);
            count.text = "x" + hurtItem.itemCount.ToString();

            // Only rank 6 swaps the name. Ranks 4, 5 and 7 and above show their own name and
            // number.
            userName.text = hurtItem.rank == 6 ? Config.Str("string_qian10ming") : hurtItem.userName;
            score.text = hurtItem.score.ToString();
        }
    }
}
