/*
 * Reads the action string from result and builds one Module per object in the modules array,
 * taking each object's name, type, count and needReport values in array order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgModuleTipUpdate : MsgBase
	{
		public class Module
		{
			public string name;

			public int type;

			public int count;

			public int needReport;
		}

		public string action;

		public List<Module> modules = new List<Module>();

		public MsgModuleTipUpdate(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			action = base.String(jObject, "action", "");
			// The modules key must hold an array, because a missing key gives null and the Count
			// read below then throws.
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("modules");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)val[i];
				Module item = new Module
				{
					name = base.String(jObject2, "name", ""),
					type = base.Int(jObject2, "type", 0),
					count = base.Int(jObject2, "count", 0),
					needReport = base.Int(jObject2, "needReport", 0)
				};
				modules.Add(item);
			}
		}
	}
}
