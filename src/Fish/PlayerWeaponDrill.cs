/*
 * Breach weapon whose shot does nothing and returns 0.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 破防
    /// </summary>
    public class PlayerWeaponDrill : PlayerWeapon
    {
        public override float Fire()
        {
            return 0f;
        }
    }
}
