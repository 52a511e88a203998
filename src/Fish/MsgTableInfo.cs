/*
 * Turns a table-state message, a JSON object whose payload sits under "result", into typed fields
 * and nested classes for the room, the seated players, the gun upgrade, fish groups and optional
 * event and match data. All parsing happens in the one constructor. It reads keys in a fixed order
 * through the typed reader helpers of the base class, passing a default value with each key.
 * Nested objects are built only for the sections it handles. Every list and dictionary starts
 * empty, so an absent optional array leaves an empty collection rather than null. Optional objects
 * such as goldenPigInfo, newUserMissionInfo and cmTBMatch stay null when their section is missing
 * or skipped.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTableInfo : MsgBase
    {
        public class MiniGame
        {
            public int level;
            public int roomId;
            public int cardNum;
            public int multi;
        }

        public class Player
        {
            public class WingInfo
            {
                public int dress;
                /// <summary>
                /// Filled from the remain_seconds JSON object, with each string key parsed to an
                /// int. Duplicate parsed keys make Add throw.
                /// </summary>
                public Dictionary<int, int> remain_seconds = new Dictionary<int, int>();
            }

            public class LevelInfo
            {
                public long timestamp;
                public string proId;
            }

            public int uid;
            public int sid;

            public string nm;
            public int uLv;
            public int gLv;
            public int gLvNow;

            public long chip;
            public long dmd;

            public bool bkrpt;
            // 破产次数
            public int crgId;
            // 首充档位，0为没有首充
            public int charm;
            // 魅力，0为没有
            public int sex;

            public int vipLv;

            public string purl;

            public WingInfo wingInfo;

            public int dressWing;
            public int focus;
            public string inviter_id;
            public int leftBullet;
            public int score;

            /// <summary>
            /// Keyed by the gun-type string taken directly from the rareGunLevelInfo object keys.
            /// It stays empty when that section is absent.
            /// </summary>
            public Dictionary<string, int> rareGunDict = new Dictionary<string, int>();
            public List<int> dailyTask = new List<int>();
        }

        public class GunUp
        {
            public class Csm
            {
                public int dmd;
            }

            public class Prst
            {
                public int chip;
            }

            public int gLv;

            public Csm csm;
            public Prst prst;
        }

        public class Group
        {
            public string grpId;
            public double enT;
            public int fishesStartId;
            /// <summary>
            /// Holds the integer ids listed under this group's died array, in the order the server
            /// sent them.
            /// </summary>
            public List<int> died = new List<int>();
        }

        public class NewUserMissionInfo
        {
            public int missionId;
            public int progress;
            public int isFinish;
            public int isRewarded;
        }

        public class CTTableMatch
        {
            public class RankData
            {
                public int sid;
                public int sc;
            }

            public int state;
            public int matchConfId;
            public string matchId;
            public int timerLeft;
            /// <summary>
            /// One entry per element of tableRkList, each pairing an sid with an sc value. It stays
            /// empty if the key is missing.
            /// </summary>
            public List<RankData> tableRkList = new List<RankData>();
        }

        public class GoldenPigInfo
        {
            public int goldenPigState;
            public List<long> goldenPigLotteryPool = new List<long>();
        }


        public int gameId;
        public int roomId;
        public long tableId;
        public int seatId;
        public int seatNum;

        public int minGunLevel;

        public List<int> allMiniGameSids = new List<int>();
        public List<Player> players = new List<Player>();
        public bool isMatch;
        public bool isRtMatch;
        public string matchType;

        public double tStartTime;
        public double nowServerTime;

        public bool frozen;

        /// <summary>
        /// Declared as float, but the constructor fills it from the integer reader, so it only ever
        /// holds whole numbers.
        /// </summary>
        public float frozenSeconds;

        public double frozenTime;

        public bool isNewbiePlayer; // 是否是新手玩家

        public int fireCount;

        public int lotteryFishNum;
        public long lotteryPool;

        public MiniGame miniGame;
        public GunUp gunUp;
        public List<Group> groups = new List<Group>();

        public int bigNianOpen;
        public int bigNianStat;
        public int bigNianLeftTs;
        public string bigNianVersion;
        public long bigNianHp;
        public List<long> stageHpInfo = new List<long>();

        public GoldenPigInfo goldenPigInfo;   //黄金猪信息

        /// <summary>
        /// The server computes this value; the constructor only copies it.
        /// </summary>
        public int dragonKingPunishChips; //龙王惩罚该玩家的金币数(在服务端计算)
        public bool isUnionRooms; //是否是4级房和5级房
        public int mbPrmtTs; //双倍时长
        public bool isNewUserGuideFinish;
        public NewUserMissionInfo newUserMissionInfo;  // 新手任务信息

        public int activity_icon_show;

        public CTTableMatch cmTBMatch;  // 赛宏房信息
        /// <summary>
        /// Builds every field from obj in one pass. Top-level scalars come first, then the players,
        /// gunUp and groups, then the event sections. The message must contain a result object.
        /// Inside it, the players, gunUp and groups sections are read with no null check, so a
        /// message without them fails partway through construction.
        /// </summary>
        public MsgTableInfo(JObject obj)
        {

            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            roomId = Int(result, "roomId", 0);
            tableId = Long(result, "tableId", 0);

            seatId = Int(result, "seatId", 0);
            seatNum = Int(result, "seatNum", 0);

            minGunLevel = Int(result, "minGunLevel", 0);

            isMatch = Bool(result, "isMatch", false);
            isRtMatch = Bool(result, "isRtMatch", false);
            matchType = String(result, "matchType", "");

            tStartTime = Double(result, "tStartTime", 0);
            nowServerTime = Double(result, "nowServerTime", 0);

            frozen = Bool(result, "frozen", false);
            // The integer result is widened into the float field. For example, a value of 5 is
            // stored as 5.0f.
            frozenSeconds = Int(result, "frozenSeconds", 0);
            frozenTime = Double(result, "frozenTime", 0);

            isNewbiePlayer = Bool(result, "is_new_user", false);

            fireCount = Int(result, "fire_count", 0);
            lotteryFishNum = Int(result, "lotteryFishNum", 0);
            lotteryPool = Long(result, "lotteryPool", 0);

            // allMiniGameSids is optional, so it is null-checked. Each element is cast to int.
            JArray sidArray = (JArray)result.GetValue("allMiniGameSids");

            if (sidArray != null)
            {
                for (int i = 0; i < sidArray.Count; ++i)
                {
                    int sid = (int)sidArray[i];
                    allMiniGameSids.Add(sid);
                }
            }

            // Unlike allMiniGameSids, players is not null-checked, so the result must carry this
            // array.
            JArray players = (JArray)result.GetValue("players");

            for (int i = 0; i < players.Count; ++i)
            {
                JObject playerObj = (JObject)players[i];
                Player player = new Player();

                player.uid = Int(playerObj, "uid", 0);
                player.sid = Int(playerObj, "sid", 0);
                player.nm = String(playerObj, "nm", "");
                player.uLv = Int(playerObj, "uLv", 0);
                player.gLv = Int(playerObj, "gLv", 0);
                player.gLvNow = Int(playerObj, "gLvNow", 0);

                player.chip = Long(playerObj, "chip", 0L);
                player.dmd = Long(playerObj, "dmd", 0L);

                player.bkrpt = Bool(playerObj, "bkrpt", false);
                player.crgId = Int(playerObj, "crgId", 0);
                player.charm = Int(playerObj, "charm", 0);
                player.sex = Int(playerObj, "sex", 0);

                player.vipLv = Int(playerObj, "vipLv", 0);

                player.purl = String(playerObj, "purl", "");

                // Each player must have a wingInfo object containing a remain_seconds object. Both
                // are cast and used without a null check.
                JObject wingInfo = (JObject)playerObj.GetValue("wingInfo");

                Player.WingInfo mWingInfo = new Player.WingInfo();
                JObject remainSeconds = (JObject)wingInfo.GetValue("remain_seconds");
                foreach (KeyValuePair<string, JToken> kvp in remainSeconds)
                {
                    // A key that is not a decimal integer makes int.Parse throw, which aborts the
                    // whole constructor.
                    int id = int.Parse(kvp.Key);
                    // The stored value comes from looking the key up again by id.ToString(). For
                    // key "7", the lookup is "7" again, so remain_second_int and
                    // remain_second_value agree.
                    int remain_second_int = Int(remainSeconds, id.ToString(), 0);
                    int remain_second_value = (int)kvp.Value;

                    
                    mWingInfo.remain_seconds.Add(id, remain_second_int);
                    // Writes one log line per wing entry for every player in the message.
                    UnityEngine.Debug.Log("id:"+ id + "       remain_second_int:"+remain_second_int+ "   remain_second_value:" + remain_second_value);
                }
                    mWingInfo.dress = Int(wingInfo, "dress", 0);
                player.wingInfo = mWingInfo;

                player.dressWing = Int(playerObj, "dressWing", 0);

                // focus, leftBullet and score pass -1 as their default, while most other numeric
                // fields pass 0.
                player.focus = Int(playerObj, "focus", -1);
                player.inviter_id = String(playerObj, "inviter_id", "");
                player.leftBullet = Int(playerObj, "leftBullet", -1);
                player.score = Int(playerObj, "score", -1);
                
                // The indexer returns null only when the key is absent. In that case dailyTask
                // keeps its empty initial list.
                if (playerObj["dailyTask"] != null)
                {
                    JArray dailyTaskArray = (JArray)playerObj.GetValue("dailyTask");
                    for (int j = 0; j < dailyTaskArray.Count; ++j)
                    {
                        player.dailyTask.Add((int)dailyTaskArray[j]);
                    }
                }

                if (playerObj["rareGunLevelInfo"] != null)
                {
                    // Replaces the initial dictionary with a new empty one before filling it from
                    // rareGunLevelInfo.
                    player.rareGunDict = new Dictionary<string, int>();
                    JObject rareGunLevelObj = (JObject)playerObj.GetValue("rareGunLevelInfo");
                    foreach (KeyValuePair<string, JToken> kvpInfo in rareGunLevelObj)
                    {
                        string gunType = kvpInfo.Key;
                        // Each value is cast to int; a non-numeric value throws.
                        int gunLevel = (int)kvpInfo.Value;

                        player.rareGunDict.Add(gunType, gunLevel);
                    }
                }

                this.players.Add(player);
            }

            JObject gunUp = (JObject)result.GetValue("gunUp");
            GunUp mGunUp = new GunUp();
            // The GunUp object is attached to the message before it is filled. csm and prst stay
            // null unless their keys exist.
            this.gunUp = mGunUp;
            mGunUp.gLv = Int(gunUp, "gLv", 0);

            if (gunUp["csm"] != null)
            {
                JObject csm = (JObject)gunUp.GetValue("csm");
                GunUp.Csm mCsm = new GunUp.Csm();
                mGunUp.csm = mCsm;
                mCsm.dmd = Int(csm, "dmd", 0);
            }

            if (gunUp["prst"] != null)
            {
                JObject prst = (JObject)gunUp.GetValue("prst");
                GunUp.Prst mPrst = new GunUp.Prst();
                mGunUp.prst = mPrst;
                // The chip amount is read as an int even though other chip fields in this class
                // are long.
                mPrst.chip = Int(prst, "chip", 0);
            }

            // groups and every group's died array are read without a null check, so both must be
            // present.
            JArray groups = (JArray)result.GetValue("groups");
            for (int i = 0; i < groups.Count; ++i)
            {
                JObject grpObj = (JObject)groups[i];
                Group group = new Group();
                group.grpId = String(grpObj, "grpId", "");
                group.enT = Double(grpObj, "enT", 0);
                group.fishesStartId = Int(grpObj, "fishesStartId", 0);

                JArray died = (JArray)grpObj.GetValue("died");
                for (int j = 0; j < died.Count; ++j)
                {
                    int fishId = (int)died[j];
                    group.died.Add(fishId);
                }

                this.groups.Add(group);
            }

            bigNianOpen = Int(result, "bigNianOpen", 0);
            // bigNianStat passes -1 as its default, unlike the other bigNian fields, which pass 0
            // or an empty string.
            bigNianStat = Int(result, "bigNianStat", -1);
            bigNianLeftTs = Int(result, "bigNianLeftTs", 0);
            bigNianVersion = String(result, "bigNianVersion", "");
            bigNianHp = Long(result, "bigNianHp", 0);

            // stageHpInfo is optional. Each element is cast to long, so HP values beyond the int
            // range are kept.
            JArray stageHpInfoArray = (JArray)result.GetValue("stageHpInfo");
            if (stageHpInfoArray != null)
            {
                for (int i = 0; i < stageHpInfoArray.Count; ++i)
                {
                    long hp = (long)stageHpInfoArray[i];
                    stageHpInfo.Add(hp);
                }
            }

            // goldenPigInfo is created only when the key exists. Once it exists, its
            // goldenPigLotteryPool array must also be present.
            if (result["goldenPigInfo"] != null)
            {
                JObject goldenPigInfoObj = (JObject)result.GetValue("goldenPigInfo");
                this.goldenPigInfo = new GoldenPigInfo();
                this.goldenPigInfo.goldenPigState = Int(goldenPigInfoObj, "goldenPigState", 0);
                JArray goldenPigLotteryPoolArray = (JArray)goldenPigInfoObj.GetValue("goldenPigLotteryPool");
                for (int j = 0; j < goldenPigLotteryPoolArray.Count; ++j)
                {
                    long lotteryPool = (long)goldenPigLotteryPoolArray[j];
                    this.goldenPigInfo.goldenPigLotteryPool.Add(lotteryPool);
                }
            }

            dragonKingPunishChips = Int(result, "dragonKingPunishChips", 0);
            isUnionRooms = Bool(result, "isUnionRooms", false);
            mbPrmtTs = Int(result, "mbPrmtTs", 0);
            isNewUserGuideFinish = Bool(result, "isNewUserGuideFinish", false);

            // The JSON key is new_user_task_info, but it fills newUserMissionInfo. The field stays
            // null when the key is absent.
            JObject newUserMissionInfoObj = (JObject)result.GetValue("new_user_task_info");
            if (newUserMissionInfoObj != null)
            {
                NewUserMissionInfo tempInfo = new NewUserMissionInfo();
                this.newUserMissionInfo = tempInfo;
                tempInfo.missionId = Int(newUserMissionInfoObj, "missionId", 0);
                tempInfo.progress = Int(newUserMissionInfoObj, "progress", 0);
                tempInfo.isFinish = Int(newUserMissionInfoObj, "isFinish", 0);
                tempInfo.isRewarded = Int(newUserMissionInfoObj, "isRewarded", 0);
            }

            this.activity_icon_show = Int(result, "activity_icon_show", 0);

            // The JSON key is "cmTbMatch". The type check means a JSON null or a non-object value
            // skips this section, leaving cmTBMatch null instead of causing a failed cast.
            if (result["cmTbMatch"] != null && result["cmTbMatch"].Type == JTokenType.Object)
            {
                JObject cmTBMatchObj = (JObject)result.GetValue("cmTbMatch");
                if (cmTBMatchObj.Type != JTokenType.None && cmTBMatchObj.Type != JTokenType.Null && cmTBMatchObj.Type != JTokenType.Undefined)
                {
                    this.cmTBMatch = new CTTableMatch();
                    // state and timerLeft pass -10 as their default, which differs from the 0 used
                    // for matchConfId.
                    this.cmTBMatch.state = Int(cmTBMatchObj, "state", -10);
                    this.cmTBMatch.matchConfId = Int(cmTBMatchObj, "matchConfId", 0);
                    this.cmTBMatch.matchId = String(cmTBMatchObj, "matchId", "");
                    this.cmTBMatch.timerLeft = Int(cmTBMatchObj, "timerLeft", -10);
                    // tableRkList is optional. Each element must be an object holding sid and sc.
                    if (cmTBMatchObj["tableRkList"] != null)
                    {
                        JArray tableRkListArray = (JArray)cmTBMatchObj.GetValue("tableRkList");
                        for (int j = 0; j < tableRkListArray.Count; ++j)
                        {
                            JObject rkObj = (JObject)tableRkListArray[j];
                            CTTableMatch.RankData rkDt = new CTTableMatch.RankData();
                            rkDt.sid = Int(rkObj, "sid", 0);
                            rkDt.sc = Int(rkObj, "sc", 0);

                            this.cmTBMatch.tableRkList.Add(rkDt);
                        }
                    }
                }
            }
        }
    }
}
