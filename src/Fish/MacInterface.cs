/*
 * Fills the inherited deviceInfo with a locally generated UUID, used for both uuid and mac, an
 * empty idfa, and phoneType "3".
 */
using Fish;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MacInterface : SDKInterface
    {

        public MacInterface()
        {
            deviceInfo = new DeviceInfo();
            deviceInfo.idfa = "";
            deviceInfo.uuid = Utils.GetDeviceUUID();
            deviceInfo.phoneType = "3";
            deviceInfo.mac = Utils.GetDeviceUUID();
        }
    }

}
