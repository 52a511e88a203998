/*
 * Handles store and gift messages; Register binds server replies and the SDK's sdkPay event to
 * handlers. A purchase starts at OnOrderTransaction. Exchange-type goods send the order id back
 * through NetSender.StoreFishBuy, answered by OnStoreBuy. Other goods go to the platform SDK and
 * arrive later through OnProductDelivery. Both endings meet in Delivered, which chooses UI events
 * by product type. weaponGiftProdId is the only state kept here: OnWeaponPrivilege stores it and
 * Delivered compares against it, so weapon_gift_buy fires for that id only if the privilege
 * message came first.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    // 商城: 下单 -> SDK 支付(兑换类走 store_fish:buy) -> 发货
    public class HandlerStore
    {
        static string weaponGiftProdId;     //炮台特权礼包

        public static void Register()
        {
            // A product list push is answered by requesting shop data again rather than by reading
            // the push.
            NetCenter.Listen("game_prod_list", obj => NetSender.SendNewShopData());
            NetCenter.Listen("game_u3d_prod_list", obj => EventCenter.Trigger("medal_shop_data_chg"));
            NetCenter.Listen("store_fish_order_transaction", OnOrderTransaction);
            NetCenter.Listen("store_fish_buy", OnStoreBuy);
            NetCenter.Listen("prod_delivery", OnProductDelivery);
            NetCenter.Listen("game_get_gift_store", OnGiftStore);
            NetCenter.Listen("game_gift_store_free_get", OnGiftStoreFreeGet);
            NetCenter.Listen("game_get_privilege_add_ratio_info", OnAddRatioInfo);
            NetCenter.Listen("game_member_daily_reward", OnMemberDailyReward);
            NetCenter.Listen("game_member_week_reward", obj => MessageTip.Inst.Show(Config.Str(((WeekMemReward)obj).code == 0 ? "string_lingquchenggong" : "string_lingqushibai"), 2));
            NetCenter.Listen("game_weapon_privilege", OnWeaponPrivilege);
            NetCenter.Listen("user_fishExCode", OnCodeGift);
            NetCenter.Listen("game_push_gift_info", obj => ActivityPushGiftModel.inst.HandleUpdateGiftInfoMessage(obj));
            NetCenter.Listen("game_get_push_gift_reward", obj => ActivityPushGiftModel.inst.HandleGetGiftMessage(obj));
            // The SDK result arrives through EventCenter as an object array whose first element is
            // cast to JObject.
            EventCenter.Listen("sdkPay", (object[] arr) => OnSdkPay((JObject)arr[0]));
        }

        // 服务器生成订单后: 人民币商品调用 SDK 支付, 点券/勋章兑换的商品用订单号兑换
        static void OnOrderTransaction(object obj)
        {
            var msg = (MsgStoreFishOrderTransaction)obj;
            if (msg.code != 0)
            {
                // An error code with no text in errorInfo ends silently.
                if (msg.errorInfo != null && msg.errorInfo.ContainsKey(msg.code))
                    MessageTip.Inst.Show(msg.errorInfo[msg.code], 2);
                return;
            }
            var product = ShopData.inst.GetProduct(msg.prodId);
            var pack = ShopGiftData.inst.packages?.Find(p => p.prodId == msg.prodId);   // 礼包商城的货架
            // && binds tighter than ||, so this reads as: (known product with the ConchExChange
            // buy type or the HuanQu type) or (gift pack with buyType "exchange"). Either way, the
            // order is settled through the server rather than the SDK.
            if (product != null && (product.buyType == ShopData.BuyType.ConchExChange || product.type == ShopData.ProductType.HuanQu) || pack != null && pack.buyType == "exchange")
            {
                NetSender.StoreFishBuy(msg.prodId, msg.orderId);
                return;
            }
            var conf = Config.GetProduct(msg.prodId);
            // Display fields fall back from shop product to config product to raw id. A product
            // found only in config gives its displayName and price with count "1"; an unknown id
            // gives price "0".
            string name = product != null ? product.name : conf != null ? conf.displayName : msg.prodId;
            string price = product != null ? product.price.ToString() : conf != null ? conf.price.ToString() : "0";
            string count = product != null ? product.number.ToString() : "1";
            // The order id is recorded on ShopData only for products it knows.
            if (product != null)
                ShopData.inst.SetOrderId(msg.prodId, msg.orderId);
            Framework4Unity.Instance.sdkInterface.payDiamond(msg.prodId, count, name, price, msg.prodId, msg.orderId, 0, Me.userId);
        }

        // SDK 支付结果: 未支付则提示; 支付成功后由服务器推送 prod_delivery
        static void OnSdkPay(JObject msg)
        {
            // A true oprVal shows nothing here.
            if (!(bool)msg["oprVal"])
                MessageTip.Inst.Show(Config.Str("string_zhifuweiwancheng"), 2);
        }

        static void OnStoreBuy(object obj)
        {
            var msg = (MsgStoreFishBuy)obj;
            if (msg.code != 0)
            {
                // An error code missing from errorInfo falls back to the text under key 4.
                MessageTip.Inst.Show(msg.errorInfo.ContainsKey(msg.code) ? msg.errorInfo[msg.code] : msg.errorInfo[4], 2);
                return;
            }
            var product = ShopData.inst.GetProduct(msg.prodId);
            // On success, HuanQu products raise huanqu_success and others show the text under key
            // 0; both then go through Delivered.
            if (product != null && product.type == ShopData.ProductType.HuanQu)
                EventCenter.Trigger("huanqu_success", msg.prodId);
            else
                MessageTip.Inst.Show(msg.errorInfo[0], 2);
            Delivered(msg.prodId, msg.chip);
        }

        static void OnProductDelivery(object obj)
        {
            var msg = (MsgProductDelivery)obj;
            // Deliveries with an error are dropped before StoreEx or Delivered see them.
            if (msg.isError)
                return;
            StoreEx.inst.OnDelivery(msg.prodId);
            Delivered(msg.prodId, msg.chip);
        }

        // 发货后按商品类型通知界面; 财富由服务器随后的 chg 更新
        static void Delivered(string prodId, int chip)
        {
            var product = ShopData.inst.GetProduct(prodId);
            // An unknown product gets type -1, which matches no enum value, yet the id comparisons
            // and shop_charge_success still run.
            var type = product != null ? product.type : (ShopData.ProductType)(-1);
            if (type == ShopData.ProductType.Pnnney)
            {
                // Both penny flags are set to 1 together.
                Store.inst.isPenny = ShopData.inst.isPenny = 1;
                EventCenter.Trigger("penny_charge_success", prodId);
            }
            if (type == ShopData.ProductType.Member)
                EventCenter.Trigger("noble_gift_buy", prodId);
            // One delivery can fire several events. weaponGiftProdId matches only after
            // OnWeaponPrivilege has stored it.
            if (prodId == weaponGiftProdId || type == ShopData.ProductType.GunGift)
                EventCenter.Trigger("weapon_gift_buy", prodId);
            if (prodId == Ballinko.inst.proProductId)
                EventCenter.Trigger("evt_ballinko_show_pro");
            EventCenter.Trigger("shop_charge_success", prodId, chip);
        }

        static void OnGiftStore(object obj)
        {
            ShopGiftData.inst.packages = ((MsgGiftStore)obj).packages;
            EventCenter.Trigger("get_gift_store");
        }

        static void OnGiftStoreFreeGet(object obj)
        {
            var msg = (MsgGiftStoreReward)obj;
            if (msg.code != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_lingqushibai"), 2);
                return;
            }
            GameReward.Inst.ShowReward(msg.rewards);
            // After a successful free claim, the shelves are requested again.
            NetSender.SendFishMsg("game", "get_gift_store_shelves");
        }

        static void OnAddRatioInfo(object obj)
        {
            // This message arrives as a raw JObject and is parsed by the constructor, rather than
            // cast like the other messages here.
            var msg = new MsgShopThemeAddition((JObject)obj);
            EventCenter.Trigger("shop_theme_addition", msg);
            EventCenter.Trigger("buy_gold_addition", msg.addition);
        }

        static void OnMemberDailyReward(object obj)
        {
            var msg = (MsgMonthMemReward)obj;
            if (msg.code == 0)
                GameReward.Inst.ShowReward(msg.rewards, msg.artifactAddition);
        }

        static void OnWeaponPrivilege(object obj)
        {
            var msg = (MsgWeaponPrivilege)obj;
            weaponGiftProdId = msg.prodId;
            EventCenter.Trigger("weapon_privilege", msg);
        }

        static void OnCodeGift(object obj)
        {
            var msg = (MsgCodeGift)obj;
            // A success with null giftItems shows nothing.
            if (msg.code != 0)
                MessageTip.Inst.Show(Config.Str("string_duihuanmawuxiao"), 2);
            else if (msg.giftItems != null)
                GameReward.Inst.ShowReward(msg.giftItems);
        }
    }
}
