/*
 * Reads a code, union id and a rooms map in which each unionRooms key lists its entries as
 * strings, keeping each array's order.
 */
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionRoomList : MsgBase
    {
        public int code;
        public int unionId;
        public Dictionary<string, List<string>> rooms;

        public MsgUnionRoomList(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
            rooms = new Dictionary<string, List<string>>();
            var unionRooms = (JObject)result.GetValue("unionRooms");
            // unionRooms must be an object; each value must be an array whose items convert to
            // string through an explicit cast.
            foreach (var roomKV in unionRooms)
            {
                var key = roomKV.Key;
                var rJArr = (JArray)roomKV.Value;
                var v = new List<string>();
                foreach (string item in rJArr)
                {
                    v.Add(item);
                }
                rooms.Add(key, v);
            }
        }
    }
}
