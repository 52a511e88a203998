/*
 * Shows the current newbie task in the game HUD, reading everything from the shared
 * NewbieTaskModel singleton: reward icon and count, goal icon, localized name and a progress bar.
 * OnEnable subscribes to event-center events. Start and each sync event call RefreshUI, which lays
 * out the icons, schedules skill tips, marks target fish and then runs ProcessJindutiao. When
 * progress reaches the total, the bar marks the task finished and schedules the glow and the
 * reward prompt. The reward event drops the items, then after 3.5 seconds hides this title and
 * pops the task from the model. If the title is disabled first, OnDisable pops it instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

namespace Fish {
    /// <summary>
    /// ListenEvent and IgnoreEvent come from GameTaskBaseTitle and are paired in OnEnable and
    /// OnDisable.
    /// </summary>
    public class NewbieTaskTitle : GameTaskBaseTitle {
        public Image goalFish;
        public Image goalSkill;
        public Image rewardIcon;
        public Text rewardCount;
        public TextMeshProUGUI taskName;
        /// <summary>
        /// Glow turned on 0.7 seconds after completion; OnAnimLiuguangPlay hides it again while the
        /// task is unfinished.
        /// </summary>
        public GameObject liuguang;
        public GameObject complete;
        public Image jindutiao;
        public GameObject jinduguang;
        public Text jinduShuoming;
        public GameObject panel;
        public GameObject staticCompleteImg;
        public GameObject tipsAnim;
        public GameObject tipsNode;
        public GameObject lockTips;  //!< 锁定技能指引
        public GameObject freezeTips;  //!< 冰冻技能指引

        NewbieTaskModel model; //!< 任务数据模型

        /// <summary>
        /// Set by ProcessJindutiao when current reaches total. It gates the glow-hiding handler and
        /// the retried reward prompt after fire tips close.
        /// </summary>
        bool isTaskFinish = false;
        /// <summary>
        /// DelayGetReward shows nothing while this is false; it is set from the room id on enable
        /// and flipped by the fire-tip open and close events.
        /// </summary>
        bool canShowFinishANim = false;
        bool isFirstEnter = false; //!< 是否第一次进入界面

        /// <summary>
        /// DelaySwapTitle sets this after popping the task, so a later OnDisable does not pop the
        /// model's task a second time.
        /// </summary>
        bool clickedGetButton = false; //!< 领取奖励时弹出对话框

        /// <summary>
        /// Start runs after the first OnEnable, so the event listeners are already registered
        /// before the first refresh.
        /// </summary>
        void Start() {
            model = NewbieTaskModel.inst;
            RefreshUI();
        }

        /// <summary>
        /// Rebuilds the view from model.taskInfo. It is called on start and on every sync event, so
        /// its Invoke calls can be scheduled more than once.
        /// </summary>
        void RefreshUI() {
            rewardIcon.sprite = Asset.LoadSprite("atlas_icon", model.taskInfo.rewardIcon);
            string rewardIconName = model.taskInfo.rewardIcon;
            // The gold reward icon is drawn at scale 0.4, and every other reward icon at 0.25.
            if (rewardIconName == "icon_gold") {
                rewardIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            } else {
                rewardIcon.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            }
            // An empty taskIcon hides both goal images. Names starting with "icon_" use the skill
            // image from the icon atlas; any other name uses the fish image from the newbie-task
            // atlas at native size.
            if (model.taskInfo.taskIcon != "") {
                if (model.taskInfo.taskIcon.StartsWith("icon_")) {
                    if (model.taskInfo.taskIcon == "icon_gold") {
                        goalSkill.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    } else {
                        goalSkill.transform.localScale = new Vector3(0.23f, 0.23f, 0.23f);
                    }
                    goalSkill.sprite = Asset.LoadSprite("atlas_icon", model.taskInfo.taskIcon);
                    goalSkill.gameObject.SetActive(true);
                } else {
                    goalSkill.gameObject.SetActive(false);
                    goalFish.sprite = Asset.LoadSprite("atlas_newbie_task", model.taskInfo.taskIcon);
                    goalFish.SetNativeSize();
                }
                // Only one goal image stays active: the fish image shows exactly when the skill
                // image was turned off above.
                goalFish.gameObject.SetActive(!goalSkill.gameObject.activeSelf);
            } else {
                goalFish.gameObject.SetActive(false);
                goalSkill.gameObject.SetActive(false);
            }
            rewardCount.text = "x" + model.taskInfo.rewardCount;
            taskName.text = Config.Str(model.taskInfo.taskName);
            // Tips are scheduled only for an unfinished lock or freeze task with zero progress,
            // matched on the raw task-name key before localization. They appear after 10 seconds
            // unless the matching skill event cancels them.
            if (!model.taskInfo.isFinish) {
                if (model.taskInfo.current == 0) {
                    switch (model.taskInfo.taskName) {
                    case "使用锁定": {
                            Invoke("DelayShowLockTips", 10.0f);
                            break;
                        }
                    case "使用冰冻": {
                            Invoke("DelayShowFreezeTips", 10.0f);
                            break;
                        }
                    }
                }
            }

            // Unfinished tasks with a known goal icon highlight their fish. Unknown icons give an
            // empty list and leave any existing marks untouched.
            if (!model.taskInfo.isFinish) {
                List<int> fishIdList = GetFishIdByTaskInfo();
                if (fishIdList.Count > 0) {
                    GameView.inst.SetTargetMark(fishIdList);
                }
            }

            ProcessJindutiao();
        }

        void CheckCanShowLockTips() {
            NetSender.SendTableMsg("table_call2", "new_user_task_info");
        }

        void DelayShowLockTips() {
            lockTips.gameObject.SetActive(true);
        }

        /// <summary>
        /// Uses the model's canProcess flag, so the call may also hide the tip rather than show it.
        /// </summary>
        void DelayShowFreezeTips() {
            freezeTips.gameObject.SetActive(model.taskInfo.canProcess);
        }

        /// <summary>
        /// Maps the goal icon name to fixed fish ids, one or two per known icon, and returns an
        /// empty list for any other name. NewbieTaskTitleFree holds the same table.
        /// </summary>
        List<int> GetFishIdByTaskInfo() {
            List<int> fishIdList = new List<int>();
            switch (model.taskInfo.taskIcon) {
            case "newbie_task_hammer": {
                    fishIdList.Add(1403);
                    fishIdList.Add(1408);
                    break;
                }
            case "newbie_task_bit_carb": {
                    fishIdList.Add(1401);
                    fishIdList.Add(1406);
                    break;
                }
            case "newbie_task_bomb": {
                    fishIdList.Add(1402);
                    fishIdList.Add(1407);
                    break;
                }
            case "newbie_task_mermaid": {
                    fishIdList.Add(1502);
                    break;
                }
            case "newbie_task_shake": {
                    fishIdList.Add(1504);
                    break;
                }
            case "newbie_task_crocodile": {
                    fishIdList.Add(1503);
                    break;
                }
            case "newbie_task_lantern": {
                    fishIdList.Add(1505);
                    break;
                }
            }
            return fishIdList;
        }

        /// <summary>
        /// arr[0] is cast to an int seat id; events for other seats are ignored. Both the pending
        /// tip and any pending CheckCanShowLockTips call are cancelled.
        /// </summary>
        void OnEventSetLock(params object[] arr) {
            int seat_id = (int)arr[0];
            if (seat_id != Game.seatId) { return; }
            CancelInvoke("DelayShowLockTips");
            CancelInvoke("CheckCanShowLockTips");
            lockTips.gameObject.SetActive(false);
        }

        public void OnEventFreeze(params object[] arr) {
            int seat_id = (int)arr[0];
            if (seat_id != Game.seatId) { return; }
            CancelInvoke("DelayShowFreezeTips");
            freezeTips.gameObject.SetActive(false);
        }

        void OnEnable() {
            isFirstEnter = true;
            clickedGetButton = false;
            // The finish animation is allowed only when the room id is at least 280020000; the
            // fire-tip events can change this later.
            canShowFinishANim = (Game.roomId >= 2_80020000);

            model = NewbieTaskModel.inst;

            // Base-class listeners are added first, then this title's own; OnDisable removes the
            // same set.
            ListenEvent();
            EventCenter.Listen("EVT_ANIM_LIUGUANG_PLAY", OnAnimLiuguangPlay);
            EventCenter.Listen("EVT_NEWBIE_TASK_SYNC", SyncTask);
            EventCenter.Listen("EVT_NEWBIE_TASK_REWARD_GETED", OnRewardGeted);
            EventCenter.Listen("set_lock_stat", OnEventSetLock);
            EventCenter.Listen("evt_freeze", OnEventFreeze);
            EventCenter.Listen("EVT_FIRE_TIPS_OPEN", OnFireTipsOpen);
            EventCenter.Listen("EVT_FIRE_TIPS_CLOSE", OnFireTipsClose);
        }

        void OnDisable() {
            EventCenter.Ignore("EVT_ANIM_LIUGUANG_PLAY", OnAnimLiuguangPlay);
            EventCenter.Ignore("EVT_NEWBIE_TASK_REWARD_GETED", OnRewardGeted);
            EventCenter.Ignore("EVT_NEWBIE_TASK_SYNC", SyncTask);
            EventCenter.Ignore("set_lock_stat", OnEventSetLock);
            EventCenter.Ignore("evt_freeze", OnEventFreeze);
            EventCenter.Ignore("EVT_FIRE_TIPS_OPEN", OnFireTipsOpen);
            EventCenter.Ignore("EVT_FIRE_TIPS_CLOSE", OnFireTipsClose);

            tipsAnim.gameObject.SetActive(false);
            // Drops the current task from the model when the title goes away before the reward
            // flow has popped it.
            if (!clickedGetButton) {
                model.PopCurTaskInfo();
            }
            IgnoreEvent();
        }

        /// <summary>
        /// While fire tips are open, the reward prompt is hidden and DelayGetReward is blocked.
        /// </summary>
        void OnFireTipsOpen(object[] arr) {
            canShowFinishANim = false;
            tipsAnim.gameObject.SetActive(false);
        }

        void OnFireTipsClose(object[] arr) {
            canShowFinishANim = true;
            // A finished task retries the reward prompt half a second after the fire tips close.
            if (isTaskFinish) {
                Invoke("DelayGetReward", 0.5f);
            }
        }

        void SyncTask(object[] arr) {
            RefreshUI();
        }

        /// <summary>
        /// Builds one drop item from the reward name and count and plays the matching sound. It
        /// then triggers EVT_DROP_IN_GAME with the list and a point 100 units below half the UI
        /// height, packed into one object array.
        /// </summary>
        void DropItems() {
            List<MsgCommonItem> itemList = new List<MsgCommonItem>();
            int id = 0;
            switch (model.taskInfo.rewardName) {
            case "user:chip": {
                    id = (int)MSG_COMMON_ITEM_ID.CHIP;
                    Audio.PlayEffect("get_coins");
                    break;
                }
            case "user:diamond": {
                    id = (int)MSG_COMMON_ITEM_ID.DIAMOND;
                    break;
                }
            case "item:13101": {
                    if (model.taskInfo.rewardCount > 1) {
                        Audio.PlayEffect("get_item_lock_multi");
                    } else {
                        Audio.PlayEffect("get_item_lock_single");
                    }
                    // Splitting on ":1" drops the prefix and the first digit: "item:13101" gives
                    // ["item", "3101"], so id is 3101. A name without ":1" leaves one element, and
                    // indexing [1] throws.
                    id = int.Parse(model.taskInfo.rewardName.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                    break;
                }
            case "item:13102": {
                    if (model.taskInfo.rewardCount > 1) {
                        Audio.PlayEffect("get_item_ice_multi");
                    } else {
                        Audio.PlayEffect("get_item_ice_single");
                    }
                    id = int.Parse(model.taskInfo.rewardName.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                    break;
                }
            default: {
                    if (model.taskInfo.rewardCount > 1) {
                        Audio.PlayEffect("get_items_multi");
                    } else {
                        Audio.PlayEffect("get_item_single");
                    }
                    id = int.Parse(model.taskInfo.rewardName.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                    break;
                }
            }
            MsgCommonItem newItem = new MsgCommonItem(id, model.taskInfo.rewardCount);
            itemList.Add(newItem);
            var arr = new object[] { itemList, new Vector2(0, Position.halfUIHeight - 100) };
            EventCenter.Trigger("EVT_DROP_IN_GAME", arr);
        }

        /// <summary>
        /// Hides the panel and drops the reward at once; the title swap waits 3.5 seconds.
        /// </summary>
        void OnRewardGeted(object[] arr) {
            panel.gameObject.SetActive(false);
            DropItems();
            Invoke("DelaySwapTitle", 3.5f);
        }

        /// <summary>
        /// The hide event names the "ui_game" view and the "newbie_task_title" node. The flag is
        /// set before popping so any OnDisable after this point skips its own pop.
        /// </summary>
        void DelaySwapTitle() {
            EventCenter.Trigger("EVT_TASK_TITLE_HIDE", "ui_game", "newbie_task_title");
            clickedGetButton = true;
            model.PopCurTaskInfo();
        }

        void OnAnimLiuguangPlay(object[] arr) {
            // Finished tasks keep the glow that DelayShowLiuguang turned on.
            if (isTaskFinish) { return; }
            //! 防止入场动画reload时liuguang动画一闪而过
            liuguang.gameObject.SetActive(false);
        }

        /// <summary>
        /// The label uses current clamped to [0, total], and values of 100000 or more are
        /// abbreviated by Utils.AbbrWan. For example, current 7 and total 5 clamp to "5/5".
        /// </summary>
        void ProcessJindutiao() {
            int current = (int)model.taskInfo.current;
            int total = (int)model.taskInfo.total;
            current = Mathf.Clamp(current, 0, total);
            string currentStr = "" + (int)current;
            string totalStr = "" + (int)total;
            if (current >= 100000) {
                currentStr = Utils.AbbrWan(current);
            }
            if (total >= 100000) {
                totalStr = Utils.AbbrWan(total);
            }
            jinduShuoming.text = currentStr + "/" + totalStr;
            jindutiao.fillAmount = (float)(model.taskInfo.current / model.taskInfo.total);
            //!< 当前进度
            jinduguang.gameObject.SetActive(true);
            // The bar glow slides to x = 104 × fill over 0.2 seconds, then hides; a fill of 0.5
            // moves it to x 52.
            jinduguang.gameObject.RunAction(GAction.Sequence(
                GAction.MoveTo(0.2f, new Vector3(104 * jindutiao.fillAmount, 3, 0)),
                GAction.CallFunc(() => {
                    jinduguang.gameObject.SetActive(false);
                })
            ));
            if (current >= total) {
                isTaskFinish = true;

                // isShowed splits the first completion from later refreshes. The first plays the
                // seal sound and the complete animation; later ones show only the static stamp.
                staticCompleteImg.gameObject.SetActive(model.taskInfo.isShowed);

                List<int> fishIdList = GetFishIdByTaskInfo();
                if (fishIdList.Count > 0) {
                    GameView.inst.ClearTargetMark();
                }
                if (!model.taskInfo.isShowed) {
                    Audio.PlayEffect("mission_complete_seal");
                }
                complete.gameObject.SetActive(!model.taskInfo.isShowed);
                model.taskInfo.isShowed = true;
                Invoke("DelayShowLiuguang", 0.7f); //!< 收益动画播完再播亮光
                // The reward prompt appears after 5 seconds unless OnBtnGetReward cancels it, and
                // it still needs canShowFinishANim.
                Invoke("DelayGetReward", 5.0f);
            } else {
                isTaskFinish = false;
            }
        }

        void DelayShowLiuguang() {
            liuguang.SetActive(true);
            tipsNode.SetActive(true);
        }

        void DelayGetReward() {
            if (!canShowFinishANim) { return; }
            tipsAnim.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clicks are ignored until the model reports isFinish, which is separate from the
        /// progress-based isTaskFinish.
        /// </summary>
        public void OnBtnGetReward() {
            if (!model.taskInfo.isFinish) { return; }
            Audio.PlayEffect("get_click");
            CancelInvoke("DelayGetReward");
            model.ReqGetReward();
        }
    }
}
