/*
 * Turns string messages passed to OnJavaMessage or OnOCMessage into EventCenter events. Each
 * message is parsed as JSON and triggered under its cmd field's value, with the whole JObject as
 * the argument; both methods behave identically.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class SDKCallback : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnJavaMessage(string msg)
        {
            JObject json = JObject.Parse(msg);
            EventCenter.Trigger(((string)json.GetValue("cmd")), json);
        }

        public void OnOCMessage(string msg)
        {
            JObject json = JObject.Parse(msg);
            EventCenter.Trigger(((string)json.GetValue("cmd")), json);
        }
    }

}
