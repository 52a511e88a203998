/*
 * Loads rows of three random name parts keyed by id. It returns a row by id, or null for an id the
 * table lacks.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class UserName
        {
            public int id;
            public string random1;
            public string random2;
            public string random3;
        }

        private Dictionary<int, UserName> userNames = new Dictionary<int, UserName>();

        private void LoadUserName()
        {
        	var raw = LoadRawTable("ct_user_name");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The id must parse as an integer; otherwise Init throws here.
                int id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                UserName item = new UserName();
                item.id = id;
                // The three parts are stored as raw text, so empty cells load as empty strings.
                item.random1 = value["random1"];
                item.random2 = value["random2"];
                item.random3 = value["random3"];
                userNames.Add(id, item);
            }
        }

        public static UserName GetUserName(int id)
        {
            if (inst.userNames.ContainsKey(id))
            {
                return inst.userNames[id];
            }
            
            return null;
        }
    }
}
