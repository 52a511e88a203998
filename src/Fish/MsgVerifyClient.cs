/*
 * Parses the client verification reply. Besides keeping gameId and userId, it writes the new-level
 * experience fields straight into the shared Me state.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgVerifyClient : MsgBase
    {
        public int gameId = 0;
        public int userId = 0;
        public MsgVerifyClient(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);

            #region 经验值
            Me.isNewLevel = Bool(result, "is_new_user_level");
            Me.newTotalExp = Long(result, "new_total_exp");
            Me.newLevel = Int(result, "new_level");
            long expGap = Long(result, "new_exp");
            // newExp is the total minus new_exp; e.g. a total of 1500 and a gap of 300 give 1200.
            Me.newExp = Me.newTotalExp - expGap;
            #endregion

        }
    }
}
