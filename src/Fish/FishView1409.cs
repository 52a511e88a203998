/*
 * Crab boss view that changes death handling and hit feedback from FishView. Die acts only on
 * reason codes 2 and 3. Code 2 destroys the object at once. Code 3 sets the bone animator back to
 * normal speed and plays the crab death sound, but does not destroy anything here. OnBulletHit
 * flashes the bone when one is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 鱼 螃蟹整数boss
    /// </summary>
    public class FishView1409 : FishView
    {
        /// <summary>
        /// 技能释放和死亡的爆炸特效
        /// </summary>
        public GameObject fishEff;
        
        public GameObject saoguang;
        

        /// <summary>
        /// 鱼死亡
        /// </summary>
        /// <param name="reason">死亡类型，1路径死、2技能死、3子弹死</param>
        /// <param name="seatId">如果死于子弹，多少座位的打死的</param>
        /// <param name="items">掉落物品</param>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            // Any other reason, including path death 1, takes no action.
            switch (reason)
            {
                case 2:
                    //鱼死亡
                    Destroy(gameObject);
                    break;
                case 3:
                    _DieEffect();
                    break;
            }
        }

        /// <summary>
        /// 鱼身上的闪白效果
        /// </summary>
        public override void OnBulletHit()
        {
            if (bone != null)
            {
                bone.RunAction(GAction.Flash());
            }
        }

        private void _DieEffect()
        {
            animatorBone.speed = 1;
            Audio.PlayEffect("boss_crab_death");
        }
    }
}
