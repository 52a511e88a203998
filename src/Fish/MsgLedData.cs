/*
 * Reads the message fields from its "result" object; a non-empty ts means text is one string,
 * otherwise text is an array of objects, and params are kept as raw tokens.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLedData : MsgBase
	{
		public string action;
		public string scope;
		public string ts;
		public string text_shuihu="";
		public int gameId;
		public List<Dictionary<string,string>> text = new List<Dictionary<string, string>>();
		public Dictionary<string ,JToken> param_s = new Dictionary<string, JToken>();
        public MsgLedData(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			action = String(result, "action", "");
		
			scope = String(result, "scope", "");
			ts = String(result,"ts","");
			gameId = Int(result, "gameId", 0);
			// With ts set, the text list stays empty; otherwise text_shuihu keeps "".
			if (ts != "") {
				text_shuihu = String (result, "text", "");
			} 
			else {
				JArray item_a = result.GetValue ("text") as JArray;
				if (item_a != null) {
					for (int i = 0; i < item_a.Count; i++) {
						Dictionary<string,string> dic = new Dictionary<string, string> ();
						// Each element must be an object; its properties become one dictionary
						// with string values.
						foreach (JToken item in (item_a [i] as JToken))
						{
							JProperty prop = (JProperty)item;
							dic.Add (prop.Name, (string)prop.Value);
						}
						text.Add (dic);
					}
				}

			}

			var param_ss = result.GetValue ("params");
			if (param_ss != null) {
				// Params must be a JSON object, since each child is cast to JProperty.
				foreach (JToken item in (param_ss as JToken))
				{
					JProperty prop = (JProperty)item;
					param_s.Add(prop.Name, prop.Value);
				}
			}
        }
	}
}
