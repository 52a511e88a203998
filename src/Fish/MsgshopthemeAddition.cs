/*
 * Reads a shop theme bonus: the ratio from "privilege_add_ratio" and, if "theme_addition" is
 * present, one display Item per key with an icon and a count label.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgShopThemeAddition : MsgBase
	{
		public int addition;
		public Dictionary<string, Item> items;

		public class Item
		{
			public string itemIcon;
			public string itemCount;
		}

		public MsgShopThemeAddition(JObject jobj)
		{
			JObject jresult = (JObject) jobj.GetValue("result");
			addition = (int) jresult.GetValue("privilege_add_ratio");
			items = new Dictionary<string, Item>();
			JObject jmap = (JObject) jresult.GetValue("theme_addition");
			// items is created before this check, so a missing "theme_addition" leaves an empty
			// map rather than null.
			if (jmap == null) return;
			foreach (var p in jmap)
			{
				var key = p.Key;
				var value = (JObject) p.Value;


				Item item = new Item();
				// The icon lookup uses itemId minus 10000, so 10005 looks up 5; the count becomes
				// text such as "x3".
				item.itemIcon = Config.GetItemIcon((int) value.GetValue("itemId") -10000);
				item.itemCount = string.Format("x{0}", value.GetValue("itemCount"));

				items.Add(key, item);
			}
		}
	}
}
