/*
 * Keeps a list of task title prefabs raised through EventCenter events and shows one of them at a
 * time under baseObj, with a button that cycles through the rest. Show and hide events add or
 * remove list entries, and each change runs ShowTaskInfo. ShowTaskInfo asks GetSuitTask for the
 * best title and hands it to ChangeTaskTitle, which loads the prefab and announces the swap.
 * curTask, taskIndex and the list are shared by all handlers, and taskIndex must be re-derived
 * from curTask after every list change. A global hide sets isBlocking until a reset event arrives,
 * and an active big Nian monster suppresses display and switching.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameTaskController : MonoBehaviour
    {
        /// <summary>
        /// One entry per title in list; PushTaskInfo skips duplicates, so prefabName identifies an
        /// entry and every lookup here goes by it.
        /// </summary>
        public class TaskItemInfo
        {
            public string bunldeName;
            public string prefabName;
            public int prority;
            public bool isShowed;
            public bool isRemoveing;
        }

        /// <summary>
        /// PushTaskInfo reads this with the indexer, so pushing a prefab name that is not a key
        /// throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, int> taskProrityMap = new Dictionary<string, int>()
        {
            {"newbie_reward_title", 3},
            {"title_panel", 1},
            {"pig_title", 4},
            {"newbie_task_title", 2},
        };

        List<TaskItemInfo> list = new List<TaskItemInfo>();

        public Animator anim;
        public Button btnRight;
        public GameObject baseObj;
        public GameObject tipImg;

        /// <summary>
        /// An empty string means no title is on screen; ChangeTaskTitle plays the entry animation
        /// when switching away from it.
        /// </summary>
        string curTask = "";
        /// <summary>
        /// Position of curTask in list, or -1 when curTask is not in it, as FindIndex returns.
        /// </summary>
        int taskIndex;
        /// <summary>
        /// Set by the hide-all event and cleared by the reset event; while it is set, ShowTaskInfo
        /// and OnSwapTopTitle do nothing.
        /// </summary>
        bool isBlocking;
        bool isMonsterEnd;
        List<string> finishList = new List<string>();

        public void OnBtnRight()
        {
            Audio.PlayEffect("task_switch");
            RunActionMove();
            // Unity's Invoke looks the method up by name, so renaming DelayResponse stops the
            // switch without a compile error.
            Invoke("DelayResponse", 0.5f);
        }

        /// <summary>
        /// Advances to the next title and wraps to the start. With three titles, index 2 clamps to
        /// 2, equals the old value and becomes 0. With one title the index stays 0, and
        /// ChangeTaskTitle returns because from and to match.
        /// </summary>
        void DelayResponse()
        {
            int count = list.Count;
            if (count == 0)
            { return; }
            int tmp = this.taskIndex;
            this.taskIndex = Mathf.Clamp(this.taskIndex + 1, 0, count - 1);
            if (this.taskIndex == tmp)
            {
                this.taskIndex = 0;
            }
            ChangeTask(tmp, this.taskIndex);
        }

        void RunActionMove()
        {
            var move1 = GAction.MoveBy(0.2f, new Vector2(0,-16));
            var move2 = GAction.MoveBy(0.2f, new Vector2(0, 16));
            var seqMove = GAction.Sequence(move1, move2);
            btnRight.gameObject.RunAction(seqMove);
        }

        void ChangeTask(int beforeIndex, int curIndex)
        {
            TaskItemInfo fromTask = list[beforeIndex];
            TaskItemInfo toTask = list[curIndex];
            ChangeTaskTitle(fromTask.prefabName, toTask.prefabName);
        }

        /// <summary>
        /// A title that is not in the list counts as shown, so GetSuitTask never picks an absent
        /// title through this check.
        /// </summary>
        bool isTaskShowed(string taskName)
        {
            TaskItemInfo item = list.Find(it => (it.prefabName == taskName));
            if (item == null)
            {
                return true;
            }
            return item.isShowed;
        }

        /// <summary>
        /// Picks the title to display in a fixed precedence: an unshown pig title, then a finished
        /// newbie task, then a claimable newbie reward, then the newbie task right after the pig
        /// title, then an unshown newbie task, then an unshown newbie reward, and finally the first
        /// entry. It returns "" only for an empty list.
        /// </summary>
        string GetSuitTask()
        {
            if (list.Count == 0)
            {
                return "";
            }
            for (var i = 0; i < list.Count; i++)
            {
                TaskItemInfo item = list[i];
                if (!item.isShowed && item.prefabName == "pig_title")
                {
                    return item.prefabName;
                }
            }

            if (isTaskFinish("newbie_task_title"))
            {
                return "newbie_task_title";
            }
            if (isTaskFinish("newbie_reward_title"))
            {
                return "newbie_reward_title";
            }
            if (curTask == "pig_title")
            {
                if (list.Find(it => (it.prefabName == "newbie_task_title")) != null)
                {
                    return "newbie_task_title";
                }
            }
            if (!isTaskShowed("newbie_task_title"))
            {
                return "newbie_task_title";
            }
            if (!isTaskShowed("newbie_reward_title"))
            {
                return "newbie_reward_title";
            }
            return list[0].prefabName;
        }

        bool IsBigMonsterBlocking()
        {
            if (NianMonster.inst.bigNianStat > 0)
            { return true; }
            return false;
        }

        /// <summary>
        /// Swaps the displayed title: it closes the old one by event, loads the new prefab under
        /// baseObj, records it as current and marks it shown. It returns early when nothing changes
        /// or the target is not listed.
        /// </summary>
        void ChangeTaskTitle(string from, string to)
        {
            if (from == to)
            { return; }
            // Coming from no title plays the entry animation; this runs before the toItem check,
            // so it plays even if the target is not listed.
            if (from == "")
            {
                anim.Play("game_task_title");
            }
            TaskItemInfo fromItem = list.Find(it => (it.prefabName == from));
            TaskItemInfo toItem = list.Find(it => (it.prefabName == to));
            if (toItem == null)
            { return; }
            if(fromItem != null)
            {
                EventCenter.Trigger("EVT_TASK_TITLE_CLOSE", fromItem.prefabName);
            }
            Asset.LoadPrefab(baseObj.transform, toItem.bunldeName, toItem.prefabName);
            // curTask must be set before ReIndexCurTask, which finds taskIndex by this name.
            curTask = toItem.prefabName;
            ReIndexCurTask();
            toItem.isShowed = true;
            EventCenter.Trigger("EVT_TASK_TITLE_OPEND", curTask);
        }

        void ReIndexCurTask()
        {
            taskIndex = list.FindIndex(item => item.prefabName == curTask);
        }

        /// <summary>
        /// Re-evaluates which title to show and refreshes the switch button. While the big monster
        /// is active nothing is shown, and the current title is left as it is.
        /// </summary>
        void ShowTaskInfo(bool checkMonseter = false)
        {
            if (isBlocking)
            { return; }
            if (IsBigMonsterBlocking())
            {
                isMonsterEnd = false;
                return;
            }

            RefreshBtn();

            string suitTask = GetSuitTask();
            // Empty list: clear the current title so the next one shown replays the entry
            // animation.
            if (suitTask == "")
            {
                curTask = "";
                taskIndex = 0;
                return;
            }
            ChangeTaskTitle(curTask, suitTask);
        }

        /// <summary>
        /// Only the two newbie titles can be finished; any other name, or one not in the list,
        /// gives false. The reward counts as finished when lottery draws remain and no chips are
        /// needed.
        /// </summary>
        bool isTaskFinish(string taskName)
        {
            bool result = false;
            int index = list.FindIndex(it => it.prefabName == taskName);
            if (index < 0)
            {
                return false;
            }
            switch(taskName)
            {
                case "newbie_task_title":
                    result = NewbieTaskModel.inst.taskInfo.isFinish;
                    break;
                case "newbie_reward_title":
                    if (NewbieReward.inst.leftLotteryCount <= 0)
                    {
                        return false;
                    }
                    result = NewbieReward.inst.needCostChip <= 0 ? true : false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Adds a title once; a repeated push only re-runs the display choice. The new entry goes
        /// to the end, so ShowTaskInfo may still keep the current title.
        /// </summary>
        void PushTaskInfo(string bundleName, string prefabName)
        {
            if (list.Find(itemp => itemp.prefabName == prefabName) != null)
            {
                ShowTaskInfo();
                return;
            }
            TaskItemInfo item = new TaskItemInfo();
            item.prefabName = prefabName;
            item.bunldeName = bundleName;
            item.prority = taskProrityMap[prefabName];
            list.Add(item);

            ReIndexCurTask();

            ShowTaskInfo();
        }

        void RefreshBtn()
        {
            // The switch button and its tip need at least two titles and no active big monster.
            bool suit = list.Count > 1 && !IsBigMonsterBlocking();
            btnRight.gameObject.SetActive(suit);
            tipImg.gameObject.SetActive(suit);
        }

        /// <summary>
        /// Removes a title by name; unknown names are ignored.
        /// </summary>
        void PopTask(string prefabName)
        {
            int index = list.FindIndex(item => item.prefabName == prefabName);
            if (index < 0)
            { return; }
            TaskItemInfo item = list[index];
            list.RemoveAt(index);

            RefreshBtn();

            // If the removed title was current, curTask is no longer listed and taskIndex becomes
            // -1 here.
            ReIndexCurTask();

            if (item.prefabName == curTask)
            {
                // Close is sent here because ChangeTaskTitle will not find the removed entry and
                // so cannot close it itself.
                EventCenter.Trigger("EVT_TASK_TITLE_CLOSE", prefabName);
                ShowTaskInfo(false);
            }
            else
            {
                taskIndex = list.FindIndex(item => item.prefabName == curTask);
            }
        }

        // 监听此事件打开任务UI
        void OnShowTopTitle(object[] arr)
        {
            if (Game.isNewbiePlayer)
            { return; }
            if (arr.Length == 0)
            { return; }
            // Expects the bundle name at index 0 and the prefab name at index 1. Newbie players
            // get no titles, and the newbie task title is left out while the free-guide task UI is
            // valid.
            string bundleName = (string)arr[0];
            string prefabName = (string)arr[1];
            if(FreeGuideMgr.IsValidNewTaskUI() && prefabName == "newbie_task_title")
            { return; }
            PushTaskInfo(bundleName, prefabName);
        }

        // 监听此事件关闭任务询ui
        void OnHideTopTitle(object[] arr)
        {
            if (arr.Length == 0)
            { return; }
            string bundleName = (string)arr[0];
            string prefabName = (string)arr[1];
            PopTask(prefabName);
        }

        /// <summary>
        /// Handles the finish event by jumping straight to the named title. It does nothing when
        /// the current title is itself finished, which keeps that title on screen, or when display
        /// is blocked.
        /// </summary>
        void OnSwapTopTitle(object[] arr)
        {
            if (arr.Length == 0)
            { return; }
            string bundleName = (string)arr[0];
            string prefabName = (string)arr[1];
            
            if (isTaskFinish(curTask))
            {
                return;
            }
            if (isBlocking || IsBigMonsterBlocking())
            {
                return;
            }
            ChangeTaskTitle(curTask, prefabName);
        }

        /// <summary>
        /// Re-raises the finish event for the newbie reward title under the same conditions
        /// isTaskFinish uses, so OnSwapTopTitle brings it forward once it becomes claimable.
        /// </summary>
        void OnShowNewbieRewardTitile(object[] arr)
        {
            if (NewbieReward.inst.leftLotteryCount <= 0)
            {
                return;
            }
            if (NewbieReward.inst.needCostChip > 0)
            {
                return;
            }
            EventCenter.Trigger("EVT_TASK_TITLE_FINISH", NewbieReward.inst.GetPrefabPlatform(), "newbie_reward_title");
        }

        // 隐藏所有场景中的使命
        void OnHideAllTitle(object[] arr)
        {
            // Closes every listed title but keeps the entries, so the reset event can show them
            // again.
            for (var i = 0; i < list.Count; i++)
            {
                TaskItemInfo item = list[i];
                EventCenter.Trigger("EVT_TASK_TITLE_CLOSE", item.prefabName);
            }
            // Clearing curTask makes the next shown title replay the entry animation.
            curTask = "";
            isBlocking = true;
            btnRight.gameObject.SetActive(false);
            tipImg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Lifts the block and shows titles again; pushing the first entry, which is already
        /// listed, only runs ShowTaskInfo again.
        /// </summary>
        void OnAllTitleReset(object[] arr)
        {
            isBlocking = false;
            isMonsterEnd = true;
            if (list.Count == 0)
            { return; }

            RefreshBtn();
            var item = list[0];
            taskIndex = 0;
            PushTaskInfo(item.bunldeName, item.prefabName);
        }

        /// <summary>
        /// Marks the newbie task as being removed without taking it out of the list. It hides the
        /// switch button unless at least two entries not being removed remain: with the newbie task
        /// and one other title the count is 1, so the button hides.
        /// </summary>
        void OnRewardGeted(object[] arr)
        {
            TaskItemInfo item = list.Find(it => (it.prefabName == "newbie_task_title"));
            if (item == null)
            { return; }
            item.isRemoveing = true;
            int cnt = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].isRemoveing)
                { cnt++; }
            }
            btnRight.gameObject.SetActive(cnt > 1);
            tipImg.gameObject.SetActive(cnt > 1);
        }

        void OnHideGoldPigTile(object[] arr)
        {
            // Turns the pig event into a hide of pig_title, which OnHideTopTitle handles with
            // PopTask while this object is enabled.
            EventCenter.Trigger("EVT_TASK_TITLE_HIDE", "ui_golden_pig", "pig_title");
        }

        /// <summary>
        /// Listeners are added here and removed in OnDisable in the same handler pairs, so each
        /// handler runs only while this object is enabled.
        /// </summary>
        void OnEnable()
        {
            RefreshBtn();
            EventCenter.Listen("EVT_TASK_TITLE_SHOW", OnShowTopTitle);
            EventCenter.Listen("EVT_TASK_TITLE_HIDE", OnHideTopTitle);
            EventCenter.Listen("EVT_TASK_TITLE_FINISH", OnSwapTopTitle);
            EventCenter.Listen("EVT_TASK_TITLE_ALL_HIDE", OnHideAllTitle);
            EventCenter.Listen("EVT_TASK_TITLE_ALL_RESET", OnAllTitleReset);
            EventCenter.Listen("newbie_reward_change", OnShowNewbieRewardTitile);
            EventCenter.Listen("EVT_NEWBIE_TASK_REWARD_GETED", OnRewardGeted);
            EventCenter.Listen("pig_hide_title", OnHideGoldPigTile);
        }

        void OnDisable()
        {
            EventCenter.Ignore("EVT_TASK_TITLE_SHOW", OnShowTopTitle);
            EventCenter.Ignore("EVT_TASK_TITLE_HIDE", OnHideTopTitle);
            EventCenter.Ignore("EVT_TASK_TITLE_FINISH", OnSwapTopTitle);
            EventCenter.Ignore("EVT_TASK_TITLE_ALL_HIDE", OnHideAllTitle);
            EventCenter.Ignore("EVT_TASK_TITLE_ALL_RESET", OnAllTitleReset);
            EventCenter.Ignore("newbie_reward_change", OnShowNewbieRewardTitile);
            EventCenter.Ignore("EVT_NEWBIE_TASK_REWARD_GETED", OnRewardGeted);
            EventCenter.Ignore("pig_hide_title", OnHideGoldPigTile);

            // Clearing the list means titles must be pushed again after the object is re-enabled.
            finishList.Clear();
            list.Clear();
        }
    }
}
