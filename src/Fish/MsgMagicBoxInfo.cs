/*
 * MsgMagicBoxInfo reads the box state from result.res and works out which of the positions 1 to 30
 * are still free. MsgMagicRewardList turns the res array into rewardItem records, each with a
 * position, an unlock day and a magicRewardItem holding count and name. magicSlotResult pairs a
 * position and a round-end flag with such a reward.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgMagicBoxInfo : MsgBase
	{
		public bool isOpen;
		public List<int> usedPositions;
		public List<int> canUsePos;
		public bool isRoundEnd;
		public int slotTimes;
		public bool hasGotSlotTime;
		public int dayLeftSeconds;
        public MsgMagicBoxInfo(JObject obj)
        {
			var result = obj.GetValue("result") as JObject;
			// isOpen is false only when the helper yields exactly "{}" for res; any other value,
			// including an empty string, makes it true and runs the block below.
			isOpen = String (result, "res", "") == "{}"?false:true;
			if (isOpen) {
				var res_arr = result.GetValue ("res") as JObject;
				var usedPositionsArr = res_arr.GetValue ("usedPositions") as JArray;
				usedPositions = new List<int> ();
				for (int i = 0; i < usedPositionsArr.Count; i++){
					usedPositions.Add((int)usedPositionsArr[i]);
				}
				canUsePos = new List<int> ();
				// Free positions are 1 to 30 minus usedPositions, e.g. used [2, 5] leaves 28
				// positions: 1, 3, 4 and 6 through 30.
				for (int i = 1; i < 31; i++){
					if (!usedPositions.Contains (i)) {
						canUsePos.Add (i);
					} 
				}
				// Both flags arrive as integers and are true only for the value 1.
				isRoundEnd = Int(res_arr, "isRoundEnd", 0)==1;
				slotTimes = Int(res_arr, "slotTimes", 0);
				hasGotSlotTime = Int(res_arr, "hasGotSlotTime", 0)==1;
				dayLeftSeconds = Int(res_arr, "dayLeftSeconds", 0);
			} 
        }
	}
	public class rewardItem
	{
		public int pos;
		public int unlockday;
		public magicRewardItem reward;
	}
	public class magicRewardItem
	{
		public int count;
		public string name;
	}
	public class MsgMagicRewardList : MsgBase
	{
		public List<rewardItem> rewardArr;
        public MsgMagicRewardList(JObject obj)
        {
			rewardArr = new List<rewardItem> ();
			var result = obj.GetValue("result") as JObject;
			var res_arr = result.GetValue ("res") as JArray;
			for (int i = 0; i < res_arr.Count; i++) {
				var res_item = res_arr [i] as JObject;
				rewardItem re = new rewardItem ();
				re.pos = Int (res_item, "pos", 0);
				re.unlockday = Int (res_item, "unlockday", 0);
				var reward_item = res_item.GetValue ("reward") as JObject;
				re.reward = new magicRewardItem ();
				re.reward.count = Int (reward_item, "count", 0);
				re.reward.name = String (reward_item, "name", "");
				rewardArr.Add (re);
			}
        }
	}
	public class magicSlotResult
	{
		public int pos;
		public bool isRoundEnd;
		public magicRewardItem reward;
	}
}
