/*
 * Names for the newbie task events and server message keys. Other code here passes the same
 * strings as literals, so changing a value here does not change what those listeners and triggers
 * use.
 */
namespace Fish
{
    public class NewbieTaskConst
    {
        public const string EVT_NEWBIE_TASK_START = "EVT_NEWBIE_TASK_START";
        public const string EVT_ANIM_LIUGUANG_PLAY = "EVT_ANIM_LIUGUANG_PLAY"; 
        public const string EVT_NEWBIE_TASK_FINISH = "EVT_NEWBIE_TASK_FINISH";
        public const string EVT_NEWBIE_TASK_SYNC = "EVT_NEWBIE_TASK_SYNC";
        public const string EVT_SHOW_MID_TIPS = "EVT_SHOW_MID_TIPS";
        public const string EVT_NEWBIE_TASK_REWARD_GETED = "EVT_NEWBIE_TASK_REWARD_GETED";

        public const string MSG_NEWBIE_TASK_START = "newUserTaskInfo"; 
        public const string MSG_NEWBIE_TASK_REWARD_GET = "game_new_user_task_reward"; 
    }
}
