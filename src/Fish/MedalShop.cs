/*
 * Shows the medal exchange window, listing ShopData.inst.medalList as medal_item rows next to the
 * player's medal count. After a successful exchange, it deducts the product's price from the local
 * medal balance and shows a message. It refreshes the count on medal_info_chg and rebuilds the
 * list on medal_shop_data_chg. These events are held only while the window is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class MedalShop : WindowBase
    {
        public ScrollRect scrollRect;
        public TextMeshProUGUI _medalNum;
        public static int needMedal;

        Button _btnLeft;
        Button _btnRight;
        Text _labBtnLeft;
        Text _labBtnRight;
        string _action1;
        string _action2;

        void Start()
        {
            _medalNum.text = HandlerPlayerProperty.inst.medal.ToString();
            InitScrollView();
        }

        void InitScrollView()
        {
            // DestroyImmediate removes the rows at once, so new rows are not added beside old ones
            // still waiting for end-of-frame destruction.
            for (int n = scrollRect.content.childCount - 1; n >= 0; n--)
            {
                DestroyImmediate(scrollRect.content.GetChild(n).gameObject);
            }
            for (int n = 0; n < ShopData.inst.medalList.Count; n++)
            {
                Asset.LoadPrefab<MedalShopItem>(scrollRect.content.transform, "ui_huanqu_shop", "medal_item").SetItemData(ShopData.inst.medalList[n]);
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("huanqu_success", OnMedalHuanQuSuccess);
            EventCenter.Listen("medal_shop_data_chg", OnEvtMedalDataChange);
            EventCenter.Listen("medal_info_chg", OnEvtMedalNumberChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore("huanqu_success", OnMedalHuanQuSuccess);
            EventCenter.Ignore("medal_shop_data_chg", OnEvtMedalDataChange);
            EventCenter.Ignore("medal_info_chg", OnEvtMedalNumberChange);
        }
        //关闭
        public void OnBtnClose()
        {
            Destroy(gameObject);
        }

        void OnMedalHuanQuSuccess(params object[] arr)
        {
            // The event's first argument must be the product id string; GetProduct maps it to the
            // product whose price is deducted.
            string itemId = (string)arr[0];
            
            ShopData.CommonProduct item = ShopData.inst.GetProduct(itemId);
            HandlerPlayerProperty.inst.SubStractMedal(item.price);
            
            MessageBox.Inst.Show("勋章兑换成功，恭喜获得！");
        }
        //部分数据变化时, 刷新列表
        void OnEvtMedalDataChange(params object[] arr)
        {
            InitScrollView();
        }

        void OnEvtMedalNumberChange(params object[] arr)
        {
            _medalNum.text = HandlerPlayerProperty.inst.medal.ToString();
        }


    }
}
