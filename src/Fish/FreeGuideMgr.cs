/*
 * Counts the player's shots to unlock feature docks step by step. The singleton subscribes at
 * construction. game_data for game id 28 loads each feature's required shot count. player_fire
 * events for the local user outside single mode raise a count kept in PlayerPrefs per user. When
 * the count reaches a requirement exactly, the feature gets a first-unlock mark and an event
 * fires; docks query IsUnlockGameModule and consume that mark.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 免费功能引导: 新手开炮到一定次数后逐个解锁功能按钮(新手任务、成就、赛季、自动开炮...),
    // 解锁时发 evt_show_free_guide, 按钮第一次出现时播放飞入动画(RemoveAndCheckFirstUnlock)
    // 各功能需要的开炮次数来自 game_data 的 room_user_guide_steps, 没有配置的功能一直可用
    public class FreeGuideMgr
    {
        public static FreeGuideMgr inst = new FreeGuideMgr();

        private Dictionary<string, int> unlockFireCount = new Dictionary<string, int>();
        private HashSet<string> firstUnlocks = new HashSet<string>();
        private int fireCount;
        private bool isFreeGuide;
        private bool achievementOpen;

        private FreeGuideMgr()
        {
            // Both listeners are registered when inst is first created, and nothing here removes
            // them.
            NetCenter.Listen("game_data", OnMsgGameData);
            EventCenter.Listen("player_fire", OnEventPlayerFire);
        }

        private string FireCountKey
        {
            get { return "free_guide_fire_count_" + Me.userId; }
        }

        private void OnMsgGameData(object obj)
        {
            MsgGameData msg = (MsgGameData)obj;
            if (msg.gameId != 28)
            {
                return;
            }
            MsgGameData.GData gd = msg.gdata;
            achievementOpen = gd.achievement_open;
            unlockFireCount["DockFreeNewbieTask"] = gd.DockFreeNewbieTaskFireCount;
            unlockFireCount["DockFreePearlGift"] = gd.DockFreePearlGiftFireCount;
            unlockFireCount["DockFreeAchievement"] = gd.DockFreeAchievementFireCount;
            unlockFireCount["DockFreeSeason"] = gd.DockFreeSeasonFireCount;
            unlockFireCount["DockFreeAutoFire"] = gd.DockFreeAutoFireFireCount;
            // Guide mode is on when any feature needs at least one shot; all zeros turn it off.
            isFreeGuide = false;
            foreach (int count in unlockFireCount.Values)
            {
                isFreeGuide |= count > 0;
            }
            // The saved count is reloaded on every game_data, so progress carries across restarts
            // for each user id.
            fireCount = PlayerPrefs.GetInt(FireCountKey, 0);
        }

        private void OnEventPlayerFire(object[] arr)
        {
            // Only the local player's shots count, with arr[0] compared as a user id.
            if (!isFreeGuide || Game.isSingleMode || arr.Length == 0 || Convert.ToInt64(arr[0]) != Me.userId)
            {
                return;
            }
            fireCount++;
            PlayerPrefs.SetInt(FireCountKey, fireCount);
            foreach (KeyValuePair<string, int> pair in unlockFireCount)
            {
                // Equality rather than >= fires each unlock once, on the shot that reaches it. A
                // requirement of 0 never fires, and IsUnlockGameModule already treats it as
                // unlocked.
                if (pair.Value == fireCount)
                {
                    firstUnlocks.Add(pair.Key);
                    EventCenter.Trigger("evt_show_free_guide", pair.Key);
                }
            }
        }

        // 功能是否已解锁
        public bool IsUnlockGameModule(string name)
        {
            int count;
            // Features missing from the table count as unlocked. With a requirement of 20, 19
            // shots is locked and 20 is unlocked.
            return !unlockFireCount.TryGetValue(name, out count) || fireCount >= count;
        }

        // 功能刚解锁且还没播过解锁动画时返回 true(只返回一次)
        public bool RemoveAndCheckFirstUnlock(string name)
        {
            // Consumes the mark set in OnEventPlayerFire; unlocks from earlier sessions were never
            // marked, so they return false.
            return firstUnlocks.Remove(name);
        }

        // 是否使用免费引导版的新手任务界面
        public static bool IsValidNewTaskUI()
        {
            return inst.isFreeGuide;
        }

        public static bool IsValidAchievement()
        {
            return inst.achievementOpen;
        }

        public static bool IsValidMoneyGift()
        {
            return NewbieReward.isShowNewbieTask;
        }

        // 解锁动画期间挡住全屏点击
        public static void ShowGuideMask(float duration)
        {
            // Prefers the top popup layer so the mask also covers popups, and falls back to the
            // canvas.
            Transform root = UI.popTop != null ? UI.popTop : UI.canvas;
            if (root == null)
            {
                return;
            }
            GameObject mask = new GameObject("free_guide_mask");
            // A fully transparent Image still catches raycasts, which is what blocks the clicks.
            mask.AddComponent<Image>().color = new Color(0, 0, 0, 0);
            RectTransform rt = (RectTransform)mask.transform;
            rt.SetParent(root, false);
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            // Full anchors with zero offsets stretch the mask over the whole parent.
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.zero;
            // Destroying the mask after duration seconds ends the blocking.
            UnityEngine.Object.Destroy(mask, duration);
        }
    }
}
