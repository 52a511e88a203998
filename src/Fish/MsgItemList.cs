/*
 * Unpacks an item-list reply: gameId, action and userId come from the result object, then one
 * TabsArr is built and added to tabs. For each entry in that tab's items array, an ItemsArr is
 * filled with id, kindId, name, count, special and the raw actions array.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgItemList : MsgBase
	{
		public string action;
		public int gameId;
		public int userId;
		public class TabsArr
		{
			public string name;
			public class ItemsArr
			{
				public int id;
				public int kindId;
				public string name;
				public int count;
				public JArray actions;
				public string expireConf;
				public int expires;
				public int singleMode;
				public string special;
				
			}
			public List<ItemsArr> items = new List<ItemsArr>();
		}
		public List<TabsArr> tabs = new List<TabsArr>();
        public MsgItemList(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			action = String(result, "action", "");
		
			userId = Int(result, "userId", 0);
		
			// Only the first element of the tabs array is read, so tabs ends with exactly one
			// entry.
			var tabsArr = result.GetValue("tabs")[0] as JObject;
			TabsArr temp = new TabsArr();
			temp.name = (string)tabsArr.GetValue("name");
			var items = tabsArr.GetValue("items") as JArray;
			for (int i = 0; i < items.Count; i++) {
				var itemA = items[i] as JObject;
				TabsArr.ItemsArr tempArr = new TabsArr.ItemsArr ();
				tempArr.id = Int(itemA, "id", 0);
			
				tempArr.kindId = Int(itemA, "kindId", 0);
			
				tempArr.name = String(itemA, "name", "");
			
				tempArr.count = Int(itemA, "count", 0);
			
				// actions is kept as the raw JArray, or null when the field is absent or not an
				// array.
				tempArr.actions = itemA.GetValue("actions") as JArray;
			
				tempArr.special = String(itemA, "special", "");
			
				temp.items.Add (tempArr);
			}
			tabs.Add (temp);
		
        }
	}
}
