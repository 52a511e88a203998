/*
 * MsgHammerFire reads a hammer shot result: who fired, gain, the weapon id taken from wpId, and
 * the catchedFids object turned into a dictionary from int key to int value.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish {
	public class MsgHammerFire : MsgBase {
		public int userId;
		public int seatId;
		public int gain;
		public int weaponId;
        public Dictionary<int,int> items = new Dictionary<int,int>();

		public MsgHammerFire( JObject obj ) {
			JObject result = (JObject)obj["result"];
            userId 	            = Int(result, "userId");
            seatId 	            = Int(result, "seatId");
            gain 	            = Int(result, "gain");
            weaponId 	        = Int(result, "wpId");
            JObject fidsJobj	= (JObject)(result.GetValue("catchedFids"));
            foreach (var kv in fidsJobj)
            {
                // Keys are parsed as ints, so int.Parse throws on a key that is not numeric, and
                // two keys with the same number, such as "1" and "01", make Add throw.
                int key         = int.Parse(kv.Key.ToString());
                int value       = Int(fidsJobj, key.ToString());
                items.Add(key, value);
            }
		}
	}

} 
