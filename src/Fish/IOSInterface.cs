/*
 * Subclasses SDKInterface with an empty constructor and no overridden members.
 */
using Fish;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class IOSInterface : SDKInterface
	{
        public IOSInterface()
        {
		}

    }	

}
