/*
 * Parses a growth-cannon status reply laid out like MsgGrowUpReward but without rewardList. On
 * code 0 it reads level, unlock and claim-record numbers and turns each gunUpReward and
 * growUpFundReward entry into a MsgGrowUpItemData. Any other code sets only reason.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{


    public class MsgGrowUpUpdate : MsgBase
    {
        public int code;
        public int gunLevel;
        public int isUnlock;
        public int indexFlg;
        public string reason;
        public List<MsgGrowUpItemData> gunUpReward = new List<MsgGrowUpItemData>();         //gunUp奖励列表        
        public List<MsgGrowUpItemData> growUpFundReward = new List<MsgGrowUpItemData>();    //成长基金----未领取



        public MsgGrowUpUpdate(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            code = Int(result, "code");
            // Both arrays are read without null checks, so a success reply is expected to include
            // them.
            if(code == 0){

                gunLevel = Int(result, "gunLevel");
                isUnlock = Int(result, "isUnlock");
                indexFlg = Int(result, "indexFlg");

                JArray jarr1 = (JArray)result ["gunUpReward"];  
                JArray jarr2 = (JArray)result ["growUpFundReward"];

                for (int i = 0; i < jarr1.Count; i++){
                    JObject itemObj = (JObject)jarr1 [i];
                    string str_wpId = String(itemObj, "wpId");
                    string str_item = String(itemObj, "item");
                    int int_count = Int(itemObj, "count");
                    int int_state = Int(itemObj, "state");

                    gunUpReward.Add(new MsgGrowUpItemData(str_wpId, str_item, int_count, int_state));
                }



                // growUpFundReward entries are built the same way as gunUpReward ones, each
                // keeping its own state value.
                for (int i = 0; i < jarr2.Count; i++){
                    JObject itemObj = (JObject)jarr2 [i];
                    string str_wpId = String(itemObj, "wpId");
                    string str_item = String(itemObj, "item");
                    int int_count = Int(itemObj, "count");
                    int int_state = Int(itemObj, "state");

                    growUpFundReward.Add(new MsgGrowUpItemData(str_wpId, str_item, int_count, int_state));
                }


            
            }else{

                // The lists stay empty on this path.
                reason = String(result, "reason");
            }
            


        }

    }
}
