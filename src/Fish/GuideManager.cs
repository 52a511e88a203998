/*
 * Tracks the player's guide state from server messages. The constructor subscribes to both
 * messages, so the listeners exist from the first access of inst. game_data decides whether the
 * forced guide is needed and may set the current step; step messages then move it forward.
 */
using UnityEngine;

namespace Fish
{
    // 新手引导: 当前引导步骤(单机新手关的 ct_guide id), 服务器 game_commit_user_guide_mission 推进;
    // game_data 里服务器说不需要(或已快进)新手引导时, 新玩家不进强制新手关
    public class GuideManager
    {
        public static GuideManager inst = new GuideManager();

        public int guideStepId;
        private bool needForceGuide;

        private GuideManager()
        {
            NetCenter.Listen("game_data", OnMsgGameData);
            NetCenter.Listen("game_commit_user_guide_mission", OnMsgGuideStep);
            // 免费引导要在登录时收到 game_data, 跟新手引导一起建立
            FreeGuideMgr.IsValidNewTaskUI();
        }

        private void OnMsgGameData(object obj)
        {
            MsgGameData msg = (MsgGameData)obj;
            // Messages whose gameId is not 28 leave the state unchanged.
            if (msg.gameId != 28)
            {
                return;
            }
            MsgGameData.GData gd = msg.gdata;
            // Any one of the three need flags asks for the guide, but fast-forward overrides all
            // of them.
            needForceGuide = (gd.isNeedNewUserGuide || gd.is_need_new_user_guide != 0 || gd.is_need_new_user_guide_v3 != 0) && !gd.is_user_guide_fast_forward;
            // A step of zero or less keeps the previous value.
            if (gd.userGuideStep > 0)
            {
                guideStepId = gd.userGuideStep;
            }
        }

        private void OnMsgGuideStep(object obj)
        {
            MsgGuideStep msg = (MsgGuideStep)obj;
            if (msg.next_mission_id > 0)
            {
                guideStepId = msg.next_mission_id;
            }
        }

        public bool IsSkipForceGuide()
        {
            // Before any game_data arrives, needForceGuide is false, so this reports true.
            return !needForceGuide;
        }
    }
}
