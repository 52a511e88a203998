/*
 * Entrance for boss 1502: loads effect_chuchang_mry01 under this object and destroys it after 10
 * s, without playing any sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectEnter1502 : GameEffectEnter
    {

        private void Start()
        {
            _BossComingEffect();
        }
        protected override void _BossComingEffect()
        {


            GameObject go = Asset.LoadPrefab(transform, "effect", "effect_chuchang_mry01");

            if (go == null)
            {
                return;
            }

            Destroy(go, 10f);

        }

    }
}
