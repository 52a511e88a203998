/*
 * Die reacts only to reason 3. It plays a sound and sets state 1, then forces the bone animator to
 * speed 1 and enabled, so a paused or disabled animator still plays the change.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 鱼：金猪
    /// </summary>
    public class FishView1509 : FishView
    {
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            if (reason == 3)
            {
                Audio.PlayEffect("golden_pig_talk");
                animatorBone.SetInteger("state", 1);
                animatorBone.speed = 1;
                animatorBone.enabled = true;
            }
        }
    }
}
