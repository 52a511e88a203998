/*
 * Reads a skill-return message: the skill id and one gained item.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgSkillReturn : MsgBase
    {
        public MsgSkillReturn(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            skillId = Int(result, "skillId", 0);

            JObject gain = Get<JObject>(result, "gain");
            item.itemId = Int(gain, "itemId", 0);
            // The id is shifted down by 10000, so an itemId of 10005 becomes 5.
            item.itemId -= 10000;
            item.itemCount = Int(gain, "count", 0);
        }

        public int skillId;
        public MsgCommonItem item = new MsgCommonItem();
    }
}
