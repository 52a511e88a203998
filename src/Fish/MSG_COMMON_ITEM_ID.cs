namespace Fish
{
    // 服务器消息里 MsgCommonItem 的道具 id
    public enum MSG_COMMON_ITEM_ID
    {
        /// <summary>
        /// Values alias ItemId, so casting between the two enums keeps the same number.
        /// </summary>
        CHIP = ItemId.COIN,
        DIAMOND = ItemId.DIAMOND,
    }
}
