/*
 * Asks for bag info on start and rebuilds the item grid from Bag.itemArr each time an item-list or
 * item-change event fires. After each rebuild it raises click_bag_item for the last selection if
 * that item still exists, else for the first item. The click handler fills the detail panel and
 * shows only the action buttons the item allows, and each action button opens a popup for
 * curItemId.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    // 背包主界面 (ui_bag/bag): 左侧道具格子, 右侧选中道具的说明和操作按钮(购买/出售/赠送/兑换)
    public class BagView : WindowBase
    {
        public ScrollRect scrollRect;
        public Image icon;
        public TextMeshProUGUI itemName;
        public TextMeshProUGUI itemDesc;
        public Button btnBuy;
        public Button btnSell;
        public Button btnGive;
        public Button btnExchange;

        private int curItemId;

        void Start()
        {
            NetSender.BagInfo();
            // The grid is built at once from the current Bag.itemArr, then again when the
            // requested data arrives.
            InitScrollView();
        }

        void OnEnable()
        {
            EventCenter.Listen("item_list_recive", OnEvtItemChange);
            EventCenter.Listen("bag_item_change", OnEvtItemChange);
            EventCenter.Listen("click_bag_item", OnEvtClickBagItem);
        }

        void OnDisable()
        {
            EventCenter.Ignore("item_list_recive", OnEvtItemChange);
            EventCenter.Ignore("bag_item_change", OnEvtItemChange);
            EventCenter.Ignore("click_bag_item", OnEvtClickBagItem);
        }

        void InitScrollView()
        {
            for (int i = scrollRect.content.childCount - 1; i >= 0; i--)
            {
                // DestroyImmediate removes the old cells right away, so the new cells are not laid
                // out next to ones waiting to be destroyed.
                DestroyImmediate(scrollRect.content.GetChild(i).gameObject);
            }
            foreach (BagItemInfo info in Bag.itemArr)
            {
                Asset.LoadPrefab<BagItem>(scrollRect.content, "ui_bag", "bag_item").SetItemData(info);
            }
            // With an empty bag no click is raised, so the panel keeps whatever it showed last.
            if (Bag.itemArr.Count > 0)
            {
                // When Bag has no info for curItemId, including the starting value 0 if no item
                // has that id, the first item is chosen.
                EventCenter.Trigger("click_bag_item", Bag.inst.GetItemInfoById(curItemId) != null ? curItemId : Bag.itemArr[0].itemId);
            }
        }

        void OnEvtItemChange(params object[] arr)
        {
            InitScrollView();
        }

        void OnEvtClickBagItem(params object[] arr)
        {
            curItemId = (int)arr[0];
            BagItemInfo info = Bag.inst.GetItemInfoById(curItemId);
            Config.Item config = Config.GetItem(curItemId);
            // An item missing from the bag or the config leaves the panel as it was, though
            // curItemId has already changed.
            if (info == null || config == null)
                return;
            icon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            itemName.text = Config.Str(config.itemName);
            itemDesc.text = Config.Str(config.itemDesc);
            btnBuy.gameObject.SetActive(info.actions.Contains("buy"));
            // Sell, give and exchange also need a positive count, while buy needs only the action;
            // count 0 with actions buy and sell shows only buy.
            btnSell.gameObject.SetActive(info.actions.Contains("sell") && info.count > 0);
            btnGive.gameObject.SetActive(info.actions.Contains("give") && info.count > 0);
            btnExchange.gameObject.SetActive(info.actions.Contains("exchange") && info.count > 0);
        }

        public void OnBtnBuy()
        {
            UIPopup.Load<BagBuyItem>("ui_bag", "bag_buy").SetData(curItemId);
        }

        public void OnBtnSell()
        {
            UIPopup.Load<BagSellItem>("ui_bag", "bag_sell").SetData(curItemId);
        }

        public void OnBtnGive()
        {
            UIPopup.Load<BagSendItem>("ui_bag", "bag_send").SetData(curItemId);
        }

        public void OnBtnExchange()
        {
            UIPopup.Load<BagUseCard>("ui_bag", "bag_card").SetData(curItemId);
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
