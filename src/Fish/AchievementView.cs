/*
 * Keeps the shared Achievement.inst data in step with server messages and drives the achievement
 * window. An info message stores the lists and then opens the window with a reset selection,
 * rebuilds it when listType is 3, or refreshes the existing main rows. An unlock for the main
 * achievement on show sets listType to 3 and asks for the info again, so that reply takes the
 * rebuild path. Reward replies with code 0 are passed on as an event. Hiding destroys the window,
 * so the next info message reopens it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 游戏内成就: 收到成就信息时打开或刷新成就主界面, 转发领奖结果
    public class AchievementView : MonoBehaviour
    {
        private GameObject mainObj;

        void OnEnable()
        {
            NetCenter.Listen("game_get_achievement_info", OnMsgAchievementInfo);
            NetCenter.Listen("game_get_achievement_reward", OnMsgAchievementReward);
            NetCenter.Listen("game_get_achievement_detail", OnMsgAchievementUnlock);
            NetCenter.Listen("game_achievement_open", OnMsgAchievementOpen);
            EventCenter.Listen("hide_achievement_main", OnEvtHideMain);
        }

        void OnDisable()
        {
            NetCenter.Ignore("game_get_achievement_info", OnMsgAchievementInfo);
            NetCenter.Ignore("game_get_achievement_reward", OnMsgAchievementReward);
            NetCenter.Ignore("game_get_achievement_detail", OnMsgAchievementUnlock);
            NetCenter.Ignore("game_achievement_open", OnMsgAchievementOpen);
            EventCenter.Ignore("hide_achievement_main", OnEvtHideMain);
        }

        private void OnMsgAchievementInfo(object obj)
        {
            var msg = (MsgAchievementInfo)obj;
            var data = Achievement.inst;
            // The main list is replaced only when the message carries one; otherwise the stored
            // list is kept.
            if (msg.achieveMains != null)
            {
                data.achieveMains = msg.achieveMains;
            }
            // A message whose main_id the lookup cannot find is dropped before anything else is
            // written.
            if (data.achieveMains == null || data.GetAchieveMainDataIndex(msg.main_id) < 0)
            {
                return;
            }
            data.main_id = msg.main_id;
            // A null sub list becomes an empty one, so achieveSubs is not null after an accepted
            // message.
            data.achieveSubs = msg.achieveSubs ?? new List<MsgAchievementInfo.AchieveSub>();
            data.mainAchieveDetails = msg.mainAchieveDetails;
            data.achieveDetailsDict = msg.detailsDict;
            if (mainObj != null && data.listType == 0 && data.legend != null && msg.legend != null)
            {
                msg.legend.process = data.legend.process;   // 领奖后的成就点由主界面的动画累加
            }
            data.legend = msg.legend;

            var main = mainObj == null ? null : mainObj.GetComponent<AchievementMain>();
            // No window yet: the selection is reset to the main list unfolded with no sub chosen
            // before the window loads.
            if (mainObj == null)
            {
                data.sub_id = 0;
                data.isMainUnfold = true;
                data.isSubUnfold = false;
                mainObj = UIPopup.Load("ui_achievement", "achievement_main", true);
            }
            else if (main == null)
            {
                // A window object without an AchievementMain component is left as it is.
                return;
            }
            else if (data.listType == 3)
            {
                // If the kept sub_id has no entry in the new details, the selection falls back to
                // 0.
                if (!data.achieveDetailsDict.ContainsKey(data.sub_id))
                {
                    data.sub_id = 0;
                }
                main.ShowMainView();
            }
            else
            {
                // Other list types only refresh rows already built, matched by main_id; entries
                // missing from mainItemDic are skipped and no new rows are made.
                for (int i = 0; i < data.achieveMains.Count; i++)
                {
                    AchievementMainItem item;
                    if (main.mainScroll.mainItemDic.TryGetValue(data.achieveMains[i].main_id, out item))
                    {
                        item.SetData(i);
                    }
                }
            }
        }

        private void OnMsgAchievementReward(object obj)
        {
            var msg = (MsgAchievementReward)obj;
            if (msg.code != 0)
            {
                return;
            }
            // Listeners always get a reward list, empty if the message had none; a nonzero code
            // raises nothing.
            EventCenter.Trigger("get_achievement_reward", msg.rewards ?? new List<MsgGiftItem>(), msg.achieveDetail, msg.curAchievementId, msg.addAchievementPoint);
        }

        // 有成就达成: 主界面打开时重新拉取当前列表
        private void OnMsgAchievementUnlock(object obj)
        {
            var msg = (MsgAchievementUnlock)obj;
            if (mainObj != null && msg.main_id == Achievement.inst.main_id)
            {
                // listType 3 sends the info reply down the ShowMainView path.
                Achievement.inst.listType = 3;
                NetSender.SendGetAchievementInfo(Achievement.inst.main_id, 0, Achievement.inst.sub_id);
            }
        }

        private void OnMsgAchievementOpen(object obj)
        {
            EventCenter.Trigger("show_achievement_btn");
        }

        private void OnEvtHideMain(params object[] arr)
        {
            if (mainObj != null)
            {
                // Clearing mainObj lets the next info message open a fresh window with a reset
                // selection.
                Destroy(mainObj);
                mainObj = null;
            }
        }
    }
}
