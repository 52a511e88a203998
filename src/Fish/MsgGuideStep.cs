/*
 * Reads a tutorial step reply: reason, userId and the id of the next mission.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Fish {
	public class MsgGuideStep : MsgBase {
		public int reason;
		public int userId;
		public int next_mission_id;

		public MsgGuideStep( JObject obj ) {
			JObject result = (JObject)obj["result"];
            reason 	            = Int(result, "reason");
            userId 	            = Int(result, "userId");
            string nextStr = String(result, "next_mission_id");
            // When the next mission text reads "null", 0 is stored; otherwise the value is read
            // with Int.
            if (nextStr == "null")
            {
                next_mission_id = 0;
            }
            else
            {
                next_mission_id = Int(result, "next_mission_id");
            }
		}
	}

} 
