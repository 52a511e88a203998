/*
 * Marks another player's seat while that player is in a mini-game. It is placed at the seat's
 * swing position and destroys itself when a mini_game_end or player_leave event carries its seat.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Fish
{
    //其他玩家集卡游戏标志
    public class MiniGameLogo : MonoBehaviour
    {
        public int seatId;
        // Use this for initialization
        void Start()
        {
            // seatId must be set before this runs. MiniGameView assigns it right after loading the
            // prefab, before Start.
            gameObject.transform.localPosition = Position.GetSwingPositionUI(Position.GetRelativeSeat(this.seatId));
        }

        private void OnEnable()
        {
            EventCenter.Listen("mini_game_end", OnEventMiniGameOver);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("mini_game_end", OnEventMiniGameOver);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        void OnEventMiniGameOver(object[] arr)
        {
            // Both events carry the seat as their second element.
            int seatId = (int)arr[1];
            if (seatId == this.seatId)
            {
                Destroy(gameObject);
            }

        }
        void OnEventPlayerLeave(object[] arr)
        {          
            int sid = (int)arr[1];
            if(sid == this.seatId)
            {
                Destroy(gameObject);
            }
        }
    }
}
