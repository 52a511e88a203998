/*
 * Shows a reward popup for up to three items and credits each shown item to the player's
 * properties as it is laid out. InitItem arranges the slots by count: one item centered, two at
 * -113 and 113, three at -155, 0 and 180; entries beyond the third are ignored. GetRewardIcon
 * picks a sprite and an "x" count text by item id and falls back to the coin sprite with empty
 * text. The big or small reward frame is chosen from the shared data.pos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class CorsairReward : MonoBehaviour
    {
        public GameObject item1;
        public GameObject item2;
        public GameObject item3;
        public GameObject smallReward;
        public GameObject bigReward;
        /// <summary>
        /// Read only to check whether the boat sits on node 17.
        /// </summary>
        GameCorsairData data = GameCorsairData.inst;
        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            Destroy(gameObject);
        }

        /// <summary>
        /// Each call plays the sound and calls AddItem, so calling it twice credits twice. An empty
        /// list changes no slot, and slots 2 and 3 keep the state they already had. The branches
        /// add up: with three items all three blocks run, and later blocks overwrite earlier
        /// positions.
        /// </summary>
        public void InitItem(List<MsgCommonItem> items)
        {

            Audio.PlayEffect("reward");
            if (items.Count >= 1)
            {
                item1.transform.localPosition = new Vector3(0, -12);
                Image icon = item1.GetComponentInChildren<Image>();
                Text text = item1.GetComponentInChildren<Text>();

                //不显示金币
                if (items[0].itemId != 101) {
                    // The size comes from the sprite the slot holds before GetRewardIcon replaces
                    // it; coin rewards keep the prefab's size.
                    icon.rectTransform.sizeDelta = icon.sprite.rect.size;
                }
                
                GetRewardIcon(items[0], icon, text);
                HandlerPlayerProperty.inst.AddItem(items[0].itemId, items[0].itemCount);
                item2.SetActive(false);
                item3.SetActive(false);
            }
            if (items.Count >= 2)
            {
                item2.SetActive(true);
                item1.transform.localPosition = new Vector3(-113, -12);
                item2.transform.localPosition = new Vector3(113, -12);
                Image icon = item2.GetComponentInChildren<Image>();
                Text text = item2.GetComponentInChildren<Text>();
                GetRewardIcon(items[1], icon, text);
                HandlerPlayerProperty.inst.AddItem(items[1].itemId, items[1].itemCount);
            }
            if (items.Count >= 3)
            {
                item3.SetActive(true);
                item1.transform.localPosition = new Vector3(-155, -12);
                item2.transform.localPosition = new Vector3(0, -12);
                item3.transform.localPosition = new Vector3(180, -12);
                Image icon = item3.GetComponentInChildren<Image>();
                Text text = item3.GetComponentInChildren<Text>();
                GetRewardIcon(items[2], icon, text);
                HandlerPlayerProperty.inst.AddItem(items[2].itemId, items[2].itemCount);
            }

            // Node 17 shows the big frame and every other node the small one, for every panel
            // opened.
            if(data.pos == 17){
                smallReward.SetActive(false);
                bigReward.SetActive(true);
            }else{
                smallReward.SetActive(true);
                bigReward.SetActive(false);
            }
        }

        //获取图标，text
        public void GetRewardIcon(MsgCommonItem itm, Image icon, Text text)
        {
            // Ids with fixed sprites are checked first, then configured items get their icon from
            // atlas_icon, and unknown ids get the coin sprite with blank text. The last check
            // replaces any sprite that failed to load the same way.
            if (itm.itemId == 101)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 102)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }

            else if (itm.itemId == 103)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 3104)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 3559)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_icon_zhinanzhen_l@2x");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            else if (Config.GetItem(itm.itemId) == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "";
            }
            else
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itm.itemId).icon);
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }

            if (icon.sprite == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "";
            }

        }
    }
}
