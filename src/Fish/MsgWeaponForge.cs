/*
 * Parses a forge reply into reason, spar and level. It also builds errorInfo, a table that maps
 * reason codes 1 to 6 to localized messages.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgWeaponForge : MsgBase
    {
        public int reason;
        public int spar;
        public int level;
        public Dictionary<int, string> errorInfo;
        public MsgWeaponForge(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            reason = Int(result, "reason");
            spar = Int(result, "spar");
            level = Int(result, "level");
            errorInfo = new Dictionary<int, string>();
            // Only message 1 takes an argument. The spar count parsed above is inserted into its
            // format string, so spar must be read before this line.
            errorInfo.Add(1, string.Format(Config.Str("string_duanzaoshibaihuodeyuanjingshi"), spar));
            errorInfo.Add(2, Config.Str("string_shuijingbuzu"));
            errorInfo.Add(3, Config.Str("string_yuanjingshibuzu"));
            errorInfo.Add(4, Config.Str("string_zuanshibuzu"));
            errorInfo.Add(5, Config.Str("string_zuigaodengjiwufaduanzao"));
            errorInfo.Add(6, Config.Str("string_wufaduanzao"));
        }
    }
}
