/*
 * Parses the reply to a growth-cannon claim. When result.code is 0 it reads the cannon level,
 * unlock and claim-record numbers, plus three arrays. Entries of gunUpReward and growUpFundReward
 * become MsgGrowUpItemData, which includes the weapon lookup and display text. Entries of
 * rewardList keep their raw name and count. Any other code fills only reason and leaves all lists
 * empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Plain name and count pair for the items granted by this claim, with no Config lookups.
    /// </summary>
    public class MsgGrowUpRewardItemData
    {
        public string name;
        public int count;
        public MsgGrowUpRewardItemData(string str_name, int int_count)
        {
            name = str_name;
            count = int_count;
        }
    }

    public class MsgGrowUpReward : MsgBase
    {
        public int code;
        public int gunLevel;                                                                    //成长炮信息--gunLevel级数
        public int isUnlock;                                                                    //成长炮信息--isUnlock解锁
        public int indexFlg;                                                                    //领取记录
        public string reason;
        public List<MsgGrowUpItemData> gunUpReward = new List<MsgGrowUpItemData> ();            //gunUp奖励列表         
        public List<MsgGrowUpItemData> growUpFundReward = new List<MsgGrowUpItemData> ();       //成长基金---领取
        public List<MsgGrowUpRewardItemData> rewardList = new List<MsgGrowUpRewardItemData>();  //成长基金---本次领取






        public MsgGrowUpReward(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            code = Int(result, "code");
            // The success branch casts and iterates all three arrays without null checks, so a
            // success reply is expected to carry gunUpReward, growUpFundReward and rewardList.
            if(code == 0){

                gunLevel = Int(result, "gunLevel");
                isUnlock = Int(result, "isUnlock");
                indexFlg = Int(result, "indexFlg");


                JArray jarr1 = (JArray)result ["gunUpReward"];  
                JArray jarr2 = (JArray)result ["growUpFundReward"];
                JArray jarr3 = (JArray)result ["rewardList"];

                // Each entry becomes a MsgGrowUpItemData; entries with an unknown weapon or an
                // empty item are still added, with valid false.
                for (int i = 0; i < jarr1.Count; i++){
                    JObject itemObj = (JObject)jarr1 [i];
                    string str_wpId = String(itemObj, "wpId");
                    string str_item = String(itemObj, "item");
                    int int_count = Int(itemObj, "count");
                    int int_state = Int(itemObj, "state");

                    gunUpReward.Add(new MsgGrowUpItemData(str_wpId, str_item, int_count, int_state));
                }

                for (int i = 0; i < jarr2.Count; i++){
                    JObject itemObj = (JObject)jarr2 [i];
                    string str_wpId = String(itemObj, "wpId");
                    string str_item = String(itemObj, "item");
                    int int_count = Int(itemObj, "count");
                    int int_state = Int(itemObj, "state");

                    growUpFundReward.Add(new MsgGrowUpItemData(str_wpId, str_item, int_count, int_state));
                }

                // rewardList entries are stored as they arrive, without the weapon or item lookups
                // used above.
                for (int i = 0; i < jarr3.Count; i++){
                    JObject itemObj = (JObject)jarr3[i];
                    string str_name = String(itemObj, "name");
                    int int_count = Int(itemObj, "count");
                    rewardList.Add(new MsgGrowUpRewardItemData(str_name, int_count));
                }
            
            }else{
                // Failure replies carry only a reason; the numeric fields stay 0.
                reason = String(result, "reason");
            }


        }
    }
}
