/*
 * Base boss entrance effect. Start calls the virtual _BossComingEffect, which loads
 * boss_coming_<fishResId> under the object tagged EffectUpperRoot and destroys both after 5 s.
 * Subclasses override it, and PlayScreenEffect loads a per-boss screen effect under the same root.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter : MonoBehaviour
    {
        public int fishId;
        public int fishResId;

        private void Start()
        {
            _BossComingEffect();
        }

         protected virtual void _BossComingEffect()
        {
            GameObject bossInCome = Asset.LoadPrefab(GameObject.FindGameObjectWithTag("EffectUpperRoot").transform, "ui_boss_coming", "boss_coming_"+fishResId);
            Destroy(bossInCome, 5.0f);
            Destroy(gameObject, 5.0f);
        }
        protected void PlayScreenEffect()
        {
            GameObject _BigCanvasObj = GameObject.FindGameObjectWithTag("EffectUpperRoot");
            string effectName = "effect_pingmu_" + fishResId;
            Asset.LoadPrefab(_BigCanvasObj.transform, "effect", effectName);
        }

    }
}
