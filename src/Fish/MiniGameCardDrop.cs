/*
 * Shows a card dropping from a fish and flying to its owner. ShowCardDrop places the card at the
 * fish position, plays the drop animation, and schedules ShowCardRotate two seconds later. For the
 * local seat, the card flies to the bottom-right corner, raises the card count, fires
 * get_mini_game_data with true and destroys itself. For any other seat, it flies to that seat's
 * battery and removes itself.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class MiniGameCardDrop : MonoBehaviour
    {
        public Animator cardAni;
        private int seatId;

        // Use this for initialization
        void Start()
        {
        }

        public void ShowCardDrop(Vector2 fishPos, int sId)
        {
            this.seatId = sId;
            transform.localPosition = fishPos;
            cardAni.SetInteger("cardAniType", 2);
            // Invoke looks up the method by its name string, so renaming ShowCardRotate would stop
            // the second stage from running.
            base.Invoke("ShowCardRotate", 2f);
        }

        void ShowCardRotate()
        {
            if (seatId == Game.seatId)
            {
                Vector2 pos;
                if (Achievement.inst.isShowAchievement)
                {
                    // The target sits 140 above the bottom edge, and 130 in from the right when
                    // achievements are showing, otherwise 50.
                    pos = new Vector2(Position.halfUIWidth - 130, 140 - Position.halfUIHeight);
                }
                else
                {
                    pos = new Vector2(Position.halfUIWidth - 50, 140 - Position.halfUIHeight);
                }
                
                MiniGame.Inst.cardNum++;
                cardAni.SetInteger("cardAniType", 3);
            

                // Spawn runs the one second move and the shrink to 0.7 together, and the callback
                // runs after both finish.
                gameObject.RunAction(GAction.Sequence(
                  GAction.Spawn
                  ( 
                      GAction.MoveTo(1f, pos),
                      GAction.ScaleTo(1f, 0.7f, 0.7f, 1)            
                  ), 
                  GAction.CallFunc(()=>
                  {
                      EventCenter.Trigger("get_mini_game_data", true);
                      Destroy(gameObject);
                  })));
            }
            else
            {
                cardAni.SetInteger("cardAniType", 3);
                // Cards for other seats shrink further, to 0.3, and do not touch the local card
                // count.
                gameObject.RunAction(GAction.Sequence(
               GAction.Spawn
               (
                   GAction.MoveTo(1f, Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId))),
                   GAction.ScaleTo(1f, 0.3f, 0.3f, 1)
               ),
               GAction.RemoveSelf()));              
            }
           

        }
     
    }
}
