/*
 * Init is empty here, so only pages that override it use the activity's JSON data.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish {
    // 活动页面基类: ActivityView 加载活动页后用活动数据调用 Init
    public class ActivityBase : MonoBehaviour {
        virtual public void Init (JObject jobj) {
        }
    }
}
