/*
 * StoreProduct describes one product entry. Store is a shared instance holding purchase flags from
 * game 9999 data, two product collections and a mapping from one inner id to a product id. StoreEx
 * chains two purchases: it orders a coupon product and remembers a target, then orders that target
 * when OnDelivery reports the matching coupon id.
 */
using System.Collections.Generic;

namespace Fish
{
    //不要删除作用在Excel配置表里
    public class StoreProduct
    {
        public string id = "";
        public string displayName = "";
        public int innerId;
        public int prodType = 1; //1: coin, 2: gift
        public int price;

        //此参数用于划券按钮的划券数额
        public int huanquFeeContent;

        public StoreProduct()
        {
        }

        /// <summary>
        /// displayName stays "" and innerId stays 0 with this constructor.
        /// </summary>
        public StoreProduct(string id_, int prodType_, int price_)
        {
            id = id_;
            prodType = prodType_;
            price = price_;
        }
    }

    public class Store
    {
        public static Store inst = new Store();

        //--------------------------------------------------

        public static Store Inst
        {
            get
            {
                // inst is assigned when the type initializes, so this branch runs only if inst has
                // been set to null.
                if (inst == null)
                {
                    inst = new Store();
                }
                return inst;
            }
        }

        public int isPenny;
        public bool bought1Gift;

        public void SetGameData(MsgGameData data)
        {
            if (data.gameId == 9999)
            {
                isPenny = data.gdata.penny;
                // True only when the field equals exactly 1.
                bought1Gift = data.gdata.TY28T000102_bought == 1;
                InitProduct();
            }
        }

        public void InitProduct()
        {
        }

        //特价礼包新规则，个数不断增长，加入折扣专区
        public List<string> conchProductList = new List<string>();

        //区分商品类型 1：普通商品 0：特价商品 2兑换券商品
        public Dictionary<string, StoreProduct> normalProductList = new Dictionary<string, StoreProduct>();

        /// <summary>
        /// Only inner id 10808 maps to a product id; every other id returns null.
        /// </summary>
        public string GetConchProdId(int innerId)
        {
            if (innerId == 10808)
            {
                return "TY28T000102";
            }
            return null;
        }
    }

    public class StoreEx
    {
        public static StoreEx inst = new StoreEx();

        //--------------------------------------------------

        public void Reset()
        {
            // Dropping both ids means a later coupon delivery no longer triggers a target order.
            currCouponProdId = null;
            currTargetProdId = null;
        }

        private string currCouponProdId;

        private string currTargetProdId;

        /// <summary>
        /// Returns without ordering when ShopData has no coupon product for needCoupon. Along
        /// either path the coupon order is sent before both ids are remembered, so OnDelivery can
        /// pair the delivery with its target.
        /// </summary>
        public void Buy(string targetProdId, string targetProdCount, string targetProdName, int needCoupon)
        {
            int couponInnerId = 0;
            string couponProdId = ShopData.inst.GetConponId(needCoupon);
            if (couponProdId == null)
            {
                return;
            }
            if (couponInnerId == 10808)
            {
                NetSender.OrderTransaction(couponProdId);
                currCouponProdId = couponProdId;
                currTargetProdId = targetProdId;
            }
            else
            {
                // Fills format slots 0 to 2 with the coupon amount, an empty string and the target
                // product name.
                string str = string.Format(Config.Str("string_dianquanbuzuchongzhichenggonghouzhijiegoumai"), needCoupon, "", targetProdName);
                // The cancel callback is null, so declining orders nothing and leaves any earlier
                // pending ids in place.
                MessageBox.Inst.Show(
                () =>
                {
                    NetSender.OrderTransaction(couponProdId);
                    currCouponProdId = couponProdId;
                    currTargetProdId = targetProdId;
                },
                null,
                str);
            }
        }

        public void OnDelivery(string couponProdId)
        {
            // Only a delivery matching the remembered coupon id orders the target; clearing both
            // afterwards makes a repeated delivery do nothing.
            if (couponProdId == currCouponProdId)
            {
                NetSender.OrderTransaction(currTargetProdId);
                currCouponProdId = null;
                currTargetProdId = null;
            }
        }
    }
}
