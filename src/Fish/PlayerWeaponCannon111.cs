/*
 * Cannon using the legacy Animation component: each shot stops any running clip, plays
 * cannon_111_body_fire, and plays the configured sound through the base helper.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 电磁炮111
    /// </summary>
    public class PlayerWeaponCannon111 : PlayerWeapon
    {
        public Animation ani;

        void Start()
        {

        }

        public override float Fire()
        {
            if (ani == null)
            {
                return 0f;
            }

            // Stopping first rewinds any running clip before the fire clip plays again.
            ani.Stop();
            ani.Play("cannon_111_body_fire");
            PlayFireMusic();

            return 0f;
        }
    }
}
