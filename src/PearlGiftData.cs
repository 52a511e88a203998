/// <summary>
/// Holds pearl gift state in one static instance, inst, as plain public mutable fields with no
/// logic. isLeft is static and readonly and is always false.
/// </summary>
public class PearlGiftData
{
    public static readonly bool isLeft = false;
    public bool isShowDock;
    public int lobbyCountDown;
    public static PearlGiftData inst = new PearlGiftData();
    public Fish.MsgPearlGiftTaskInfo msgPearlGiftTaskInfo;
    public Fish.MsgPearlGiftTaskInfo fishCreatePearl;
    public bool storeBossDrop;
    public float bossDropNum;
    public Fish.MsgPearlPresentReward msgPearlPresentReward;
    public MsgPearlBankruptGift msgPearBankruptGift;
    public MsgPearlBankruptFreeGift msgPearlBankruptFreeGift;
    public bool isOpenBankruptGift;
    public bool isNeedShowRoleMain;
}
