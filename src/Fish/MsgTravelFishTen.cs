/*
 * Parses a ten-travel result: an overall code, gain and unlock flag, a foods map, and one
 * MsgTravelFishTenItemData per entry of the "events" array, in array order.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgTravelFishTenItemData
    {
        public int gain;
        public int star;
        public int eventType;
        public string png;
        public string text;

        /// <summary>
        /// The parameters run gain, star, eventType, png, text. This differs from the order in
        /// which MsgTravelFishTen's constructor reads those fields.
        /// </summary>
        public MsgTravelFishTenItemData(int gain_v, int star_v, int eventType_v, string png_v, string text_v) : base()
        {
            gain = gain_v;
            star = star_v;
            eventType = eventType_v;
            png = png_v;
            text = text_v;
        }
    }
    public class MsgTravelFishTen : MsgBase
    {
        public int code;
        public int gain;
        public int isUnlockMap;
        public Dictionary<string, int> foods;

        /*
        {
          "eventType": 0,
          "star": 0,
          "gain": 0,
          "png": "",
          "text": ""
        }
        */
        public List<MsgTravelFishTenItemData> events = new List<MsgTravelFishTenItemData>();

        public MsgTravelFishTen(JObject msgObj) : base()
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code", 0);
            gain = Int(result, "gain", 0);
            isUnlockMap = Int(result, "isUnlockMap", 0);

            JObject fooddata = (JObject)result.GetValue("foods");
            foods = new Dictionary<string, int>();
            // Uses the same conversion as MsgTravelFishOne: foods must exist, and each value is
            // parsed from its string form, so a non-integer throws FormatException.
            foreach (KeyValuePair<string, JToken> kvp in fooddata)
            {
                foods.Add(kvp.Key, int.Parse(kvp.Value + ""));
            }

            // events is required; an empty array leaves the list empty.
            JArray arr = (JArray)result.GetValue("events");
            for (int i = 0; i < arr.Count; i++)
            {
                JObject jObject = (JObject)arr[i];
                string png = String(jObject, "png", "");
                string text = String(jObject, "text", "");
                int eventType = Int(jObject, "eventType", 0);
                int star = Int(jObject, "star", 0);
                // This local gain hides the field, so the per-event gains never overwrite the
                // total read above.
                int gain = Int(jObject, "gain", 0);
                events.Add(new MsgTravelFishTenItemData(gain, star, eventType, png, text));
            }
        }
    }
}
