/*
 * Reads a boss-catch event from "result": seat, fish, rounds, box and weapon ids, plus an optional
 * "gain" array. Each entry in that array becomes a MsgCommonItem in items, in array order.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgCatchBoss : MsgBase
    {
        public int gameId;
        public int seatId;
        public int fId;//鱼id
        public int fFlg;
        public int rounds;
        public int gain;//赚取的金币
        public int boxId;//宝箱id
        public int weaponId;
        public bool isCarrierBall;//是否是 航母炮弹
        public int awake_round;
        public int max_rounds;
        public List<MsgCommonItem> items = new List<MsgCommonItem>(); //道具

        public MsgCatchBoss(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            seatId = Int(result, "seatId");
            fId=Int(result, "fId"); 
            fFlg = Int(result, "fFlg");
            rounds = Int(result, "rounds");
            awake_round = Int(result, "awake_round");
            max_rounds = Int(result, "max_rounds");
            // The JSON key here is "wpId", not "weaponId".
            weaponId=Int(result,"wpId");
            boxId = Int(result, "boxId");
            this.isCarrierBall = Bool(result, "is_carrier_ball");
            // If "gain" is absent, items stays empty and gain keeps its default of 0.
            if (result["gain"] != null)
            {
                JArray array = (JArray)result.GetValue("gain");
                for (int i = 0; i < array.Count; i++)
                {
                    JObject item = (JObject)array[i];
                    string name = String(item, "name");
                    int count = Int(item, "count");
                    int itemId = Int(item, "itemId");
                    MsgCommonItem me = new MsgCommonItem();
                    me.itemId = itemId;
                    me.itemCount = count;
                    // An entry with itemId 1 sets the gain field to its count. When several such
                    // entries occur, the last one wins.
                    if (itemId == 1) gain = count;
                    // These four ids copy whatever gain holds at this point, so the result depends
                    // on array order. For [{itemId:1,count:500},{itemId:3107,…}] the 3107 item
                    // gets gain 500. With the order reversed it gets 0.
                    if (itemId==3106 || itemId == 3107 || itemId == 3108 || itemId == 3109) me.gain = this.gain;

                    this.items.Add(me);
                }
            }
        }
    }
}
