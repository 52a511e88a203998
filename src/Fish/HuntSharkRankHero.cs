/*
 * Hero ranking tab. Start requests the rank data. On "update_ranking_data" it fills the player's
 * own row and one list row per hero. It also fills the reward slots from heroItems, up to the
 * number of pointers.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkRankHero : MonoBehaviour {
        public Text date;
        public ActivityRank myRank;
        public Text myScore;
        public Image head;
        public Text myName;
        public Text myVip;

        public UIScrollView scrooView;
        public ActivityTipsPointer[] pointers;
        public Image[] icons;
        public Text[] descs;

        void Start() {
            NetSender.SendFishMsg("game", "getCNYRank");
        }

        void OnEnable() {
            EventCenter.Listen("update_ranking_data", OnEvtHeroRank);
        }

        void OnDisable() {
            EventCenter.Ignore("update_ranking_data", OnEvtHeroRank);
        }

        void OnEvtHeroRank(params object[] arr) {
            date.text = ActivityHuntShark.inst.date;
            myRank.SetRank(ActivityHuntShark.inst.myRank);
            myScore.text = ActivityHuntShark.inst.myScore.ToString();
            Utils.SetHeadSprite(Me.headUrl, head);
            myName.text = Me.name;
            myVip.text = "VIP" + Me.vipLevel;

            // Clear then Copy rebuilds the list with one item per hero.
            scrooView.Clear();
            for (int i = 0; i < ActivityHuntShark.inst.heros.Count; i++) {
                scrooView.Copy(i).GetComponent<HuntSharkRankHeroItem>().Init(ActivityHuntShark.inst.heros[i]);
            }

            for (int i = 0; i < ActivityHuntShark.inst.heroItems.Count; i++) {
                // icons and descs are indexed the same way, so they must be at least as long as
                // pointers.
                if (i >= pointers.Length) break;

                MsgSeckillingRank.RankRewardClass rank = ActivityHuntShark.inst.heroItems[i];
                // Drops the first six characters of the name. Example: "item:13088" becomes
                // "3088", so the check below matches the item named "item:13088".
                int itemId = int.Parse(rank.name.Substring(6, rank.name.Length - 6));
                Config.Item item = Config.GetItem(itemId);

                if (itemId == 3088) {
                    icons[i].sprite = Asset.LoadSprite("atlas_icon", "icon_month_card");
                    descs[i].text = string.Format(Config.Str("string_yuekaXtian"), rank.count);
                    // The month card slot removes its tip pointer component, so that icon shows no
                    // tip.
                    Destroy(pointers[i]);
                } else if (item != null) {
                    icons[i].sprite = Asset.LoadSprite("atlas_icon", item.icon);
                    // When no item config is found, the slot keeps whatever it showed before.
                    descs[i].text = GetItemCount(rank.name, rank.count);
                    pointers[i].title = Config.Str(item.itemName);
                    pointers[i].desc = Config.Str(item.itemDesc);
                }
            }
        }

        /// <summary>
        /// Some item names map to fixed label strings. Any other item shows its count as a plain
        /// number.
        /// </summary>
        string GetItemCount(string itemName, int itemCount) {
            if (itemName == "item:13088") {
                return string.Format(Config.Str("string_yuekaXtian"), itemCount);
            }

            if (itemName == "item:13133") {
                return Config.Str("string_shouchongchongzhika");
            }

            if (itemName == "item:13181") {
                return Config.Str("string_yuwangding");
            }

            if (itemName == "item:13179") {
                return Config.Str("string_lianjinlu");
            }

            return itemCount.ToString();
        }
    }
}
