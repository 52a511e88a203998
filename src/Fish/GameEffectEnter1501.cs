/*
 * Entrance for boss 1501: loads phoenix_chuchang under this object, plays boss_<fishResId>_enter
 * and destroys the effect after 10 s. A missing prefab also skips the sound.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1501 : GameEffectEnter
    {

        private void Start()
        {
            _BossComingEffect();
        }

        protected override void  _BossComingEffect()
        {
            GameObject effectEnter = Asset.LoadPrefab(transform, "effect", "phoenix_chuchang");

            if (effectEnter == null)
            {
                return;
            }

            Audio.PlayEffect("boss_" + fishResId + "_enter");
            Destroy(effectEnter, 10f);
        }
       
    }
}
