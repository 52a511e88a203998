/*
 * Shared holder for dole data: the latest update message, the gift to buy, the lottery result and
 * a display type.
 */
using UnityEngine;

namespace Fish
{
    public class DoleData
    {
        public static DoleData inst = new DoleData();
        public MsgDoleUpdate info;
        public MsgDoleUpdate.GiftInfo buyGift;
        public MsgDoleLottery win;
        public int showType;
    }
}
