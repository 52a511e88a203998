/*
 * Shows one arena player's score and bullet count beside that player's cannon. Init stores the
 * player, turns its seat into a relative seat, places the panel and seeds both counters from the
 * player info. The event handlers read playerInfo, so they expect Init to have run first. While
 * enabled, sync events overwrite score or bullets when the seat matches. A fire broadcast for that
 * seat takes one bullet, and a screen-size change re-places the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 比赛人物属性,炮台上方,炮塔旁
    /// </summary>
    public class ArenaPlayerProperties : MonoBehaviour
    {
        public Text Text_Score;
        public Text Text_Bullet;
        
        private PlayerInfo playerInfo;
        private int relativeSeat;
        private Vector2 panelPos;
        /// <summary>
        /// Current counts as last shown; kept in step with the labels by every handler below.
        /// </summary>
        public int curBullet;
        public int curScore;
        void OnEnable()
        {
            EventCenter.Listen("arena_sync_score", OnEventSyncScore);
            EventCenter.Listen("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Listen("ARENA_SUB_BULLET", OnEventFireBroadcast);
            EventCenter.Listen("screen_size_changed", OnScreenSizeChanged);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_sync_score", OnEventSyncScore);
            EventCenter.Ignore("arena_sync_bullet", OnEventSyncBullet);
            EventCenter.Ignore("ARENA_SUB_BULLET", OnEventFireBroadcast);
            EventCenter.Ignore("screen_size_changed", OnScreenSizeChanged);
        }

        public void Init(PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;
            relativeSeat = Position.GetRelativeSeat(_playerInfo.seatId);
            // Must follow the relativeSeat assignment, because the position is computed from it.
            OnScreenSizeChanged();
            curScore = _playerInfo.score;
            curBullet = _playerInfo.leftBullet;
            Text_Score.text = curScore.ToString();
            Text_Bullet.text = curBullet.ToString();
        }
        
        /// <summary>
        /// Recomputes the UI position for the stored relative seat, so the panel follows the cannon
        /// after a resolution change.
        /// </summary>
        public void OnScreenSizeChanged(params object[] args)
        {
            panelPos = Position.GetPropertyPositionUI(relativeSeat);
            transform.localPosition = panelPos;
        }

        private void OnEventFireBroadcast(params object[] args)
        {
            // args[0] must be a boxed int seat id; events for other seats are ignored.
            int seatId = (int) args[0];
            if (seatId == playerInfo.seatId)
            {
                curBullet--;
                // Clamps at zero so extra fire broadcasts cannot show a negative count.
                if (curBullet < 0)
                {
                    curBullet = 0;
                }
                Text_Bullet.text = curBullet.ToString();
            }
        }

        private void OnEventSyncScore(params object[] args)
        {
            int seatId = (int) args[0];
            int score = (int) args[1];
            if (seatId == playerInfo.seatId)
            {
                // Server value replaces the local count outright; no delta is applied.
                curScore = score;
               
                Text_Score.text = score.ToString();
            }
        }

        private void OnEventSyncBullet(params object[] args)
        {
            int seatId = (int) args[0];
            int bullet = (int) args[1];
            if (seatId == playerInfo.seatId)
            {
                // Overwrites any local decrements made by fire broadcasts with the synced figure.
                curBullet = bullet;
                Text_Bullet.text = bullet.ToString();
            }
        }
    }
}
