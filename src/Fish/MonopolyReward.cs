/*
 * Shows a reward popup for a list of reward entries and, while filling it, fires the events that
 * apply each reward. InitRewardPanel looks only at the first entry's type and id to pick one of
 * three views: a gold amount, up to three item slots laid out by InitItem, or a percentage bonus
 * added to MonopolyData.addition. The list is kept in _items so that OnBtnItemInfo can later look
 * up the tapped slot's name and description and place the info box over it. GetRewardIcon is
 * static and fills any icon and label pair for one entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyReward : MonoBehaviour
    {
        public GameObject additionGo;
        public Text additionText;

        public GameObject goldGo;
        public Text goldText;

        public GameObject itemGo;
        public GameObject item1;
        public GameObject item2;
        public GameObject item3;

        public GameObject infoGo;
        public GameObject infoCloseBtn;
        public Text info_title_text;
        public Text info_content_text;

        /// <summary>
        /// Set at the end of InitRewardPanel; OnBtnItemInfo reads it by slot number, so it must not
        /// run before the panel is initialized.
        /// </summary>
        private List<MonoPolyRewardItem> _items;

        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            // Destroys the whole panel object, so each popup is used once.
            Destroy(gameObject);
        }

        public void InitRewardPanel(List<MonoPolyRewardItem> items)
        {
            Audio.PlayEffect("reward");
            // Only the first entry decides the view, and items must hold at least one entry or the
            // indexer throws. A type other than 0 or 1 activates no view but still stores the
            // list.
            var _old = items[0];

            if (_old.type == 0) {
                // An entry with id 101 gets the gold view; in this branch any other entries in the
                // list are neither shown nor triggered.
                if (_old.itemId == 101) {
                    goldGo.SetActive(true);
                    additionGo.SetActive(false);
                    itemGo.SetActive(false);
                    InitGold(_old.itemCount);
                    EventCenter.Trigger(PropertyEvents.event_add_property, _old.evtId);
                }
                else {
                    itemGo.SetActive(true);
                    goldGo.SetActive(false);
                    additionGo.SetActive(false);
                    InitItem(items);
                }
            } else if (_old.type == 1) {
                additionGo.SetActive(true);
                itemGo.SetActive(false);
                goldGo.SetActive(false);
                InitAddition(_old.addition);
                // The bonus is added on each call, so showing this panel twice adds it twice;
                // listeners learn of the change through the event that follows.
                MonopolyData.addition += _old.addition;
                EventCenter.Trigger("evt_monopoly_addition_change");
            }

            _items = items;
        }

        private void InitGold(int gain)
        {
            goldText.text = Utils.GetGainNumberString(gain);
        }

        /// <summary>
        /// 加成
        /// </summary>
        private void InitAddition(float num)
        {
            // The fraction is shown as a percent, e.g. 0.5 gives "+50%".
            additionText.text = "+" + (num * 100) + "%";
        }

        /// <summary>
        /// 加多个道具
        /// </summary>
        /// <param name="items"></param>
        private void InitItem(List<MonoPolyRewardItem> items)
        {
            // Each later block moves the earlier slots, so the final layout depends on the count:
            // one item at x=0, two at -90 and 90, three at -170, 0 and 170. Entries past the third
            // are ignored.
            if (items.Count >= 1)
            {
                item1.transform.localPosition = new Vector3( 0f ,-12f);
                var icon = item1.transform.Find("frame/Image").GetComponent<Image>();
                var text = item1.GetComponentInChildren<Text>();
                GetRewardIcon(items[0], icon, text);
                if (items[0].itemId!=101)
                {
                    // Only the first slot resizes its icon to the sprite's native size, and only
                    // when the id is not 101.
                    icon.rectTransform.sizeDelta = icon.sprite.rect.size;
                }
                EventCenter.Trigger(PropertyEvents.event_add_property, items[0].evtId);
                // The later slots are hidden here; the blocks below turn them back on when there
                // are enough entries.
                item2.SetActive(false);
                item3.SetActive(false);
            }
            if (items.Count >= 2)
            {
                item2.SetActive(true);
                item1.transform.localPosition = new Vector3(-90f,-12f);
                item2.transform.localPosition = new Vector3(90f,-12f);

                var icon = item2.transform.Find("frame/Image").GetComponent<Image>();
                var text = item2.GetComponentInChildren<Text>();
                GetRewardIcon(items[1], icon, text);
                EventCenter.Trigger(PropertyEvents.event_add_property, items[1].evtId);
            }
            if (items.Count >= 3)
            {
                item3.SetActive(true);
                item1.transform.localPosition = new Vector3(-170f,-12f);
                item2.transform.localPosition = new Vector3(0f,-12f);
                item3.transform.localPosition = new Vector3(170f,-12f);

                var icon = item3.transform.Find("frame/Image").GetComponent<Image>();
                var text = item3.GetComponentInChildren<Text>();
                GetRewardIcon(items[2], icon, text);
                EventCenter.Trigger(PropertyEvents.event_add_property, items[2].evtId);
            }
        }

        /// <summary>
        /// The id checks run in order, so the fixed ids are handled before the config lookup; an id
        /// with no config entry gets a fallback sprite and an empty label. After any branch, a null
        /// sprite is replaced by the coin sprite and the label is cleared.
        /// </summary>
        public static void GetRewardIcon(MonoPolyRewardItem itm, Image icon, Text text)
        {
            if (itm.itemId == 101)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 102)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                text.text = Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 103)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_medal");
                text.text = Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 3104)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
                text.text = Utils.GetGainNumberString(itm.itemCount);
            }
            else if (itm.itemId == 3564)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itm.itemId).icon);
                text.text = Utils.GetGainNumberString(itm.itemCount);
                // Only this id also fires an event when its icon is filled.
                EventCenter.Trigger("corsair_item_change");
            }
            else if (Config.GetItem(itm.itemId) == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "icon_taikongzuozhan_shaizi");
                text.text = "";
            }
            else
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", Config.GetItem(itm.itemId).icon);
                text.text = Utils.GetGainNumberString(itm.itemCount);
                Debug.Log("itemId:" + itm.itemId.ToString() + "      Config.GetItem(itm.itemId).icon:" + Config.GetItem(itm.itemId).icon);
            }
            if (icon.sprite == null)
            {
                icon.sprite = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
                text.text = "";
            }
        }

        public void OnBtnItemInfo(int index)
        {
            // index counts from 1 to match the slots; 0 or a value past the list length throws.
            int id = _items[index - 1].itemId;
            if (id == 102)//点卷
            {
                info_title_text.text = Config.Str("string_102");
                // The same string key fills both the title and the content.
                info_content_text.text = Config.Str("string_102");
            }
            else
            {
                if (Config.GetItem(id) == null)
                {
                    // Without a config entry the info box is left hidden or as it was, and is not
                    // moved.
                    return;
                }
                info_title_text.text = Config.Str(Config.GetItem(_items[index - 1].itemId).itemName);
                info_content_text.text = Config.Str(Config.GetItem(_items[index - 1].itemId).itemDesc);
            }

            infoGo.SetActive(true);
            infoCloseBtn.SetActive(true);

            // Any index other than 1 or 2 places the box over the third slot.
            Vector2 vec2;
            if (index == 1)
            {
                vec2 = item1.transform.localPosition;
            }
            else if (index == 2)
            {
                vec2 = item2.transform.localPosition;
            }
            else
            {
                vec2 = item3.transform.localPosition;
            }
            infoGo.transform.localPosition = vec2;
        }

        public void OnBtnItemInfoClose()
        {
            // Hides both the box and its close button, undoing what OnBtnItemInfo shows.
            infoGo.SetActive(false);
            infoCloseBtn.SetActive(false);
        }
    }
}
