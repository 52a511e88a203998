/*
 * Shared string keys for task title events sent through EventCenter, and title names that
 * GameTaskBaseTitle matches against GameObject names; each event constant's value equals its own
 * identifier.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 游戏目前活动常量
    /// </summary>
	public class GameTaskConst
    {
        //事件：任务
        public const string EVT_TASK_TITLE_SHOW = "EVT_TASK_TITLE_SHOW";
        public const string EVT_TASK_TITLE_HIDE = "EVT_TASK_TITLE_HIDE";
        //事件：任务完成
        public const string EVT_TASK_TITLE_FINISH = "EVT_TASK_TITLE_FINISH";
        //事件：关闭title
        public const string EVT_TASK_TITLE_CLOSE = "EVT_TASK_TITLE_CLOSE";
        //事件：任务open
        public const string EVT_TASK_TITLE_OPEND = "EVT_TASK_TITLE_OPEND";

        //事件：隐藏所有title
        public const string EVT_TASK_TITLE_ALL_HIDE = "EVT_TASK_TITLE_ALL_HIDE";
        //事件：开启标题都会执行该事件，以便重置其他标题
        public const string EVT_TASK_TITLE_ALL_RESET = "EVT_TASK_TITLE_ALL_RESET";

        /// <summary>
        /// Because GameTaskBaseTitle also matches by substring, a close event carrying a title name
        /// closes any object whose name contains it.
        /// </summary>
        public const string TITLE_NAME_NEWBIE_TASK = "newbie_task_title";
        // 新手任务奖励
        public const string TITLE_NAME_NEWBIE_REWARD = "newbie_reward_title";

        public const string TITLE_NAME_GOLD_PIG = "pig_title";
    }
}
