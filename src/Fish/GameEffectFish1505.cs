/*
 * Plays a boss's darkening mask and its explosion effects. On Start it sets up the shared boss
 * state and looks up the boss view as FishView1505. It then loads a mask prefab that fades in and
 * follows the view's root and light transforms. If the background material supports the boss mask,
 * a second mask on the background follows the same transforms. When a die event names this boss,
 * the mask fades out and the background keyword is switched off once that fade ends. Each
 * explosion shakes the screen, pulses the carrier and advances the counter.
 */
using UnityEngine;


/// <summary>
/// 1505.炎血圣王
/// 1506.冰妃
/// 1507.黄金饼干
/// 1508一排一统
/// </summary>

namespace Fish
{
    public class GameEffectFish1505 : GameEffectBossBase
    {
        private FishMask fishMask;
        private FishMask fishMaskBg;
        private GameObject maskGo;
        private FishView1505 fishView;
        private GameObject backGround;
        private void Start()
        {
            Init();
            // The cast gives null if the boss view is another type, and InitDarkMask reads
            // rootTran and lightTran from this view.
            fishView = GameView.inst.GetFishByFishId(fishId) as FishView1505;
            InitDarkMask();
        }

        protected override void OnEventFishDie(params object[] arr)
        {
            // Index 0 holds the killed fish id and index 2 the death type; die events for other
            // fish return before the mask is touched.
            int killed_fish_id = (int)arr[0];
            int die_type = (int)arr[2];
            if (killed_fish_id != fishId) return;
            RemoveDarkMask();
            // For death type 3 the mask still fades out, but no music end is triggered and the
            // object is not destroyed here.
            if (die_type == 3) return;
            if (isLastWave) EventCenter.Trigger("special_game_music_end", "bg_boss_coming");
            Destroy(gameObject, 1f);
        }

        protected override void _ModelEffect()
        {
            base._ModelEffect();
            carrierAni.Play("play");
            Audio.PlayEffect("event:/Fish/Boss/Boss_1505_Bonus", false);
        }
        protected override void _ExplodeEffect()
        {
            Asset.LoadPrefab(transform, "effect", explodePrefab);
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
            if (carrierGo != null)
                carrierGo.RunAction(GAction.Sequence(GAction.ScaleBy(0, 1.5f, 1.5f, 1f), GAction.ScaleTo(1.0f, 1f, 1f, 1f)));
            if (carrierAni != null)
                carrierAni.Play("explodeClip");
            _AwakeExplodeEffect();
            // On the last round the carrier fades out after one second and removes itself while
            // the counter plays its one-second disappear effect; the counter number is still added
            // below on that round.
            if (roundCounter == round)
            {
                carrierGo.RunAction(GAction.Sequence(GAction.DelayTime(1f), GAction.BlendTo(1f, 0f), GAction.RemoveSelf()));
                counterGo.DisappareEffect(1f);
            }
            counterGo.NumberAdd();
        }
        #region 遮罩

        private void InitDarkMask()
        {
            // Stops a second mask from loading if this runs again.
            if (maskGo) return;
            //遮罩
            maskGo = Asset.LoadPrefab(transform, "effect", "effect_ygdly_mask");
            fishMask = maskGo.GetComponentInChildren<FishMask>();
            fishMask.target1 = fishView.rootTran;
            fishMask.target2 = fishView.lightTran;
            // The mask is hidden and its alpha set to 0 before the sequence shows it and blends to
            // full over one second, so it fades in rather than popping.
            fishMask.gameObject.SetActive(false);
            fishMask.GetComponent<MeshRenderer>().material.SetFloat("_Alpha", 0);
            fishMask.gameObject.RunAction(GAction.Sequence(GAction.Show(), GAction.BlendTo(1f, 1f)));
            //界面的变化
            InitBackground();
        }
        private void InitBackground()
        {
            backGround = GameObject.FindWithTag("Background");
            if (backGround == null) return;
            MeshRenderer meshRender = backGround.GetComponent<MeshRenderer>();
            if (meshRender == null) return;
            Material mat = meshRender.material;
            // Backgrounds whose material lacks _BossMaskOn are left as they are, so backGround can
            // be set while fishMaskBg stays null.
            if (!mat.HasProperty("_BossMaskOn")) return;
            mat.EnableKeyword("_BOSSMASKON_ON");
            fishMaskBg = backGround.GetComponent<FishMask>();
            // An existing FishMask is reused rather than adding a second one.
            if (fishMaskBg == null)
                fishMaskBg = backGround.AddComponent<FishMask>();
            fishMaskBg.target1 = fishView.rootTran;
            fishMaskBg.target2 = fishView.lightTran;
        }
        private void UnInitBackground()
        {
            if (backGround == null) return;
            MeshRenderer meshRender = backGround.GetComponent<MeshRenderer>();
            if (meshRender == null) return;
            Material mat = meshRender.material;
            if (!mat.HasProperty("_BossMaskOn")) return;
            mat.DisableKeyword("_BOSSMASKON_ON");
            // Only the mask component is removed; the background object stays.
            if (fishMaskBg) Destroy(fishMaskBg);
        }

        private void RemoveDarkMask()
        {
            if (fishMask == null) return;
            // Alpha is forced to 1 so the fade-out always starts from fully opaque.
            fishMask.GetComponent<MeshRenderer>().material.SetFloat("_Alpha", 1);
            fishMask.gameObject.RunAction(GAction.Sequence(GAction.BlendTo(1f, 0),
                GAction.CallFunc(delegate
                {
                    // The background is restored only when the one-second fade has finished.
                    UnInitBackground();
                })));
            // The mask object is destroyed after one second, the same length as its fade.
            Destroy(fishMask.gameObject, 1f);
        }
        #endregion
    }
}
