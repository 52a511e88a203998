/*
 * Shows a big-win panel with the gained gold and item count, but only for the local player's seat.
 * It then fires two property-add events, one with goldEvtId and one with laserEvtId. Other seats
 * get no panel and no events.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    //捕获魔光激光炮接收技能
    public class GameEffectLaserDrop : MonoBehaviour
    {
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int itemCount;
        [HideInInspector]
        public int itemId = 1;
        [HideInInspector]
        public int goldEvtId;
        [HideInInspector]
        public int laserEvtId;
        [HideInInspector]
        public int gain;

        public GameObject bigWinGo;
        public Text gainText;
        public Text itemCountText;
        public Image bigWinIcon;

        private string iconName;

        private void Start()
        {
            BigWin();
        }

        /// <summary>
        /// 大奖
        /// </summary>
        void BigWin()
        {
            if (seatId != Game.seatId)
            {
                return;
            }
            var topRoot = GameObject.FindGameObjectWithTag("EffectUpperRoot");
            gainText.text = Utils.GetGainNumberString(this.gain);
            itemCountText.text = "x" + itemCount.ToString();
            // Reparents the panel under the object tagged "EffectUpperRoot", taking it out of this
            // effect's hierarchy; the tag must exist or topRoot is null.
            bigWinGo.transform.SetParent(topRoot.transform);
            bigWinGo.SetActive(true);

            // The icon name is built from itemId, e.g. itemId 2 loads "dragon_laser_2".
            var bigWinIconName = $"dragon_laser_{itemId}";
            bigWinIcon.sprite = Asset.LoadSprite("atlas_dragon", bigWinIconName);
            // UI size is the sprite's bounds times 100, so bounds of 1.5 by 1 give 150 by 100.
            bigWinIcon.rectTransform.sizeDelta = bigWinIcon.sprite.bounds.size * 100;
            EventCenter.Trigger(PropertyEvents.event_add_property, goldEvtId);
            EventCenter.Trigger(PropertyEvents.event_add_property, laserEvtId);
        }


    }
}
