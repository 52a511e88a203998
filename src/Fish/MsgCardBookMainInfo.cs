/*
 * Reads a card-book summary from "result": the action and ids, then one MainInfo per element of
 * the "info" array, kept in array order. The "info" array must be present, because its Count is
 * read without a null check.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgCardBookMainInfo : MsgBase
    {
        public int userId;
        public int gameId;
        public string action;
        public List<MainInfo> info;

        public MsgCardBookMainInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            this.action = String(result, "action");
            this.gameId = Int(result, "gameId");
            this.userId = Int(result, "userId");

            JArray info = (JArray)result.GetValue("info");
            this.info = new List<MainInfo>();
            // For an empty array the loop is skipped and info stays an empty list, never null.
            if (info.Count > 0)
            {
                for (int i = 0; i < info.Count; i++)
                {
                    JObject item = (JObject)info[i];
                    MainInfo mainInfo = new MainInfo();

                    mainInfo.season_ver = Int(item, "season_ver");
                    mainInfo.own_count = Int(item, "own_count");
                    mainInfo.total_count = Int(item, "total_count");
                    mainInfo.is_current_season = Int(item, "is_current_season");
                    this.info.Add(mainInfo);
                }
            }
        }

        /// <summary>
        /// One season's entry. is_current_season is kept as the raw int from the JSON rather than
        /// converted to a bool.
        /// </summary>
        public class MainInfo
        {
            public int season_ver;
            public int own_count;
            public int total_count;
            public int is_current_season;
        }
    }
}
