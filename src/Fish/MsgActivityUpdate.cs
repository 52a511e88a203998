/*
 * Turns each element of result.info into a MsgActivityItemData, keeping only elements with a
 * non-empty Id. Every optional key is checked before it is read, so a missing key keeps the
 * default set at the top of the loop.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	/// <summary>
	/// Holder for one activity entry. The info field keeps the raw JSON token, which may be null,
	/// for the caller to interpret.
	/// </summary>
	public class MsgActivityItemData
	{
		public JToken info;
		public string Id;
		public string name;
		public string icon;
		public int isOpen;
		public int isNew;

		public MsgActivityItemData(JToken token, string id, string _name, string _icon, int is_open, int is_new)
		{
			info = token;
			Id = id;
			name = _name;
			icon = _icon;
			isOpen = is_open;
			isNew = is_new;
		}
	}

	public class MsgActivityUpdate : MsgBase
	{
		public List<MsgActivityItemData> info = new List<MsgActivityItemData>();

		public MsgActivityUpdate(JObject obj)
		{
			JArray jArray = (JArray)((JObject)obj.GetValue("result")).GetValue("info");
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jObject = (JObject)jArray[i];
				JToken token = null;
				if (jObject["info"] != null)
				{
					token = jObject.GetValue("info");
				}
				string id = "";
				if (jObject["Id"] != null)
				{
					id = (string)jObject.GetValue("Id");
				}
				string name = String(jObject, "name", "");
				string icon = String(jObject, "icon", "");
				int is_new = 0;
				if (jObject["isNew"] != null)
				{
					is_new = (int)jObject.GetValue("isNew");
				}
				int is_open = 0;
				if (jObject["isOpen"] != null)
				{
					is_open = (int)jObject.GetValue("isOpen");
				}
				// A lowercase isopen key, when present, overrides any isOpen value read just
				// above.
				if (jObject["isopen"] != null)
				{
					is_open = (int)jObject.GetValue("isopen");
				}
				// Elements with no Id, or an empty one, are dropped.
				if (id != "")
				{
					this.info.Add(new MsgActivityItemData(token, id, name, icon, is_open, is_new));
				}
			}
		}
	}
}
