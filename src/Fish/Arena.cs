/*
 * Holds arena data shared across the game: room list, arena info and reward list on one instance,
 * plus static in-arena flags and score and bullet counters.
 */
using System.Collections.Generic;

namespace Fish
{
    public class Arena
    {
        public static Arena inst = new Arena();

        public List<MsgArenaList.Rooms> matchList;
        public MsgArenaInfo arenaInfo;
        public MsgArenaRewardList matchRewardInfo;
        public static bool inArena = false;
        public static int arenaTaskScore = 0;

        public bool isArenaTaskRewardEnd = false;

        public static int leftBullet = 0;
        public static int arenaScore = 0;
    }
}
