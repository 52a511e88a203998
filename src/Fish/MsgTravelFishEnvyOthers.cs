/*
 * Parses the "datas" array of "result" into MsgTravelFishEnvyOthersData entries, one per element
 * and in order. Each entry carries an event type, star, chip, name, message text and artifact
 * string.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgTravelFishEnvyOthers : MsgBase
    {
        /*
        {
            "datas": [
                {
                  "eventType": 0,
                  "star": 0,
                  "chip": 0,
                  "name": "",
                  "msgText": "",
                  "artifact": ""
                }
            ]	
        }
        */
        public List<MsgTravelFishEnvyOthersData> datas = new List<MsgTravelFishEnvyOthersData>();

        public MsgTravelFishEnvyOthers(JObject msgObj) : base()
        {
            JObject result = (JObject)msgObj.GetValue("result");

            // The array is required. Each entry's fields are read with 0 or empty-string defaults.
            JArray arr = (JArray)result.GetValue("datas");
            for (int i = 0; i < arr.Count; i++)
            {
                JObject jObject = (JObject)arr[i];
                int eventType = Int(jObject, "eventType", 0);
                int star = Int(jObject, "star", 0);
                int chip = Int(jObject, "chip", 0);
                string name = String(jObject, "name", "");
                string msg = String(jObject, "msgText", "");
                string artifact = String(jObject, "artifact", "");
                // The arguments follow the constructor's parameter order: eventType, star, chip,
                // name, message text, artifact.
                datas.Add(new MsgTravelFishEnvyOthersData(eventType, star, chip, name, msg, artifact));
            }
        }
    }

    public class MsgTravelFishEnvyOthersData
    {
        public int eventType;
        public int star;
        public int chip;
        public string name;
        public string msgText;
        public string artifact;

        /// <summary>
        /// Copies each parameter into the matching field with no checks. It is a plain holder, not
        /// a MsgBase.
        /// </summary>
        public MsgTravelFishEnvyOthersData(int eventTypes, int stars, int chips, string name_v, string msg, string artifact_v) : base()
        {
            eventType = eventTypes;
            star = stars;
            chip = chips;
            name = name_v;
            msgText = msg;
            artifact = artifact_v;
        }
    }
}
