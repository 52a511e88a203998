/*
 * Parses the "locs" array of ground-bomb positions into integers in order, then writes each one to
 * the Unity console as "locs:" followed by the value.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
	public class MsgSbombLoc:MsgBase
	{
		
		public List<int> locs = new List<int>();

//		locs : X 地爆出现位置
		public MsgSbombLoc(JObject obj)
		{

			
			
			JObject result = (JObject) obj.GetValue("result");
			
			JArray locList= (JArray)result.GetValue("locs");
			
			foreach (var item in locList)
			{
				int id = int.Parse(item.ToString());
				locs.Add(id);
			}
			
			foreach (var id in locs)
			{
				Debug.Log("locs:"+id);
			}
		}
	}
	
}
