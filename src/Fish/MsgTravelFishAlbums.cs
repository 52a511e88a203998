/*
 * Parses a list of album entries, each a ctime and a name, from the "datas" array of "result" into
 * MsgTravelFishAlbumsItemData objects, keeping the array's order.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgTravelFishAlbums : MsgBase
    {
        /*
        {
            "datas": [
                {
                  "ctime": 0,
                  "name": ""
                }
            ]	
        }
        */

        public List<MsgTravelFishAlbumsItemData> datas = new List<MsgTravelFishAlbumsItemData>();

        public MsgTravelFishAlbums(JObject msgObj) : base()
        {
            JObject result = (JObject)msgObj.GetValue("result");

            // datas has no null check, so the array must be present. An empty array yields an
            // empty list.
            JArray arr = (JArray)result.GetValue("datas");
            for (int i = 0; i < arr.Count; i++)
            {
                JObject jObject = (JObject)arr[i];
                long ctime = Long(jObject, "ctime", 0);
                string name = String(jObject, "name", "");
                datas.Add(new MsgTravelFishAlbumsItemData(ctime, name));
            }
        }
    }

    public class MsgTravelFishAlbumsItemData
    {
        public long ctime;
        public string name;

        /// <summary>
        /// Only stores the two values; it does not derive from MsgBase.
        /// </summary>
        public MsgTravelFishAlbumsItemData(long time, string name_v) : base()
        {
            ctime = time;
            name = name_v;
        }
    }
}
