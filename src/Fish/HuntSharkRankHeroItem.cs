/*
 * Fills one hero-rank row from a rank entry: rank badge, score, head image, name and a "VIP"
 * label.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkRankHeroItem : MonoBehaviour {
        public ActivityRank rank;
        public Text score;
        public Image head;
        /// <summary>
        /// new hides the inherited name property, so here name is this Text field.
        /// </summary>
        public new Text name;
        public Text vip;

        public void Init(MsgSeckillingRank.RankDataClass randData) {
            rank.SetRank(randData.rank);
            score.text = randData.detail.rankValue.ToString();
            Utils.SetHeadSprite(randData.detail.headUrl, head);
            name.text = randData.detail.name;
            vip.text = "VIP" + randData.detail.vip;
        }
    }
}
