/*
 * Tags a cannon preview prefab with its id. On Start, cannon 109 plays the looping Spine animation
 * "standby2" when rareGunDict holds a count above zero for "109", and "standby" otherwise. The
 * skeleton is looked up by the scene path "root/skeletonGraphic" through GameObject.Find, not
 * among this object's children.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class WeaponBase : MonoBehaviour
    {
        public int cannonId;

        private void Start()
        {
            if (cannonId == 109)
            {
                var graphic = GameObject.Find("root/skeletonGraphic").GetComponent<Spine.Unity.SkeletonGraphic>();
                if (Weapon.rareGunDict.ContainsKey("109") && Weapon.rareGunDict["109"] > 0)
                {
                    if (graphic != null) graphic.AnimationState.SetAnimation(0, "standby2", true);
                }
                else if (graphic != null) graphic.AnimationState.SetAnimation(0, "standby", true);
            }
        }
    }
}
