/*
 * Holds the newbie task state received from the server in a lazily created singleton whose first
 * access registers the network listeners. A task info message fills taskInfo, queues new task ids
 * and calls SetTaskState. SetTaskState raises the mid-tips event once per task, and when progress
 * reaches the target it dequeues the id and raises the title finish event for the newbie task
 * title. A reward message copies the reward into taskInfo and raises the reward-got event that the
 * title controller handles. isFirstEnter and each task's isShowded2 together keep the mid tips
 * from repeating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class NewbieTaskModel : MsgBase
    {
		public class NewbieTaskItem
        {
			public int taskId;
			public string taskName;
			public string taskIcon;
			public float total;
			public float current;
			public string rewardIcon;
			public string rewardName;
			public int rewardCount;
			public bool isFinish;
			public bool isShowed;
			public bool isShowded2;
            public bool canProcess;
		}

		public enum NewbieTaskState
        {
			TASK_UNKNOWN = 0,
			TASK_START = 1,
			TASK_IN_PROGRESS = 2,
			TASK_FINISH = 3,
		}

		public NewbieTaskModel.NewbieTaskState taskState;
		public int ErrorCode = 0;

		public NewbieTaskItem taskInfo = new NewbieTaskItem();
		private bool isFirstEnter = true;

		List<NewbieTaskItem> taskList = new List<NewbieTaskItem>();

		Queue<int> taskQueue = new Queue<int>();
		public bool hasNextTask;

		private static NewbieTaskModel _inst;
		/// <summary>
		/// Init runs only on the first access, so the listeners are registered once per created
		/// instance.
		/// </summary>
		public static NewbieTaskModel inst
        {
			get
            {
				if (_inst == null)
				{
					_inst = new NewbieTaskModel();
					_inst.Init();
				}
				return _inst;
			}
		}

		void Init()
        {
			NetCenter.Listen("newUserTaskInfo", OnMsgTaskStart);
			NetCenter.Listen("game_new_user_task_reward", OnMsgRewardGet);
			this.isFirstEnter = true;
			hasNextTask = false;
		}

		int lastTaskId;
		/// <summary>
		/// Resets session state so the next task message counts as a first entry; the network
		/// listeners stay registered and taskInfo keeps its last values.
		/// </summary>
		public void Release()
        {
			this.isFirstEnter = true;
			hasNextTask = false;
			lastTaskId = 0;
			taskList.Clear();
			taskQueue.Clear();
		}

        #region net begin
		private void OnMsgTaskStart(object obj)
        {
			JObject message = (JObject)obj;
			JObject result = (JObject)message.GetValue("result");
			// A non-zero code ends the newbie task flow and skips parsing.
			ErrorCode = Int(result, "code", 0);
			if (ErrorCode != 0)
			{
				EventCenter.Trigger("EVT_NEWBIE_TASK_FINISH");
				return;
			}
			JObject taskInfo = (JObject)result.GetValue("new_user_task_info");
			this.taskInfo.taskName = String(taskInfo, "target", "");
			this.taskInfo.taskId = Int(taskInfo, "missionId", 0);
			// Counts arrive as ints and are stored as floats, which SetTaskState compares.
			this.taskInfo.total = Int(taskInfo, "number", 0);
			this.taskInfo.current = Int(taskInfo, "progress", 0);
			this.taskInfo.taskIcon = String(taskInfo, "target_icon", "");
			this.taskInfo.isFinish = Int(taskInfo, "isFinish", 0) == 1;
			this.taskInfo.canProcess = Bool(result, "new_user_task_can_show", false);
            // An already rewarded task updates only the fields above and skips the reward, queue
            // and state handling.
            if (Int(taskInfo, "isRewarded", 0) == 1)
            {
                return;
            }
            JArray rewardArray = (JArray)taskInfo.GetValue("reward");
            // Each reward entry overwrites the previous one, so only the last entry's count and
            // name are kept.
            for (int i = 0; i < rewardArray.Count; i++)
            {
                var reward = (JObject)rewardArray[i];
                this.taskInfo.rewardCount = Int(reward, "count", 0);
                this.taskInfo.rewardName = String(reward, "name", "");
            }
            this.taskInfo.rewardIcon = String(taskInfo, "reward_icon", "");
            // A task id is queued once; a new id resets both shown flags so its mid tips can show
            // again.
            if (!taskQueue.Contains(this.taskInfo.taskId))
            {
                taskQueue.Enqueue(this.taskInfo.taskId);
                this.taskInfo.isShowded2 = false;
                this.taskInfo.isShowed = false;
                if (isFirstEnter)
                {
                    SetTaskState();
                }
            }
            // With at most one queued task that has already shown its tips, progress is re-checked
            // on every message: once current reaches total, SetTaskState dequeues the id and
            // raises the finish event.
            if (taskQueue.Count < 2 && this.taskInfo.isShowded2)
            {
                SetTaskState();
                return;
            }
            if (FreeGuideMgr.IsValidNewTaskUI())
            {
                SetTaskState();
            }
		}

		/// <summary>
		/// Non-zero codes are dropped without any event; as with task info, the last reward entry
		/// wins.
		/// </summary>
		private void OnMsgRewardGet(object obj)
        {
			JObject message = (JObject)obj;
			JObject result = (JObject)message.GetValue("result");
			int rt = Int(result, "code", 0);
			if (rt != 0)
			{
				return;
			}

			JArray rewardArray = (JArray)result.GetValue("reward");
			for (int i = 0; i < rewardArray.Count; i++)
			{
				var reward = (JObject)rewardArray[i];
				this.taskInfo.rewardCount = Int(reward, "count", 0);
				this.taskInfo.rewardName = String(reward, "name", "");
			}
			EventCenter.Trigger("EVT_NEWBIE_TASK_REWARD_GETED");
		}
        #endregion

        /// <summary>
        /// Re-runs SetTaskState for the queued task; does nothing when the queue is empty.
        /// </summary>
        public void PopCurTaskInfo()
        {
			if (taskQueue.Count == 0)
			{
				return;
			}
			SetTaskState();
		}


        /// <summary>
        /// The first call in a session always raises the mid tips; later calls raise them only for
        /// a task whose tips were not yet shown.
        /// </summary>
        void SetTaskState()
        {
			if (isFirstEnter)
			{
				isFirstEnter = false;
				this.taskInfo.isShowded2 = true;
				EventCenter.Trigger("EVT_SHOW_MID_TIPS");
			}
			else if(!this.taskInfo.isShowded2)
            {
				this.taskInfo.isShowded2 = true;
				EventCenter.Trigger("EVT_SHOW_MID_TIPS");
			}

			// Completion test: with total 5, current 5 finishes; a total of 0 also counts as
			// finished because 0 >= 0.
			if (taskInfo.current >= taskInfo.total)
            {
				if(taskQueue.Count>0)
                {
					taskQueue.Dequeue();
				}
				EventCenter.Trigger("EVT_TASK_TITLE_FINISH", "ui_game", "newbie_task_title");
			}

			// Sync is raised on every call, finished or not.
			EventCenter.Trigger("EVT_NEWBIE_TASK_SYNC");
		}

		public void ReqGetReward()
        {
			NetSender.SendTableMsg("table_call2", "new_user_task_reward");
		}
	}
}
