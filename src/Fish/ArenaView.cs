/*
 * Table overlay for arena matches: it switches itself off outside an arena, loads the score and
 * bullet prefabs, and turns server messages into local events. Update watches Arena.leftBullet and
 * loads the out-of-bullets prompt on the frame the count drops from positive to zero. A match
 * result raises arena_end and opens the ArenaEnd popup.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 竞技比赛的牌桌界面: 积分与剩余子弹, 限时任务标题, 子弹耗尽提示, 比赛结算
    /// </summary>
    public class ArenaView : MonoBehaviour
    {
        private int lastLeftBullet;

        void Start()
        {
            if (!Arena.inArena)
            {
                // Disabling runs OnDisable, so the listeners added in OnEnable are removed outside
                // arenas.
                enabled = false;
                return;
            }
            Asset.LoadPrefab(transform, "ui_arena", "arena_game");
            Asset.LoadPrefab(transform, "ui_arena", "arena_score_left");
            // Starting from the current count keeps Update from showing the prompt on the first
            // frame.
            lastLeftBullet = Arena.leftBullet;
        }

        void OnEnable()
        {
            NetCenter.Listen("fire_broadcast", OnMsgFireBroadcast);
            NetCenter.Listen("tlmt_task_start", OnMsgTaskStart);
            NetCenter.Listen("tlmt_task_finish", OnMsgTaskFinish);
            NetCenter.Listen("match_result", OnMsgMatchResult);
        }

        void OnDisable()
        {
            NetCenter.Ignore("fire_broadcast", OnMsgFireBroadcast);
            NetCenter.Ignore("tlmt_task_start", OnMsgTaskStart);
            NetCenter.Ignore("tlmt_task_finish", OnMsgTaskFinish);
            NetCenter.Ignore("match_result", OnMsgMatchResult);
        }

        void Update()
        {
            // Edge check: the prompt loads once per drop to zero; if bullets come back and run out
            // again it loads again.
            if (lastLeftBullet > 0 && Arena.leftBullet == 0)
            {
                Asset.LoadPrefab(transform, "ui_arena", "arena_bullet_use_up");
            }
            lastLeftBullet = Arena.leftBullet;
        }

        // 别人开炮, 他的剩余子弹减一
        void OnMsgFireBroadcast(object obj)
        {
            var msg = (MsgFireBroadcast)obj;
            // Own shots are left out, so the decrement event only goes out for other seats.
            if (msg.seatId != Game.seatId)
            {
                EventCenter.Trigger("ARENA_SUB_BULLET", msg.seatId);
            }
        }

        void OnMsgTaskStart(object obj)
        {
            EventCenter.Trigger("arena_show_title");
        }

        // 限时任务完成, 加分
        void OnMsgTaskFinish(object obj)
        {
            var msg = (MsgArenaTlmtTask)obj;
            // The score is stored and passed on; a task start raises the same title event with no
            // score.
            Arena.arenaTaskScore = msg.score;
            EventCenter.Trigger("arena_show_title", msg.score);
        }

        void OnMsgMatchResult(object obj)
        {
            var msg = (MsgArenaMatchResult)obj;
            EventCenter.Trigger("arena_end");
            var end = UIPopup.Load<ArenaEnd>("ui_arena", "arena_end");
            if (end != null)
            {
                end.InitData(msg);
            }
        }
    }
}
