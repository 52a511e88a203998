/*
 * Shared holder for the growth gift packages still locked and a flag for whether all are unlocked.
 */
using System.Collections.Generic;

namespace Fish
{
    public class GrowthGiftData
    {
        public List<MsgGrowthGiftInfo.Package> packages; // 未解锁的成长礼包
        public bool finished = true; // 是否全部解锁

        public static GrowthGiftData inst = new GrowthGiftData();
    }
}
