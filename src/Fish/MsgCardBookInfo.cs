/*
 * Turns a card-book reply into plain fields. The constructor reads the "result" object for the
 * action, ids and season, then its "info" object. From "info" it copies three JSON objects into
 * string-to-int dictionaries and fills a GeneralCardInfo from a fourth. Every one of these
 * sections must be present: JObject.GetValue returns null for a missing key, and the foreach or
 * the reads would then fail.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgCardBookInfo : MsgBase
    {
        public string action;
        public int userId;
        public int gameId;
        public int season_ver;
        public Info info;

        public MsgCardBookInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.action = String(result, "action");
            this.gameId = Int(result, "gameId");
            this.userId = Int(result, "userId");
            this.season_ver = Int(result, "season_ver");
            this.info = new Info();

            JObject info = (JObject)result.GetValue("info");
            // Each value goes through ToString and int.Parse, so a value of 5 or "5" both give 5,
            // while a non-integer value such as 1.5 throws FormatException.
            foreach (var i in (JObject)info.GetValue("user_card_info"))
            {
                this.info.user_card_info.Add(i.Key, int.Parse(i.Value.ToString()));
            }

            foreach (var i in (JObject)info.GetValue("flash_card_lottery_info"))
            {
                this.info.flash_card_lottery_info.Add(i.Key, int.Parse(i.Value.ToString()));
            }

            foreach (var i in (JObject)info.GetValue("has_collected"))
            {
                this.info.has_collected.Add(i.Key, int.Parse(i.Value.ToString()));
            }
            // general_card_info is created only here, so it is set whenever the constructor
            // finishes.
            this.info.general_card_info = new Info.GeneralCardInfo();
            JObject general_card_info = (JObject)info.GetValue("general_card_info");

            this.info.general_card_info.interval = Int(general_card_info, "interval");
            this.info.general_card_info.flag = Int(general_card_info, "flag");
            this.info.general_card_info.count = Int(general_card_info, "count");
        }
        /// <summary>
        /// Holds the parsed "info" section. The three dictionaries start empty, so a section
        /// holding {} leaves an empty dictionary rather than null.
        /// </summary>
        public class Info
        {
            public Dictionary<string, int> user_card_info = new Dictionary<string, int>();
            public Dictionary<string, int> flash_card_lottery_info = new Dictionary<string, int>();
            public Dictionary<string, int> has_collected = new Dictionary<string, int>();
            public GeneralCardInfo general_card_info;

            public class GeneralCardInfo
            {
                public int interval;
                public int flag;
                public int count;
            }
        }
    }
}
