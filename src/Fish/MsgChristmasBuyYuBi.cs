/*
 * Reads the reply to a purchase request from "result", copying the user, room and the return code
 * whose values are listed below.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgChristmasBuyYuBi : MsgBase
    {
        public int userId;
        //返回码：0：页面用，直接打开，1表示成功，-1表示次数已用完，-2表示余额不足，-3表示其他错误
        public int code;
        public int gameId;

        public MsgChristmasBuyYuBi(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.code = Int(result, "code");
        }

    }
}
