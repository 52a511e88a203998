/*
 * Parses the result of one pro ball drop: the landing path as Base64-decoded bytes, start and end
 * positions, chip counts, collision counts and rewards. reward_a and reward_b become full item
 * lists, using the same name-to-id rule as MsgBallinkoProInfo. When reward_c is present with a
 * non-empty path list, it yields four index-aligned lists with one entry per extra path: decoded
 * bytes, chip amount, start position and end position.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    
    public class MsgBallinkoProReward : MsgBase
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
        public int ballAHit;
        public int ballBHit;
        public int ballCHit;
        public List<byte[]> ballCPath;
        public List<long> ballCReward;
        public List<int> ballCStart;
        public List<int> ballCEnd;

        public List<MsgCommonItem> rewardA;
        public List<MsgCommonItem> rewardB;
        public MsgBallinkoProReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            // totalChip reads total_chip_count and chipNum reads chip_count, both through Int, so
            // both stay in int range.
            totalChip = Int(result, "total_chip_count");
            startPos = Int(result, "b_pos");
            endPos = Int(result, "s_pos");
            // The top-level path string is decoded into the field here; the reward_c block later
            // declares a local named path that hides this field.
            path = Utils.DecodeBase64(String(result, "path"));
            ballNum = Int(result, "remain_count");
            chipNum = Int(result, "chip_count");
            ballAHit = Int(result, "collision_a");
            ballBHit = Int(result, "collision_b");
            ballCHit = Int(result, "collision_c");
            JArray rewardAJson = (JArray)result.GetValue("reward_a");
            // rewardA stays null when reward_a is absent, and is an empty list when the array is
            // empty.
            if (rewardAJson != null)
            {
                rewardA = new List<MsgCommonItem>();
                for (int i = 0; i < rewardAJson.Count; i++)
                {
                    JObject o = (JObject)rewardAJson[i];
                    int count = Int(o, "count");
                    int itemId = 0;
                    if (String(o, "name").Equals("user:chip"))
                    {
                        itemId = 101;
                    }
                    else if (String(o, "name").Equals("user:diamond"))
                    {
                        itemId = 102;
                    }
                    else
                    {
                        // Text after the first ':1' is parsed as the id, so 'item:1234' yields
                        // 234; a name lacking ':1' throws.
                        itemId = int.Parse(String(o, "name").Split(new string[] {":1"}, System.StringSplitOptions.None)[1]);
                    }

                    rewardA.Add(new MsgCommonItem(itemId, count));
                }
            }
            JArray rewardBJson = (JArray)result.GetValue("reward_b");
            if (rewardBJson != null)
            {
                // Built the same way as rewardA, and null when reward_b is missing.
                rewardB = new List<MsgCommonItem>();
                for (int i = 0; i < rewardBJson.Count; i++)
                {
                    JObject o = (JObject)rewardBJson[i];
                    int count = Int(o, "count");
                    int itemId = 0;
                    if (String(o, "name").Equals("user:chip"))
                    {
                        itemId = 101;
                    }
                    else if (String(o, "name").Equals("user:diamond"))
                    {
                        itemId = 102;
                    }
                    else
                    {
                        itemId = int.Parse(String(o, "name").Split(new string[] {":1"}, System.StringSplitOptions.None)[1]);
                    }

                    rewardB.Add(new MsgCommonItem(itemId, count));
                }
            }
            JObject rewardCJson = (JObject)result.GetValue("reward_c");
            //非免费球
            if (rewardCJson!= null)
            {
                JArray path = (JArray)rewardCJson.GetValue("path_data_list");
                JArray reward = (JArray)rewardCJson.GetValue("chip_count_list");
                JArray s_e = (JArray)rewardCJson.GetValue("pos_pair_list");
                // The four ballC lists stay null unless reward_c has a non-empty path_data_list.
                if (path!=null&&path.Count>0)
                {
                    ballCPath = new List<byte[]>();
                    ballCReward = new List<long>();
                    ballCStart = new List<int>();
                    ballCEnd = new List<int>();
                    // Entry i of chip_count_list and entry i of pos_pair_list belong to path i, so
                    // both arrays need at least as many elements as the path list or indexing
                    // throws; each pair is read as [start, end].
                    for (int i = 0; i < path.Count; i++)
                    {
                        byte[] item= Utils.DecodeBase64((string)path[i]);
                        ballCPath.Add(item);
                        long item2=(long)reward[i];
                        ballCReward.Add(item2);
                        JArray jArray = (JArray) s_e[i];
                        ballCStart.Add((int) jArray[0]);
                        ballCEnd.Add((int) jArray[1]);
                    }
                }
            }
        }
    }
}
