/*
 * Fish view whose Die override destroys the GameObject right away for reason codes 2 and 3 and
 * takes no action for any other code.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 鱼娃娃鱼
    /// </summary>
    public class FishView1410 : FishView
    {
        /// <summary>
        /// 鱼死亡时掉落的金币或者宝箱
        /// </summary>
        public GameObject FishPlateGo;

        /// <summary>
        /// 鱼死亡
        /// </summary>
        /// <param name="reason">死亡类型，1路径死、2技能死、3子弹死</param>
        /// <param name="seatId">如果死于子弹，多少座位的打死的</param>
        /// <param name="items">掉落物品</param>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case 2:
                    //鱼死亡
                    Destroy(gameObject);
                    break;
                case 3:
                    //特殊效果展示
                    Destroy(gameObject);
                    break;
            }
        }
        /// <summary>
        /// Sets the animator's integer parameter state to 1 and schedules destruction three seconds
        /// later, which gives the triggered animation time to play.
        /// </summary>
        private void _DieEffect()
        {
            animatorBone.SetInteger("state", 1);
            Destroy(gameObject, 3);
        }

    }
}
