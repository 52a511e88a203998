/*
 * WingInfo holds one wing's id, expiry in seconds and state. Wing keeps the server's available
 * ids, builds per-wing info from expiry and state maps, records the dressed wing id from dress
 * responses or game 28 data, and answers questions about expiry, state and active perks.
 * InitWingsInfo must follow SetAvailableWingIds, because only listed ids get entries. Each perk
 * property is true only when its wing has state 2 and an expiry later than Utils.GetTimeStamp().
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class WingInfo
    {
        public int wingId;  // 翅膀 ID，如 3901
        public long expireTime;  // 过期时间 秒
        public int state;  // 启用状态 0:未装备 1:装备 2:穿戴并享受特权
        public WingInfo(int id, long exp, int st)
        {
            wingId = id;
            expireTime = exp;
            state = st;
        }
    }

    //不要删除作用在Excel配置表里
    public class Wing
    {
        public static Wing inst = new Wing();

        //--------------------------------------------------
        //服务器配置的当前可上的所有翅膀
        public int maxWingId = 3999;

        private List<int> availableWingIds = new List<int>();

        // 玩家自己拥有的翅膀
        private Dictionary<int, WingInfo> _wings = new Dictionary<int, WingInfo>();

        /// <summary>
        /// The list reference is stored as given, and GetAllWingIds returns that same list.
        /// </summary>
        public void SetAvailableWingIds(List<int> windIds)
        {
            this.availableWingIds = windIds;
        }

        /// <summary>
        /// Rebuilds from scratch. Listed ids missing from a map get expiry 0 and state 0, and ids
        /// that appear only in the maps are ignored. A repeated id in the available list makes Add
        /// throw.
        /// </summary>
        public void InitWingsInfo(Dictionary<int, long> expires, Dictionary<int, int> states)
        {
            this._wings.Clear();
            for (int i = 0; i < this.availableWingIds.Count; ++i)
            {
                int wingId = this.availableWingIds[i];
                long exp = expires.TryGetValue(wingId, out long e) ? e : 0;
                int st = states.TryGetValue(wingId, out int s) ? s : 0;
                WingInfo w = new WingInfo(wingId, exp, st);
                this._wings.Add(wingId, w);
                UnityEngine.Debug.Log("_wings.Add(wingId, w):" + wingId);
            }
        }

        /// <summary>
        /// Ids without an entry are ignored, so state can only change for wings created by
        /// InitWingsInfo.
        /// </summary>
        public void SetWingState(int wingId, int state)
        {
            if (_wings.ContainsKey(wingId))
            {
                _wings[wingId].state = state;
            }
        }

        public List<int> GetAllWingIds()
        {
            return availableWingIds;
        }

        public void SetWingDress(MsgWingDress msg)
        {
            // On code 0 the dressed id is msg.wingId modulo 10000, so 13902 becomes 3902. Any
            // other code clears the id to 0, and the event reports 0 for that user.
            if (msg.code == 0)
            {
                SetDressedWingId(msg.wingId % 10000);
                EventCenter.Trigger("wing_dress", msg.userId, (msg.wingId % 10000));
            }
            else
            {
                SetDressedWingId(0);
                EventCenter.Trigger("wing_dress", msg.userId, 0);
            }
        }

        private int _curWingId;

        /// <summary>
        /// 存储穿戴翅膀数据
        /// </summary>
        /// <param name="id"></param>
        private void SetDressedWingId(int id)
        {
            _curWingId = id;
        }

        /// <summary>
        /// 存储穿戴翅膀数据
        /// </summary>
        public int dressedWingId
        {
            get => _curWingId;
            // Setting goes through SetDressedWingId, the same path used by dress responses.
            set { SetDressedWingId(value); }
        }

        /// <summary>
        /// 获取穿戴翅膀数据
        /// </summary>
        /// <param name="gameData"></param>
        public void SetDressWingId(MsgGameData gameData)
        {
            // Only game 28 data carries the dressed wing; the offset is stripped the same way as
            // in SetWingDress.
            if (gameData.gameId == 28)
            {
                inst.dressedWingId = gameData.gdata.dressWing % 10000;
            }
        }

        public bool InEffect(int wingId)
        {
            if (!_wings.ContainsKey(wingId)) return false;
            // The expiry must be strictly later than now; unknown ids are never in effect.
            return _wings[wingId].expireTime > Utils.GetTimeStamp();
        }

        public int GetLeftTime(int wingId)
        {
            if (!_wings.ContainsKey(wingId)) return 0;
            // Returns 0 for unknown ids and a negative value once expired; for example, an expiry
            // of 1000 checked at 940 returns 60.
            return (int)(_wings[wingId].expireTime - Utils.GetTimeStamp());
        }

        public WingInfo GetWing(int wingId)
        {
            if (!_wings.ContainsKey(wingId)) return null;
            return _wings[wingId];
        }

        public int GetWingState(int wingId)
        {
            if (!_wings.ContainsKey(wingId)) return 0;
            return _wings[wingId].state;
        }

        /// <summary>
        /// 炮台时长延长生效中
        /// </summary>
        public bool prolong
        {
            get
            {
                // Uses the same wing and test as immune, so the two properties always agree.
                if (!_wings.ContainsKey(3901) || _wings[3901].state != 2) return false;
                return _wings[3901].expireTime > Utils.GetTimeStamp();
            }
        }

        /// <summary>
        /// 免疫火漿冻结效果生效中
        /// </summary>
        public bool immune
        {
            get
            {
                if (!_wings.ContainsKey(3901) || _wings[3901].state != 2) return false;
                return _wings[3901].expireTime > Utils.GetTimeStamp();
            }
        }

        /// <summary>
        /// 速度提升生效中
        /// </summary>
        public bool speedUp
        {
            get
            {
                // Tied to wing 3902.
                if (!_wings.ContainsKey(3902) || _wings[3902].state != 2) return false;
                return _wings[3902].expireTime > Utils.GetTimeStamp();
            }
        }

        /// <summary>
        /// 目标锁定生效中
        /// </summary>
        public bool autoLock
        {
            get
            {
                // Tied to wing 3903.
                if (!_wings.ContainsKey(3903) || _wings[3903].state != 2) return false;
                return _wings[3903].expireTime > Utils.GetTimeStamp();
            }
        }

        /// <summary>
        /// 发射几率提升生效中
        /// </summary>
        public bool furyUp
        {
            get
            {
                // Tied to wing 3904.
                if (!_wings.ContainsKey(3904) || _wings[3904].state != 2) return false;
                return _wings[3904].expireTime > Utils.GetTimeStamp();
            }
        }

        /// <summary>
        /// Returns a uniform scale on all three axes; unlisted ids keep the default 1, and 3906
        /// gives (1.4, 1.4, 1.4).
        /// </summary>
        public Vector3 GetWingScale(int wingId)
        {
            float scale = 1;
            switch (wingId)
            {
                case 3901:
                case 3902:
                case 3903:
                case 3904:
                case 3905:
                    //3901, 3902, 3903, 3904, 3905 - left-right 1 up-down 1
                    scale = 1;
                    break;
                case 3906:
                    //3906 - left-right 1.4 up-down 1.4
                    scale = 1.4f;
                    break;
                case 3907:
                    //3907 - 1.0   1.0
                    scale = 1f;
                    break;
                case 3908:
                    //3908 -1.4   1.4
                    scale = 1.4f;
                    break;
                case 3909:
                    //3909 - left-right 1.1  up-down 1.1
                    scale = 1.1f;
                    break;
                case 3910:
                    //3910 -1.2   1.2
                    scale = 1.2f;
                    break;
                case 3911:
                    //3911 - 1.2  1.2
                    scale = 1.2f;
                    break;
                case 3912:
                    //3912 - 1.4  1.4
                    scale = 1.4f;
                    break;
                case 3913:
                    //3913 - left-right 1.2  up-down 1.2
                    scale = 1.2f;
                    break;
                case 3914:
                    //3914 -1.2   1.2
                    scale = 1.2f;
                    break;
            }
            return new Vector3(scale, scale, scale);
        }
    }
}
