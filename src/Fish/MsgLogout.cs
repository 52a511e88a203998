/*
 * Unpacks a logout push: reason is read from the top-level object rather than a result object, and
 * code and info come only from an optional error object.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLogout : MsgBase
	{
		public string reason;
		public int code;
		public string info;
		public bool isForce;
		public bool isReload;
        public MsgLogout(JObject obj)
        {

			reason = String(obj, "reason", "");
		
			JObject error = obj.GetValue ("error") as JObject;
			if(error != null){
				code = Int (error, "code", 0);
				info = String (error, "info","");
			}
        }
	}
}
