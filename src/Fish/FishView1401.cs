/*
 * Death and hit handling for a fish with an extra weapon part and a drill animator. Escaped
 * destroys it at once. HitCrit sets "state" to 1 on both animators, schedules destruction after 3
 * s and plays the death sound. Hits flash only bone and weapon, skipping the base renderer loop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1401 : FishView
    {
        public GameObject weaponSmr;
        public Animator dirllAni;

        /// <summary>
        /// The base Die is not called, so HitKill and any other reason do nothing here.
        /// </summary>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case (int)DieReason.Escaped:
                {
                        Destroy(this.gameObject);
                        break;
                }
                case (int)DieReason.HitCrit:
                {
                        _DieEffect();
                        break;
                }
            }
        }

        public override void OnBulletHit()
        {
            if (bone != null)
                GameObjectExtension.RunAction(bone, GAction.Flash());
            if (weaponSmr != null)
                GameObjectExtension.RunAction(weaponSmr, GAction.Flash());
        }

        void _DieEffect()
        {
            animatorBone.SetInteger("state", 1);
            dirllAni.SetInteger("state", 1);

            Destroy(this.gameObject, 3f);
            Audio.PlayEffect("boss_crab_death");
        }
    }
}
