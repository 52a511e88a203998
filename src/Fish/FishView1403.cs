/*
 * Death and hit handling for a fish with a weapon part. Escaped destroys it at once. HitCrit sets
 * the death animation state, forces speed 1, plays the death sound and destroys the object after 3
 * s. Hits flash only bone and weapon.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Fish
{
    public class FishView1403 : FishView
    {
        public GameObject weaponSmr;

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
            Debug.Log("hammer_DieEffect");
            animatorBone.SetInteger("state", 1);
            // Speed is forced to 1 so the death animation runs even if Freeze had stopped the
            // animator.
            animatorBone.speed = 1;
            Audio.PlayEffect("boss_crab_death");
            Destroy(this.gameObject, 3f);
        }
    }
}
