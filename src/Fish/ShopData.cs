/*
 * Keeps the shop catalogue in memory: each CommonProduct is indexed by productId in a dictionary
 * and also appended to one public list per ProductType, so lookups go by id while the lists keep
 * arrival order for display. SetShopList is the only way products enter: a known id replaces the
 * stored object both in the dictionary and at its place in the matching list, and a new id is
 * added to both. SetOrderId writes onto the same object the lists hold, GetConponId picks from the
 * conch list, and Release empties every collection of the shared inst.
 */
namespace Fish
{
	using System.Collections.Generic;
	using UnityEngine;

	public class ShopData
	{
		/// <summary>
		/// One entry per productId; each typed list holds the same object references, so a change
		/// to a product, such as the one SetOrderId makes, shows through both.
		/// </summary>
		private Dictionary<string, CommonProduct> productDict = new Dictionary<string, CommonProduct>();
		public List<CommonProduct> chipList = new List<CommonProduct>();
		public List<CommonProduct> diamondList = new List<CommonProduct>();
		public List<CommonProduct> conchList = new List<CommonProduct>();
		public List<CommonProduct> memberList = new List<CommonProduct>();
		public List <CommonProduct> penneyList = new List<CommonProduct>();
		public List <CommonProduct> growthList = new List<CommonProduct>();
		public List <CommonProduct> shopGiftList = new List<CommonProduct>();
		public List <CommonProduct> bruptGiftList = new List<CommonProduct>();
		public List <CommonProduct> gunGiftList = new List<CommonProduct>();
		public List <CommonProduct> prarlGiftList = new List<CommonProduct>();
		public List <CommonProduct> amassFortunesList = new List<CommonProduct>();
		public List <CommonProduct> medalList = new List<CommonProduct>();
		public List <CommonProduct> ballInkoList = new List<CommonProduct>();

		/// <summary>
		/// isPenny, pennyType and bought1Gift are only written by SetGameData; bought1Gift is true
		/// only when the received flag equals 1.
		/// </summary>
		public int isPenny;
		public int pennyType;
		public bool bought1Gift;

		/// <summary>
		/// Shared instance used by callers; Release empties it in place instead of creating a new
		/// one.
		/// </summary>
		public static ShopData inst = new ShopData();

		public void SetGameData(MsgGameData data)
		{
			// Only game data whose gameId is 9999 updates these fields; any other id leaves them
			// as they were.
			if (data.gameId == 9999)
			{
                isPenny = data.gdata.penny;
                pennyType = data.gdata.pennyType;
				bought1Gift = data.gdata.TY28T000102_bought == 1;
			}
		}

		/// <summary>
		/// Unknown ids only log an error, so an order can be attached only to a product already
		/// added through SetShopList.
		/// </summary>
		public void SetOrderId(string productId,string orderId)
		{
			if (productDict.ContainsKey(productId))
			{
				productDict[productId].orderId = orderId;
			}
			else
			{
				Debug.LogError("product is not exist!");
			}
		}

		public bool CheckIsProductExist(string productId)
		{
			return productDict.ContainsKey(productId);
		}

		public ShopData.CommonProduct GetProduct(string productId)
		{
			if (productDict.ContainsKey(productId))
			{
				return productDict[productId];
			}
			else
			{
				return null;
			}
		}

		public void SetShopList(CommonProduct commonProduct)
		{
			// A null product or an empty productId is dropped without touching any collection.
			if (commonProduct == null || commonProduct.productId == "") return;
			// Known id: the dictionary entry and the object at the same position in its typed list
			// are both replaced, keeping display order; new id: added to the dictionary and
			// appended to its list.
			if (productDict.ContainsKey (commonProduct.productId)) 
			{
				productDict [commonProduct.productId] = commonProduct;
				UpdateShopList (commonProduct);
			} else 
			{
				productDict.Add (commonProduct.productId, commonProduct);
				InsertShopList (commonProduct);
			}
		}

		public CommonProduct GetShopItem (string productId)
		{
			if (productDict.ContainsKey (productId)) 
			{
				return productDict[productId];
			} 
			return null;
		}

