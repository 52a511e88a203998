/*
 * Basic cannon: each shot restarts the child Animator's "fire" state from the beginning and plays
 * the configured sound through the base helper.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 基础炮塔
    /// </summary>
    public class PlayerWeaponCannon : PlayerWeapon
    {
        Animator animator;
        public GameObject particleObject;

        void Start()
        {
            animator = GetComponentInChildren<Animator>();
        }

        public override float Fire()
        {            
            // Before Start has found an animator, or when the prefab has none, the shot has no
            // animation and no sound.
            if (animator == null)
            {
                return 0f;
            }

            animator.Play("fire", -1, 0f);
            PlayFireMusic();
            return 0f;            
        }
    }
}
