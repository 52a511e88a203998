/*
 * Handles the local player's collected mini-game card. When the start event names the local seat,
 * it slides root to the top-left corner, holds it there, and then raises the mermaid or chest
 * event based on MiniGame.Inst.cardId before hiding the mini-game button. The animator's
 * cardAniType parameter selects the card animation for each card type.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Fish
{
    //集卡界面
    public class MiniGameCard : MonoBehaviour
    {
        public Animator cardAni;
        public GameObject root;
        public GameObject miniGame;

        private void OnEnable()
        {
            EventCenter.Listen("start_mini_game", OnEventStartMiniGame);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("start_mini_game", OnEventStartMiniGame);
        }

        void OnEventStartMiniGame(object[] arr)
        {
            // arr[0] is the seat and arr[1] the card type; events for other seats are ignored
            // here.
            int seatId = (int)arr[0];
            int type = (int)arr[1];
            if (seatId != Game.seatId)
            {
                return;
            }
            Vector2 pos;
            // The target sits 180 below the top edge, and 130 in from the left when achievements
            // are showing, otherwise 50.
            if (Achievement.inst.isShowAchievement)
            {
                pos = new Vector2(-Position.halfUIWidth + 130, Position.halfUIHeight - 180);
            }
            else
            {
                pos = new Vector2(-Position.halfUIWidth + 50, Position.halfUIHeight - 180);
            }
     
            GAction moveTo = GAction.MoveTo(0.5f, pos);
            GAction delay = GAction.DelayTime(1.5f);
            GAction callBack = GAction.CallFunc(OnAniEnd);
            // A 0.5 second move, a 1.5 second hold, then OnAniEnd: about two seconds in all.
            GAction seq = GAction.Sequence(moveTo, delay, callBack);
            root.RunAction(seq);
            if (type == 8101)
            {
                cardAni.SetInteger("cardAniType", 4);
            }
            else if (type == 8201)
            {
                cardAni.SetInteger("cardAniType", 5);
            }
        }

        void OnAniEnd()
        {
            // Reads the card id from MiniGame.Inst rather than from the event. Any other id only
            // hides the button.
            if(MiniGame.Inst.cardId == 8101)
            {
                EventCenter.Trigger("start_mermain_game");
            }
            else if(MiniGame.Inst.cardId == 8201)
            {
                EventCenter.Trigger("start_open_chest");
            }
            EventCenter.Trigger("hide_mini_game_btn");
        }

        //集卡游戏按钮
        public void OnBtnCard()
        {
            NetSender.StartMiniGame();
            // Lowers the local count as soon as the request is sent, without waiting for a reply.
            MiniGame.Inst.cardNum--;
        }

        //设置卡片动画
        public void SetCardAnimate(int aniType)
        {
            cardAni.SetInteger("cardAniType", aniType);
        }
    }
}