		void UpdateShopList(CommonProduct product)
		{
			if (product == null) return;
			// The list is picked by the new product's type; a value outside these thirteen cases
			// updates only the dictionary.
			switch (product.type) 
			{
			case ProductType.Chip:
				ReplaceItem (chipList, product);
				break;
			case ProductType.Diamond:
				ReplaceItem (diamondList, product);
				break;
			case ProductType.Conch:
				ReplaceItem (conchList, product);
				break;
			case ProductType.Member:
				ReplaceItem (memberList, product);
				break;
			case ProductType.Pnnney:
				ReplaceItem (penneyList, product);
				break;
			case ProductType.GrowthFund:
				ReplaceItem (growthList, product);
				break;
			case ProductType.ShopGift:
				ReplaceItem (shopGiftList, product);
				break;
			case ProductType.BruptGift:
				ReplaceItem (bruptGiftList, product);
				break;
			case ProductType.GunGift:
				ReplaceItem (gunGiftList, product);
				break;
			case ProductType.PrarlGift:
				ReplaceItem (prarlGiftList, product);
				break;
			case ProductType.AmassFortunes:
				ReplaceItem (amassFortunesList, product);
				break;
			case ProductType.HuanQu:
				ReplaceItem(medalList, product);
				break;
			case ProductType.BallinkoBall:
				ReplaceItem(ballInkoList, product);
				break;
			}
        }

		/// <summary>
		/// Every entry with a matching productId is swapped; if none matches, the list is left
		/// unchanged.
		/// </summary>
		void ReplaceItem(List <CommonProduct> _list, CommonProduct item)
		{
			for (int i = 0; i < _list.Count; i ++) 
			{
				if (item.productId == _list[i].productId) 
				{
					_list [i] = item;
				}
			}
		}
		void InsertShopList(CommonProduct product)
		{
			if (product == null) return;
			switch (product.type) 
			{
			case ProductType.Chip:
				chipList.Add (product);
				break;
			case ProductType.Diamond:
				diamondList.Add (product);
				break;
			case ProductType.Conch:
				conchList.Add (product);
				break;
			case ProductType.Member:
				memberList.Add (product);
				break;
			case ProductType.Pnnney:
				penneyList.Add (product);
				break;
			case ProductType.GrowthFund:
				growthList.Add (product);
				break;
			case ProductType.ShopGift:
				shopGiftList.Add (product);
				break;
			case ProductType.BruptGift:
				bruptGiftList.Add (product);
				break;
			case ProductType.GunGift:
				gunGiftList.Add (product);
				break;
			case ProductType.PrarlGift:
				prarlGiftList.Add (product);
				break;
			case ProductType.AmassFortunes:
				amassFortunesList.Add (product);
				break;
			case ProductType.HuanQu:
				medalList.Add(product);
				break;
			case ProductType.BallinkoBall:
				ballInkoList.Add(product);
				break;
			}
		}

        public string GetConponId(int needConpon)
        {
	        // Works on a tenth of the requested amount and returns the first conch product, in
	        // list order, whose price reaches it; e.g. 250 becomes 25, and prices 10, 30, 60 yield
	        // the 30 product. Integer division drops the remainder (259 also gives 25), and null
	        // means no product is priced high enough.
	        needConpon /= 10;
	        for (int i = 0; i < conchList.Count; i++)
	        {
		        if (conchList[i].price >= needConpon)
		        {
			        return conchList[i].productId;
		        }
	        }
	        return null;
        }

		/// <summary>
		/// Empties the dictionary and all thirteen lists but leaves isPenny, pennyType and
		/// bought1Gift as they are.
		/// </summary>
		public void Release()
		{
			productDict.Clear ();
            chipList.Clear();
            diamondList.Clear();
            conchList.Clear();
			memberList.Clear ();
			penneyList.Clear ();
			growthList.Clear ();
			shopGiftList.Clear ();
			bruptGiftList.Clear ();
			gunGiftList.Clear ();
			prarlGiftList.Clear ();
			amassFortunesList.Clear ();
			medalList.Clear ();
			ballInkoList.Clear ();

        }

		/// <summary>
		/// Chip to Pnnney have explicit values 0 to 4; the members after them continue from 5 up to
		/// BallinkoBall at 12.
		/// </summary>
		public enum ProductType
		{
			Chip = 0,  
			Diamond = 1,
            Conch = 2,
			Member = 3,
			Pnnney = 4,
			GrowthFund,
			ShopGift,			//消费大礼
			BruptGift,			//爆金礼包
			GunGift,			//炮台礼包
			PrarlGift,			//珍珠大礼
			AmassFortunes,		//聚宝盆
			HuanQu,				//欢乐勋章
			BallinkoBall,		//弹珠礼包
		}

		public enum BuyType
		{
			DirectBuy = 0,		//直接购买
			ConchExChange = 1,	//海螺兑换
		}

        /// <summary>
        /// One shop entry; productId is its key, price is what GetConponId compares, and orderId is
        /// filled later by SetOrderId.
        /// </summary>
        public class CommonProduct
        {
            public string name;
            public string des;
            public string icon;
			public string addFirstBuy;
            public int innerId;
            public string addVip;
            public string addHighMultiple;
			public string addTheme;
            public float addChipRation;
			public string productId;
			public string orderId;

            public ProductType type;
			public BuyType buyType;
			public int price;

			public bool isFirstBuy;
			public int number;
        }


    }
}
