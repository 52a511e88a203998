/*
 * Boss effect for this fish that destroys its own object when a "fish_die" event names its fishId,
 * listening only while the component is enabled.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1402 : GameEffectBossBase
    {
        private void OnEnable()
        {
            EventCenter.Listen("fish_die", OnEventFishDie);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        private void OnEventFishDie(params object[] arr)
        {
            int fishId = (int)arr[0];
            if (fishId == this.fishId)
            {
                Destroy(gameObject);
            }
        }
    }
}
