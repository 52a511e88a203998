/*
 * Slot machine popup for one seat's golden pig draw, holding three reels, a coin display and a
 * light. SetSeatId passes the seat on to every reel. When game_pig_slot_end fires, it asks the
 * title to hide. For the local player's seat it then plays the hide animation, possibly after a
 * win animation. Slots for other seats are destroyed after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigSlot : MonoBehaviour
    {
        public Animator animator;

        public GoldenPigSlotMovie slotMovie1;
    
        public GoldenPigSlotMovie slotMovie2;

        public GoldenPigSlotMovie slotMovie3;

        public GoldenPigSlotCoin slotCoin;

        public GoldenPigLight slotLight;

        public int seatId;

        public void SetSeatId(int id)
        {
            seatId = id;

            slotMovie1.SetSeatId(seatId);
            slotMovie2.SetSeatId(seatId);
            slotMovie3.SetSeatId(seatId);
        }
    
        void OnEnable()
        {
            EventCenter.Listen("game_pig_slot_end", OnEventShowGoldenPigSlotEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("game_pig_slot_end", OnEventShowGoldenPigSlotEnd);
        }

        public void SetAnimationType(int aniType)
        {
            animator.SetInteger("aniType", aniType);
        }


        public void ShowLight(int type)
        {
            slotLight.SetAnimator(type);
        }
    
        private void OnEventShowGoldenPigSlotEnd(params object[] arr)
        {
            EventCenter.Trigger("pig_hide_title");
            if (seatId == Game.seatId)
            {
                // A doubled score or a 1 among the reel results plays animation 2 first and delays
                // the hide by five seconds; otherwise the hide starts at once.
                if (GoldenPig.inst.slotScoreDouble == 2 || GoldenPig.inst.slotList.Contains(1))
                {
                    animator.SetInteger("aniType",2);
                    Invoke("ForSlotHide", 5f);
                }
                else
                {
                    ForSlotHide();
                }
            }
            else
            {
                Destroy(gameObject, 4f);
            }
        }

        private void ForSlotHide()
        {
            animator.SetInteger("aniType", 3);
            Destroy(gameObject, 5f);
        }
    }
}
