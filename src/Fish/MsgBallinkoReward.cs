/*
 * Parses one ball drop result: the Base64 path decoded to bytes, start and end positions taken
 * from b_pos and s_pos, remaining balls, and chip_count and total_chip_count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 周周乐投球返回
    /// </summary>
    public class MsgBallinkoReward : MsgBase
    {
        public int ballNum;//球数量
        public long chipNum;//金币数量
        public long totalChip;
        public int code;
        public int startPos, endPos;
        public List<long> bucketPool;
        public int gameId;
        public int userId;
        public byte[] path;
        public MsgBallinkoReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            // totalChip is a long but is filled by Int, which limits it to int range.
            totalChip = Int(result, "total_chip_count");
            startPos = Int(result, "b_pos");
            endPos = Int(result, "s_pos");
            path = Utils.DecodeBase64(String(result, "path"));
            ballNum = Int(result, "remain_count");
            chipNum = Int(result, "chip_count");
        }
    }
}
