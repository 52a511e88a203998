using UnityEngine;
using System;
using System.Collections.Generic;
#if UNITY_IPHONE
#endif

namespace Fish
{
public class SDK  {

    public static void GetConn(Action<int, string> cb)
    {
        SortedDictionary<string, string> param = new SortedDictionary<string, string>();
        param.Add("clientId", Global.clientId);
        param.Add("token", Global.token);
        param.Add("userId", Me.userId.ToString());
        string paramStr = Utils.GetUrlParams(param);
        Utils.HttpGet(Utils.AdjustUrl(Global.srvUrl) + "fish3d/getconn?" + paramStr, 5, cb);
    }
}

}
