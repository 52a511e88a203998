/*
 * Holds the client-side achievement state on one shared instance: point and progress counters,
 * fold flags for the selected main and sub entries, and lists of main and sub achievement records.
 * Both lookups scan achieveMains linearly by main_id, so achieveMains must be assigned before
 * either is called.
 */
using System.Collections.Generic;

namespace Fish {
    public class Achievement {

        public int myAchievePoint;
        public int myAchievePro;
        public int myAchieveReward;

        public bool isShowDetail = false;
        public int main_id;
        public int sub_id;
        public long achievement_id;
        public bool isMainUnfold;
        public bool isSubUnfold;

        public int listType; // 0-预告成就 1-已取得成就
        public List<MsgAchievementInfo.AchieveMain> achieveMains; //主成就列表
        public List<MsgAchievementInfo.AchieveSub> achieveSubs; // 副成就列表
        public List<MsgAchievementInfo.AchieveSub.AchieveDetail> mainAchieveDetails; // 主成就 Id 列表
        public Dictionary<int, List<MsgAchievementInfo.AchieveSub.AchieveDetail>> achieveDetailsDict; // 副成就 Id 列表
        public MsgAchievementInfo.AchieveSub.AchieveDetail legend;
        

        public static Achievement inst = new Achievement();
        public Achievement() { }

        /// <summary>
        /// Returns the first entry whose main_id matches, or null when none does; with duplicate
        /// ids the earliest one wins.
        /// </summary>
        public MsgAchievementInfo.AchieveMain GetAchieveMainData(int mainId)
        {
            for (int i = 0; i < achieveMains.Count; i++)
            {
                if (mainId == achieveMains[i].main_id)
                {
                    return achieveMains[i];
                }
            }
            return null;
        }
    
        /// <summary>
        /// Returns the position of the first matching main_id. A miss returns -2, not the usual -1,
        /// so a caller must compare against -2.
        /// </summary>
        public int GetAchieveMainDataIndex(int mainId)
        {
            for(int i = 0; i < achieveMains.Count; i++)
            {
                if(mainId == achieveMains[i].main_id)
                {
                    return i;
                }
            }
            return -2;
        }

        public bool isShowAchievement = true;
    }
}
