/*
 * Builds a MsgTableInfo.Player from the info object of a sit message, along with the game id.
 * Scalar fields are read one by one. Wing info, daily tasks and rare gun levels come from nested
 * values, and the filled player is assigned to player only at the end.
 */
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgSit : MsgBase
    {
        public MsgSit(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            gameId = Int(result, "gameId", 0);

            JObject info = Get<JObject>(result, "info");
            MsgTableInfo.Player p = new MsgTableInfo.Player();
            p.uid = Int(info, "uid", 0);
            p.sid = Int(info, "sid", 0);
            p.nm = String(info, "nm", "");
            p.uLv = Int(info, "uLv", 0);
            p.gLv = Int(info, "gLv", 0);
            p.gLvNow = Int(info, "gLvNow", 0);
            p.chip = Long(info, "chip", 0);
            p.dmd = Long(info, "dmd", 0);
            p.bkrpt = Bool(info, "bkrpt", false);
            p.crgId = Int(info, "crgId", 0);
            p.charm = Int(info, "charm", 0);
            p.sex = Int(info, "sex", 0);
            p.vipLv = Int(info, "vipLv", 0);
            p.purl = String(info, "purl", "");
            JObject wingInfo = Get<JObject>(info, "wingInfo");
            // Only dress is copied from wingInfo into a fresh WingInfo.
            MsgTableInfo.Player.WingInfo winginfoobj = new MsgTableInfo.Player.WingInfo();
            winginfoobj.dress = Int(wingInfo, "dress", 0);
            p.wingInfo = winginfoobj;

            p.dressWing = Int(info, "dressWing", 0);
            p.inviter_id = String(info, "inviter_id", "");
            // These two pass -1 as the default argument instead of 0.
            p.leftBullet = Int(info, "leftBullet", -1);
            p.score = Int(info, "score", -1);

            if (info["dailyTask"] != null)
            {
                JArray task = Get<JArray>(info, "dailyTask");
                for (int i = 0; i < task.Count; ++i)
                {
                    // Task entries are cast directly to int and appended in array order.
                    p.dailyTask.Add((int)task[i]);
                }
            }

            if (info["rareGunLevelInfo"] != null)
            {
                // The levels go into p.rareGunDict, and this new dictionary replaces whatever the
                // player held before.
                p.rareGunDict = new Dictionary<string, int>();
                JObject jobj = (JObject)info.GetValue("rareGunLevelInfo");
                // JObject enumerates as KeyValuePair<string, JToken>, which is why the boxed
                // Current casts to that type. Property names in a JObject are distinct, so Add
                // never meets a duplicate key.
                IEnumerator enu = jobj.GetEnumerator();
                while (enu.MoveNext())
                {
                    KeyValuePair<string, JToken> kvp = (KeyValuePair<string, JToken>)enu.Current;
                    string key = kvp.Key;
                    int value = (int)kvp.Value;
                    p.rareGunDict.Add(key, value);
                }
            }


            player = p;
        }

        public int gameId;
        public MsgTableInfo.Player player;
        public Dictionary<string, int> rareGunDict = new Dictionary<string, int>();

    }
}
