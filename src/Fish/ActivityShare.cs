/*
 * Share panel for the 3D activity. Start passes a share image URL to Utils.HttpImgPngToNative. The
 * share button sends the share info with the first shareFrom entry and reports the notify event.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

// 3D系列活动_分享界面
namespace Fish
{
    public class ActivityShare : ActivityBase
    {
        public void OnBtnShare()
        {
            NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[0], 0);
            NetSender.ReportNotify("wx_share_3d_activity");
        }

        void Start()
        {
            Utils.HttpImgPngToNative("https://cdn.example/u3d/web/share/fish_share.jpg");
        }
    }
}
