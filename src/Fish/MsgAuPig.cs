/*
 * Parses a reply that carries one highest record, a pool of lottery amounts and a list of records,
 * where every record has the same seven fields. The highestRecord object and each recordList entry
 * both go through MsgAuPigRecordItemData's positional constructor, so the two call sites must keep
 * the argument order name, purl, vipLevel, lotteryChip, minGunLv, spoils, fromNow.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgAuPigRecordItemData
    {
        public string name;
        public string purl;
        public int vipLevel;
        public long lotteryChip;
        public int minGunLv;
        public int spoils;
        public long fromNow;
        /// <summary>
        /// Positional arguments map one-to-one onto the fields in declaration order; the only two
        /// long parameters take lotteryChip and fromNow.
        /// </summary>
        public MsgAuPigRecordItemData(string str_name, string str_purl, int int_vip, long int_lottery, int int_gunlv, int int_spoils, long int_time)
        {
            name = str_name;
            purl = str_purl;
            vipLevel = int_vip;
            lotteryChip = int_lottery;
            minGunLv = int_gunlv;
            spoils = int_spoils;
            fromNow = int_time;
        }
    }
    public class MsgAuPigBossUpdate : MsgBase
    {
        public MsgAuPigRecordItemData highestRecord;
        public List<long> lotteryPool = new List<long>();
        public List<MsgAuPigRecordItemData> recordList = new List<MsgAuPigRecordItemData>();
        public MsgAuPigBossUpdate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            JObject highest = (JObject)result.GetValue("highestRecord");
            {
                highestRecord = new MsgAuPigRecordItemData(
                    String(highest, "name"),
                    String(highest, "purl"),
                    Int(highest, "vipLevel"),
                    Long(highest, "lotteryChip"),
                    Int(highest, "minGunLv"),
                    Int(highest, "spoils"),
                    Long(highest, "fromNow")
                );
            }

            // lotteryPool and recordList are required arrays: a missing one comes back null from
            // GetValue and its Count access throws, and each lottery element must convert to long.
            JArray lottery = (JArray)result.GetValue("lotteryPool");
            JArray record = (JArray)result.GetValue("recordList");

            for (int k = 0; k < lottery.Count; k++)
            {
                lotteryPool.Add((long)lottery[k]);
            }

            for (int k = 0; k < record.Count; k++)
            {
                JObject oo = (JObject)record[k];
                recordList.Add(new MsgAuPigRecordItemData(
                    String(oo, "name"),
                    String(oo, "purl"),
                    Int(oo, "vipLevel"),
                    Long(oo, "lotteryChip"),
                    Int(oo, "minGunLv"),
                    Int(oo, "spoils"),
                    Long(oo, "fromNow")
                    ));
            }
        }
    }
}
