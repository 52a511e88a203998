/*
 * Shared holder for the growth gift activity: an unlock flag and two reward lists, both null until
 * assigned.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class ActivityGrowthBigGift
    {
        public static ActivityGrowthBigGift inst = new ActivityGrowthBigGift();

        public bool isUnlock;
        public List<MsgGrowUpItemData> gunUpReward;
        public List<MsgGrowUpItemData> growUpFundReward;
    }
}
