/*
 * Fills one golden-pig lottery record row: head image, name, VIP level, time since the record,
 * room, share and prize. GoldenPigRecord uses it both for the champion entry and for each copied
 * list row.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigRecordItem : MonoBehaviour
    {
        public Image head;
        public Text userName;
        public Text vip;
        public Text time;
        public Text room;
        public Image spoilBg;
        public Text spoil;
        public Text prize;

        public void Init(MsgAuPigRecordItemData itemData)
        {
            Utils.SetHeadSprite(itemData.purl, head);

            userName.text = itemData.name;
            vip.text = string.Format("VIP{0}", itemData.vipLevel);
            time.text = formatTime(itemData.fromNow);
            room.text = string.Format(Config.Str("string_Xhaofang"), itemData.minGunLv);
            spoilBg.sprite = Asset.LoadSprite("atlas_activity_golden_pig", GetSpoilBg(itemData.spoils));
            spoil.text = string.Format(Config.Str("string_guafenjiangchiX"), itemData.spoils);
            prize.text = string.Format(Config.Str("string_huodeX"), itemData.lotteryChip);
        }
        /// <summary>
        /// Spoil values 60 and 20 each get their own bar; every other value falls back to bar3.
        /// </summary>
        string GetSpoilBg(int spoils)
        {
            if (spoils == 60)
            {
                return "bar1";
            }
            if (spoils == 20)
            {
                return "bar2";
            }
            return "bar3";
        }
        /// <summary>
        /// Picks the largest unit that still gives a count of at least one: 45 shows seconds, 150
        /// shows 2 minutes and 7200 shows 2 hours. From 86400 up it still reports hours, so 90000
        /// shows 25 hours. Integer division floors, so 119 seconds reads as 1 minute.
        /// </summary>
        string formatTime(long seconds)
        {
            if (seconds < 60L)
            {
                return string.Format(Config.Str("string_Xmiaoqian"), seconds);
            }
            else if (seconds < 3600L)
            {
                return string.Format(Config.Str("string_Xfenzhongqian"), seconds / 60L);
            }
            else if (seconds < 86400L)
            {
                return string.Format(Config.Str("string_Xxiaoshiqian"), seconds / 3600L);
            }
            else
            {
                return string.Format(Config.Str("string_Xxiaoshiqian"), seconds / 3600L);
            }
        }
    }
}
