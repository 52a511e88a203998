/*
 * Five message types for shooting and catching. MsgFireResponse, MsgFireBroadcast, MsgCatchFailed
 * and MsgCatchSuccess read their fields straight from the object passed in, so the caller must
 * hand over the inner payload. MsgFireDragonClean instead reads from the object's "result".
 * MsgCatchSuccess is the only one that post-processes data: it takes one special item id out of
 * the item list and stores its count as boxId.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgFireResponse : MsgBase
	{
		/**fireData**/ public int reason; //开炮结果
        
		/**fireBroadcast**/ public int bulletId; //子弹Id
		/**fireBroadcast**/ public int weaponId; //武器Id
		/**fireBroadcast**/ public long gold; //当前消耗掉的金币

        public long totalGold;//用户金币

        public MsgFireResponse(JObject obj)
		{
            reason = Int(obj, "reason");
            bulletId = Int(obj, "bulletId");
            weaponId = Int(obj, "weaponId");
            gold = Long(obj, "gold");
            // totalGold is read with 0 as the third argument. The other fields pass none.
            totalGold = Long(obj, "totalGold", 0);
        }
    }
    /// <summary>
    /// The shooter's seat, bullet, weapon, bullet coordinates as floats, and the gold spent.
    /// </summary>
    public class MsgFireBroadcast : MsgBase
	{
		/**fireBroadcast**/ public int seatId; //开炮玩家座位
		/**fireBroadcast**/ public int bulletId; //子弹Id
		/**fireBroadcast**/ public int weaponId; //武器Id
		/**fireBroadcast**/ public float x; //子弹x坐标
		/**fireBroadcast**/ public float y; //子弹y坐标
		/**fireBroadcast**/ public long gold; //消耗掉的金币

		public MsgFireBroadcast(JObject obj)
		{
			seatId = Int(obj, "seatId");
			bulletId = Int(obj, "bulletId");
			weaponId = Int(obj, "weaponId");
			x = Float(obj, "x");
			y = Float(obj, "y");
			gold = Long(obj, "gold");
		}
	}

    /// <summary>
    /// Copies the failure reason with the bullet and fish it concerns.
    /// </summary>
    public class MsgCatchFailed : MsgBase
    {
        /**catchData**/ public int reason; //捕鱼失败原因
        /**catchData**/ public int bulletId; //子弹Id
        /**catchData**/ public int fishId; //鱼Id

        public MsgCatchFailed(JObject obj)
        {
            reason = Int(obj, "reason");
            bulletId = Int(obj, "bulletId");
            fishId = Int(obj, "fishId");
        }
    }

    public class MsgCatchSuccess : MsgBase
	{
		/**catchData**/ public int seatId; //捕获该鱼的玩家座位
		/**catchData**/ public int bulletId; //子弹Id
		/**catchData**/ public int weaponId; //当前发射的武器
		/**catchData**/ public int fishId; //鱼Id
		/**catchData**/ public float dirx; //方向x
		/**catchData**/ public float diry; //方向y

		/**catchData**/ public int boxId; //宝箱Id
		/**catchData**/ public List<MsgCommonItem> items = new List<MsgCommonItem>(); //道具

		public MsgCatchSuccess(JObject obj)
		{
			seatId = Int(obj, "seatId");
			bulletId = Int(obj, "bulletId");
			weaponId = Int(obj, "weaponId");
			fishId = Int(obj, "fishId");
			dirx = Float(obj, "dirx");
			diry = Float(obj, "diry");
			//items: [ { itemId: 16 , count: 1000 } ]
			JArray jitems = (JArray)obj.GetValue("items");
			for (int i = 0; i < jitems.Count; ++i)
			{
				JObject pItem = (JObject)jitems[i];
				MsgCommonItem item = new MsgCommonItem();
				item.itemId = Int(pItem, "itemId");
				item.itemCount = Int(pItem, "count");

                // An entry with itemId 65535 is not an item: its count becomes boxId and it is
                // left out of items. For [{itemId:65535,count:7},{itemId:16,count:1000}], boxId is
                // 7 and items holds only id 16.
                if (item.itemId == 65535) {
                    this.boxId = item.itemCount;
                    continue;
                }

                this.items.Add(item);
            }
		}
	}
    /// <summary>
    /// Reads a seat, a room and the list of caught fish ids from "result".
    /// </summary>
    public class MsgFireDragonClean : MsgBase
    {
        public int gameId;
        public int seatId;
        public List<int> catched = new List<int>();//捕获鱼的id

        public MsgFireDragonClean(JObject obj)
        {
            JObject json = (JObject)obj.GetValue("result");
            this.seatId = Int(json, "seatId");
            this.gameId = Int(json, "gameId");
            JArray catched = (JArray)json.GetValue("catched");
            for (int i = 0; i < catched.Count; i++)
            {
                // Each array element is cast directly to int, so the array must hold bare
                // integers.
                int fish_id = (int)catched[i];
                this.catched.Add(fish_id);
            }
        }


    }
}
