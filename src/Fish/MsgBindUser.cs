/*
 * Carries no data: the constructor takes a JSON object and reads nothing from it, so every
 * instance is the same.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgBindUser : MsgBase
    {
        public MsgBindUser(JObject msg)
        {
        }
    }
}
