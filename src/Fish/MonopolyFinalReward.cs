/*
 * Shows a reward popup that credits its rewards as it opens, with either a single amount or an
 * amount plus an item icon. Init picks the big or small title from isFinal and keeps the list, so
 * OnBtnItemInfo can later show the name and description of the second item. InitItem fires the
 * property event of each shown item through EventCenter. GetRewardIcon maps an item id to a sprite
 * and an "x" count text. It falls back to a coin sprite with empty text when the id has no config
 * or the sprite fails to load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyFinalReward : MonoBehaviour
    {
        public GameObject ongGo;
        public Text oneText;

        public GameObject twoGo;
        public Text twoText;
        public Image twoIcon;
        public Text twoIconText;

        public GameObject smallTitle;
        public GameObject bigTitle;

        public GameObject infoGo;
        public GameObject infoCloseBtn;
        public Text info_title_text;
        public Text info_content_text;

        private GameCorsairData data = GameCorsairData.inst;

        /// <summary>
        /// Kept from Init; OnBtnItemInfo reads index 1, the item shown with an icon in the two-item
        /// layout.
        /// </summary>
        private List<MonoPolyRewardItem> _items;

        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            Destroy(gameObject);
        }

        void Start()
        {
        }

        /// <summary>
        /// Init must run before OnBtnItemInfo, since that method reads _items.
        /// </summary>
        public void Init(bool isFinal, List<MonoPolyRewardItem> items)
        {
            _items = items;

            if (isFinal)
            {
                bigTitle.SetActive(true);
                smallTitle.SetActive(false);
            }
            else
            {
                bigTitle.SetActive(false);
                smallTitle.SetActive(true);
            }

            InitItem(items);
        }

        private void InitItem(List<MonoPolyRewardItem> items)
        {
            Audio.PlayEffect("reward");
            // Only lists of one or two items are laid out and credited; other counts leave both
            // panels as the prefab had them, though the reward sound still plays.
            if (items.Count == 1)
            {
                ongGo.SetActive(true);
                twoGo.SetActive(false);
                oneText.text = Utils.GetGainNumberString(items[0].itemCount);
                
                // Fires the property event registered under this item's evtId, one trigger per
                // displayed item.
                EventCenter.Trigger(PropertyEvents.event_add_property, items[0].evtId);
            }
            else if (items.Count == 2)
            {
                ongGo.SetActive(false);
                twoGo.SetActive(true);
                // The first reward appears only as a number; the second gets its icon and count
                // text from GetRewardIcon below.
                twoText.text = Utils.GetGainNumberString(items[0].itemCount);
                
                EventCenter.Trigger(PropertyEvents.event_add_property, items[0].evtId);
                
                var index = 1;
                
                var itm = items[index];
                
                EventCenter.Trigger(PropertyEvents.event_add_property, items[1].evtId);
                
                GetRewardIcon(itm, twoIcon, twoIconText);
            }
        }



        /// <summary>
        /// Ids 101, 102, 103, 3104 and 3559 map to fixed sprites, and any other configured id uses
        /// its config icon name. For example, id 102 with count 5 gets the icon_diamond4 sprite and
        /// the text "x" plus GetGainNumberString(5).
        /// </summary>
        public void GetRewardIcon(MonoPolyRewardItem itm, Image icon, Text text)
        {
            //修罗的钱
            if (itm.itemId == 101)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            //钻石
            else if (itm.itemId == 102)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            //勋章
            else if (itm.itemId == 103)
            {

                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            //火力
            else if (itm.itemId == 3104)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            //指南针
            else if (itm.itemId == 3559)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_icon_zhinanzhen_l@2x");
                text.text = "x" + Utils.GetGainNumberString(itm.itemCount);
            }
            //道具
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

            // Covers a config icon name that has no sprite in the atlas by falling back to the
            // coin sprite with empty text.
            if (icon.sprite == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "";
            }
        }

        public void OnBtnItemInfo()
        {
            // The panel opens before the lookup, so an unconfigured item shows it with whatever
            // texts it held before.
            infoGo.SetActive(true);
            infoCloseBtn.SetActive(true);

            // Describes the second reward, the one drawn with an icon in the two-item layout.
            var itemInfo = Config.GetItem(_items[1].itemId);

            if (itemInfo == null)
                return;

            // Names and descriptions in config are keys resolved to display text through
            // Config.Str.
            info_title_text.text = Config.Str(itemInfo.itemName);

            info_content_text.text = Config.Str(itemInfo.itemDesc);
        }

        public void OnBtnItemInfoClose()
        {
            infoGo.SetActive(false);
            infoCloseBtn.SetActive(false);
        }
    }
}
