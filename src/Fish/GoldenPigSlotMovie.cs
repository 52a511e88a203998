/*
 * Drives one reel of the pig slot. Start waits 1.5 seconds, then the reel spins for 1.5, 2.5 or
 * 3.5 seconds by slotTag, so the reels stop in the order 0, 1, 2. On stopping, each reel shows its
 * result icon and neighbours from the singleton's slotList. Reel 2 then raises game_pig_slot_end,
 * which the slot, coin display and view listen for.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigSlotMovie : MonoBehaviour
    {
        public int slotTag;

        public Animator ani;

        public Image icon1;

        public Image icon2;

        public Image icon3;

        private int seatId;
        
        void Start()
        {
            Invoke("StartMovie", 1.5f);
        }

        public void SetSeatId(int id)
        {
            seatId = id;
        }

        public void StartMovie()
        {
            switch (slotTag)
            {
                case 0:
                    ani.SetInteger("aniType", 1);
                    // Only reel 0 plays the spin sound, and only for the local player's seat.
                    if (seatId == Game.seatId)
                    {
                        Audio.PlayEffect("golden_pig_slot");
                    }
                    Invoke("OnSlotEnd", 1.5f);
                    break;
                case 1:
                    ani.SetInteger("aniType", 1);
                    Invoke("OnSlotEnd", 2.5f);
                    break;
                case 2:
                    ani.SetInteger("aniType", 1);
                    Invoke("OnSlotEnd", 3.5f);
                    break;
            }
        }

        private void OnSlotEnd()
        {
            ReSetReward();
            if (slotTag == 2)
            {
                ani.SetInteger("aniType", 2);
                // A doubled score or a 1 in the results delays the end event by one second.
                if (GoldenPig.inst.slotScoreDouble == 2 || GoldenPig.inst.slotList.Contains(1))
                {
                    Invoke("DelayForEnd", 1.0f);
                }
                else
                {
                    DelayForEnd();
                }
            }
            else
            {
                ani.SetInteger("aniType", 2);
            }
        }

        private void ReSetReward()
        {
            if (GoldenPig.inst.slotList != null)
            {
                // Any list length other than three leaves the icons unchanged.
                if (GoldenPig.inst.slotList.Count != 3)
                {
                    return;
                }

                var index = GoldenPig.inst.slotList[slotTag];
                icon1.sprite = Asset.LoadSprite("atlas_golden_pig", GoldenPig.inst.rewardRes[index]);
                // Result values wrap within 1 to 6: for 1 the previous icon is 6, for 6 the next
                // is 1, and for 4 they are 3 and 5.
                var preIndex = (index - 1 == 0) ? 6 : index - 1;
                var nextIndex = (index + 1 == 7) ? 1 : index + 1;
                
                icon2.sprite = Asset.LoadSprite("atlas_golden_pig", GoldenPig.inst.rewardRes[preIndex]);
                icon3.sprite = Asset.LoadSprite("atlas_golden_pig", GoldenPig.inst.rewardRes[nextIndex]);
            }
        }

        private void DelayForEnd()
        {
            EventCenter.Trigger("game_pig_slot_end");
        }
    }
}
