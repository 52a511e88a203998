/*
 * Handles the catch event for a boss, but only when arr[3] names this fish. It records the seat,
 * weapon and box. Type 3 plays the shake, gold explosion and shout, ends the boss music and opens
 * the settle box; any other type destroys the boss.
 */
using UnityEngine;


namespace Fish
{
    /// <summary>
    /// 狮子
    /// </summary>
    public class GameEffectFish1601 : GameEffectBossBase
    {
        protected override void OnEventCatchBoss(params object[] arr)
        {
            if ((int) arr[3] != fishId) return;
            int type = (int)arr[0];
            seatId = (int) arr[1];
            catchWeaponId = (int) arr[5];
            // Shorter event arrays carry no box id, so it falls back to 0.
            if (arr.Length > 11)
            {
                boxId = (int) arr[11];
            } else
            {
                boxId = 0;
            }

            if (type == 3)
            {
                BossShake();
                GameEffect.inst.GoldBigExplode(fishView, 1);
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
                EventCenter.Trigger("special_game_music_end", "bg_boss_coming");
                GameEffectSettleBox.GetSettleBox(boxId,0);
                
            }
            else
            {
                Destroy(gameObject);            //销毁自己
            }
        }
    }
}
