/*
 * A shared instance caches room descriptions from the server room list. Init rebuilds the
 * dictionary keyed by room id with localized scene names, and GetRoomInfo looks up one entry,
 * returning null for unknown ids.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    //不要删除作用在Excel配置表里
    public class RoomList
    {
        public static RoomList inst = new RoomList();

        //--------------------------------------------------

        //快速开始是否自动进常规
        public bool autoQuickStart;

        public class RoomInfo
        {
            public int roomId;
            public string roomName;
            public int minGold;
            public int minWeapon;
        }

        private Dictionary<int, RoomInfo> dict = new Dictionary<int, RoomInfo>();

        public void Init(MsgRoomList msg)
        {
            // The previous list is dropped entirely, so rooms missing from the new message
            // disappear.
            dict.Clear();
            for (int i = 0, iMax = msg.rooms.Count; i < iMax; ++i)
            {
                MsgRoomList.Room room = msg.rooms[i];
                RoomInfo roomInfo = new RoomInfo();
                roomInfo.roomId = room.rid;
                roomInfo.roomName = Config.Str(room.sceneName);
                roomInfo.minGold = room.min_chip;
                roomInfo.minWeapon = room.gLv;
                // Dictionary.Add throws on a repeated rid, leaving only the rooms added before it.
                dict.Add(roomInfo.roomId, roomInfo);
            }
        }

        public RoomInfo GetRoomInfo(int roomId)
        {
            if (dict.ContainsKey(roomId))
            {
                return dict[roomId];
            }
            else
            {
                return null;
            }
        }
    }
}
