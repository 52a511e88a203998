
/*
 * Plain data holders for item messages: MsgCommonItem pairs an item id with a count and gain,
 * MsgGiftItem also registers a property event when constructed and keeps its id, and
 * MsgArtifactAddition pairs an item id with a ratio.
 */
namespace Fish
{
    [HotFix]
    public class MsgCommonItem
    {
        public int itemId;
        public int itemCount;
        public int gain;

        public MsgCommonItem()
        {
            
        }
        public MsgCommonItem(int id, int count)
        {
            itemId = id;
            itemCount = count;
        }
    }

    [HotFix]
    public class MsgGiftItem
    {
        public int _id;
        public int _count;
        public int _evtId; // 模拟资产变更
        
        public MsgGiftItem(int id, int count, int evtId = -1)
        {
            _id = id;
            _count = count;
            _evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40f, count, id);
        }
    }

    public class MsgArtifactAddition
    {
        public int itemId;
        public int ratio;
    }
}
