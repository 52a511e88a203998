/*
 * Destroys this boss effect object when a die event names its fish, and listens for that event
 * only while the component is enabled.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1507 : GameEffectBossBase
    {
        #region 注册时间

        /// <summary>
        /// Listening is paired with OnDisable, so a disabled or destroyed object stops getting die
        /// events.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("fish_die", OnEventFishDie);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }
        /// <summary>
        /// boss鱼死亡回调
        /// </summary>
        private void OnEventFishDie(params object[] arr)
        {
            int killFishId = (int)arr[0];
            if (killFishId != fishId) return;
            Destroy(gameObject);
        }
        #endregion
    }
}
