/*
 * Singleton holding share state and routing share requests. The server's share info either opens
 * the boss share window or, with no boss, sends a link, video or picture share through the SDK by
 * resource type. SDK success events trigger a reward request, and a failure shows a message only
 * for one share type.
 */
using Fish;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Fish
{
    public class ShareMgr
    {
        /// <summary>
        /// Maps share event keys to their numeric share types, 0 to 11.
        /// </summary>
        public static Dictionary<string, int> shareEventType = new Dictionary<string, int>
            {
                { "", 0},
                { "cj", 1},
                { "hfs", 2},
                { "hyyq", 3},
                { "jjc", 4},
                { "hdfx", 5},
                { "hjlw", 6},
                { "dtfx", 7},
                { "fxzl", 8},
                { "dns", 9},
                { "dnsup", 10},
                { "xns", 11},
            };
        public static ShareMgr inst = new ShareMgr();
        public long gainChip;
        public List<string> shareFrom;
        public string curShareFrom;
        // mini boss的倍率
        public int miniBossMul = 50;
        public int miniCaiShen = 340;
        public int bossId;
        public int currentShareType;
        public int shareTime;
        /// <summary>
        /// The private constructor runs once, when inst is first used, and subscribes the share
        /// result events then.
        /// </summary>
        private ShareMgr()
        {
            shareFrom = new List<string>() {"invite", "daily_task", "kill_boss"};
            EventCenter.Listen("weixin_share_success_ret", this.OnEventWechatShareSuccess);
            EventCenter.Listen("fisin_fenxiang_s", this.OnEventWechatShareSuccess);
            EventCenter.Listen("weixin_share_failed_ret", OnEventWechatShareFailed);
        }

        public void OnMsgGetShareInfo(MsgGetShareInfo info)
        {
            // Any non-zero code drops the response without showing anything.
            if (info.code == 0)
            {
                if (info.bossId > 0)
                {
                    var mainview = UIPopup.Load<ShareMainView>("ui_share", "share_main", false);
                    if (mainview != null)
                    {
                        mainview.SetData(info.shareType, info.bossId, info.title, info.contents, info.url);
                    }
                }
                else
                {
                    // Anything other than html or video falls back to a picture share of
                    // beauty_share.png from persistent storage.
                    if (info.share_res_type.Equals("html"))
                    {
                        Framework4Unity.Instance.sdkInterface.shareUrl(info.shareType, info.title, info.contents, info.url);
                    }
                    else if (info.share_res_type.Equals("video"))
                    {
                        Framework4Unity.Instance.sdkInterface.shareVideo(info.shareType, info.title, info.contents, info.url);
                    }
                    else
                    {
                        Framework4Unity.Instance.sdkInterface.sharePic(info.shareType, info.title, info.contents,  Application.persistentDataPath + "/beauty_share.png");
                    }
                }
            }
        }

        void OnEventWechatShareSuccess(object msg)
        {
            // Both success events send the same reward request, with no check of the share type.
            NetSender.SendShareReward("wx_share_3d_activity");
        }

        void OnEventWechatShareFailed(object msg)
        {
            // Only a failure while currentShareType equals the value mapped to hyyq (3) is shown
            // to the user.
            if (this.currentShareType == shareEventType["hyyq"])
            {
                MessageBox.Inst.Show("分享失败,请重试~");
            }
        }
    }
}
