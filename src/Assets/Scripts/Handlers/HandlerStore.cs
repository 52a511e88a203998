namespace Fish
{
    // 商城: 下单 -> SDK 支付 -> 发货
    public class HandlerStore
    {
        public static void Register()
        {
            NetCenter.Listen("store_fish_order_transaction", OnOrderTransaction);
            NetCenter.Listen("prod_delivery", OnProductDelivery);
            NetCenter.Listen("game_get_gift_store", OnGiftStore);
        }

        // 服务器生成订单后调用 SDK 支付
        static void OnOrderTransaction(object obj)
        {
            var msg = (MsgStoreFishOrderTransaction)obj;
            if (msg.code != 0)
            {
                if (msg.errorInfo != null && msg.errorInfo.ContainsKey(msg.code))
                    MessageTip.Inst.Show(msg.errorInfo[msg.code], 2);
                return;
            }
            var product = ShopData.inst.GetProduct(msg.prodId);
            string name = product != null ? product.name : msg.prodId;
            string price = product != null ? product.price.ToString() : "0";
            string count = product != null ? product.number.ToString() : "1";
            if (product != null)
                ShopData.inst.SetOrderId(msg.prodId, msg.orderId);
            Framework4Unity.Instance.sdkInterface.payDiamond(msg.prodId, count, name, price, msg.prodId, msg.orderId, 0, Me.userId);
        }

        static void OnProductDelivery(object obj)
        {
            var msg = (MsgProductDelivery)obj;
            if (msg.isError)
                return;
            StoreEx.inst.OnDelivery(msg.prodId);
            EventCenter.Trigger("shop_charge_success", msg.prodId, msg.chip);
            EventCenter.Trigger("penny_charge_success", msg.prodId);
        }

        static void OnGiftStore(object obj)
        {
            ShopGiftData.inst.packages = ((MsgGiftStore)obj).packages;
            EventCenter.Trigger("get_gift_store");
        }
    }
}
