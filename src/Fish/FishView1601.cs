/*
 * Snow beast view that reacts to big_monster_update_hp while enabled. It shows the damage and
 * remaining hp at the fish's UI position and stacks several particle, flash and screen shake
 * effects there. Die acts only on path death, where it replays the run animation.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Fish
{
    /// <summary>
    /// 雪兽
    /// </summary>
    public class FishView1601 : FishView
    {
        void OnEnable()
        {
            EventCenter.Listen("big_monster_update_hp", OnEvtUpdateHp);
        }

        void OnDisable()
        {
            EventCenter.Ignore("big_monster_update_hp", OnEvtUpdateHp);
        }

        void OnEvtUpdateHp(object[] arr)
        {
            // Payload slot 0 is not read here. Slots 1 and 2 must hold boxed long values, for hp
            // and damage, or the casts throw.
            var damage = (long)arr[2];
            var hp = (long)arr[1];
            var pos = GameView.inst.GetFishPosUI(fishId);
                GameEffect.inst.BeastLoseHp(pos, damage, hp);
                GameEffect.inst.Star_Particle_Big(pos, 1.5f);
                GameEffect.inst.Smoke_Particle(pos, 2.5f);
                GameEffect.inst.Explode_Flash(pos, 2.5f);
                GameEffect.inst.ScreenShake_3();
                GameEffect.inst.Firework_Particle(pos, 1.3f);
                GameEffect.inst.Firework_Blue(pos, 1.3f);
        }

     
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            if (reason == 1)
                animatorBone.Play("run");
        }
    }
}
