/*
 * Opens the SDK help screen in mode "1" for players with super_vip above 0, or with super_vip of
 * -1 and VIP level 3 or higher, and in mode "0" otherwise.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    //爱丽莎指导按钮
    public class BtnHelp : MonoBehaviour
    {
        public void OnBtnHelp()
        {
            // A super_vip of 0, or below -1, gives mode "0" regardless of VIP level.
            if ((Me.super_vip > 0) || ((Me.super_vip == -1) && (Me.vipLevel >= 3)))
            {
                //弹出爱丽莎助手AI界面ID == 1
                Framework4Unity.Instance.sdkInterface.ShowElva("1", Me.vipLevel);
            }
            else
            {
                //弹出爱丽莎助手AI界面ID == 0
                Framework4Unity.Instance.sdkInterface.ShowElva("0", Me.vipLevel);
            }
        }
    }
}
