/*
 * Parses the monster start notice: the entry countdown, the game id and the list of stage hp
 * thresholds.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 年兽开始
    /// </summary>
    public class MsgBigMonsterStart : MsgBase
    {
        public int leftTs;//入场倒计时时间
        public int gameId; //年兽项目id,参照2011 大年兽
        public List<long> stageHpInfo;

        public MsgBigMonsterStart(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            leftTs = Int(result, "leftTs");
            gameId = Int(result, "gameId");
            //服务器下发出现阶段 每降低 10% 对应的数值
            JArray jArray = (JArray  )result.GetValue("stageHpInfo");
            // The thresholds are copied in server order with index 0 included; stageHpInfo is
            // required here, so a missing array makes Count throw, and each element must convert
            // to long.
            stageHpInfo = new List<long>();
            //j = [ 0:100, 1:90, 2:80, 3:70, 4:60, 5:50, 6:40, 7:30, 8:20, 9:10 ]
            //第一个值的可以忽略
            //每个下标对应的数值代表着出现的血量下限，如果出现0下标的数值，游戏中0%血量为结算状态
            for (int i = 0; i < jArray.Count; i++)
            {
                stageHpInfo.Add((long)jArray[i]);

            }
        }
    }
}
