/*
 * Item-id constants for property categories, each aliasing an ItemDef value.
 */
namespace Fish
{
    // HandlerPlayerProperty.RegisterPropertyEvent 的道具类别
    public class PropertyType
    {
        public const int DIAMOND = ItemDef.Diamond;
        // 救济金领到的金币
        public const int GET_BY_BENEFIT = ItemDef.Gold;
    }
}
