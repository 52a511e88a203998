/*
 * Laser weapon whose shot does nothing and returns 0.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 激光
    /// </summary>
    public class PlayerWeaponLaser : PlayerWeapon
    {
        public override float Fire()
        {
            return 0f;
        }
    }
}
