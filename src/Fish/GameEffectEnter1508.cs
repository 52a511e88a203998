/*
 * Plays the 1508 boss entrance. The enter sound and the first effect start at once, and 4.18 s
 * later the screen shakes and a second effect loads. The object removes itself 4 s after that,
 * about 8.2 s in total.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1508 : GameEffectEnter
    {

        private void Start()
        {
            _BossComingEffect();
        }

        protected override void _BossComingEffect()
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.CallFunc(() =>
                {
                    GameObject go = Asset.LoadPrefab(transform, "effect", "fish_hl_enterEffect");
                }),
                 GAction.DelayTime(4.18f),
                 GAction.CallFunc(() =>
                 {
                     // 屏幕震动
                     GameEffect.inst.ScreenShakeCustomize(2.8f, 0.02f);

                     GameObject go = Asset.LoadPrefab(transform, "effect", "effect_longhou_lv");
                 }),
                 GAction.DelayTime(4f),
                 GAction.RemoveSelf()
            ));



            // 播音效
            Audio.PlayEffect("boss_" + fishResId + "_enter");
        }



    }
}
