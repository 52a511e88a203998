/*
 * Plays visual effects tied to fish life events received from EventCenter. A new fish or an
 * incoming special fish has its resource id passed through Utils.GetFishResId and mapped to a
 * prefab name and component type. The effect is created through GameEffect.inst.AddEffect and then
 * told which fish it belongs to. A catch, skill explosion or laser hit reads the fish's config and
 * plays each code in its dieEffect list, on the fish or at its UI position. Body explosions spawn
 * a self-destroying gold particle burst at each given point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectFish : MonoBehaviour
    {
        /// <summary>
        /// Each listener here is removed with the same handler in OnDisable. The three catch-style
        /// events share one handler, so all of them must put fishId at arr[3].
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("fish_new", OnEventFishNew);
            EventCenter.Listen("fish_body_explode", OnEventFishBodyExplode);
            EventCenter.Listen("catch_success", OnEventFishCatch);
            EventCenter.Listen("inner_skill_explode_fish", OnEventFishCatch);
            EventCenter.Listen("inner_laser_hit_fish", OnEventFishCatch);
            EventCenter.Listen("special_fish_coming", OnEventSpecialFishEnter);
        }

        void OnDisable()
        {
            EventCenter.Ignore("fish_new", OnEventFishNew);
            EventCenter.Ignore("fish_body_explode", OnEventFishBodyExplode);
            EventCenter.Ignore("catch_success", OnEventFishCatch);
            EventCenter.Ignore("inner_skill_explode_fish", OnEventFishCatch);
            EventCenter.Ignore("inner_laser_hit_fish", OnEventFishCatch);
            EventCenter.Ignore("special_fish_coming", OnEventSpecialFishEnter);
        }

        /// <summary>
        /// Expects arr as fishId, raw resource id and isLastWave. Only the listed ids get an
        /// effect: 1502 and 1507 use plain GameEffectBossBase, and the others use their own
        /// subclass.
        /// </summary>
        private void OnEventFishNew(params object[] arr)
        {
            int fishId = (int)arr[0];
            int fishResId = (int)arr[1];
            fishResId = Utils.GetFishResId(fishResId);
            bool isLastWave = (bool)arr[2];
            GameEffectBossBase effect = null;
            // The switch runs on the mapped id, not the raw arr[1], so the case labels must match
            // what Utils.GetFishResId returns.
            switch (fishResId)
            {
                case 1501:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1501>("1501_effect");
                    break;
                case 1502:
                    effect = GameEffect.inst.AddEffect<GameEffectBossBase>("1502_effect");
                    break;
                case 1503:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1503>("1503_effect");
                    break;
                case 1504:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1504>("1504_effect");
                    break;
                case 1505:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1505>("1505_effect");
                    break;
                case 1506:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1506>("1506_effect");
                    break;
                case 1507:
                    effect = GameEffect.inst.AddEffect<GameEffectBossBase>("1507_effect");
                    break;
                case 1508:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1508>("1508_effect");
                    break;
                case 1509:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1509>("1509_effect");
                    break;
                case 1510:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1510>("1510_effect");
                    break;
                case 1512:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1512>("1512_effect");
                    break;
                case 1601:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1601>("1601_effect");
                    break;
                case 1525:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1525>("1525_effect");
                    break;
                case 1526:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1526>("1526_effect");
                    break;
                case 1527:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1527>("1527_effect");
                    break;
                case 1528:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1528>("1528_effect");
                    break;
                case 1529:
                    effect = GameEffect.inst.AddEffect<GameEffectFish1529>("1529_effect");
                    break;

            }
            // Any id without a case leaves effect null, so nothing is created or set.
            if (effect != null)
            {
                effect.fishId = fishId;
                effect.isLastWave = isLastWave;
            }
        }

        /// <summary>
        /// Resolves the fish and its UI position from GameViewSingleMode in single mode and from
        /// GameView otherwise, and stops if the fish or its config is missing.
        /// </summary>
        private void OnEventFishCatch(params object[] arr)
        {
            int reason = (int)arr[1];
            int fishId = (int)arr[3];
            FishView fish;
            if (Game.isSingleMode)
            {
                fish = GameViewSingleMode.inst.GetFishByFishId(fishId);
            }
            else
            {
                fish = GameView.inst.GetFishByFishId(fishId);
            }
            if (fish == null)
            {
                return;
            }
            Vector2 fishPos;
            if (Game.isSingleMode)
            {
                fishPos = GameViewSingleMode.inst.GetFishPosUI(fishId);
            }
            else
            {
                fishPos = GameView.inst.GetFishPosUI(fishId);
            }
            var fishInfo = Config.GetFish(fish.fishResId);
            if (fishInfo == null)
            {
                return;
            }
            // Codes run in the order they appear in dieEffect, so one fish can combine several,
            // for example 2, 21 and 31, which give a catch animation, a slight screen shake and
            // small stars. Codes with no case, such as 7 or 45, are skipped.
            foreach (int i in fishInfo.dieEffect)
            {
                switch (i)
                {
                    // Codes below 21 act on the fish view, 21 to 23 shake the screen, and 31 and
                    // above spawn effects at fishPos, except 46, which is given the fish itself;
                    // each of those passes 1f.
                    case 0:
                        //停止动画
                        GameEffect.inst.DieEffectStopAnim(fish);
                        continue;
                    case 1:
                        //加速动画
                        GameEffect.inst.DieEffectFastAnim(fish);
                        continue;
                    case 2:
                        //捕获动画
                        GameEffect.inst.DieEffectCatchAnim(fish);
                        continue;
                    case 3:
                        //放大到渐隐
                        GameEffect.inst.DieEffectZoomOutFade(fish);
                        continue;
                    case 4:
                        //随机旋转
                        GameEffect.inst.DieEffectRandRotate(fish);
                        continue;
                    case 5:
                        //放大1
                        GameEffect.inst.DieEffectZoomIn1(fish);
                        continue;
                    case 6:
                        //放大2
                        GameEffect.inst.DieEffectZoomIn2(fish);
                        continue;
                    case 8:
                        //抖动
                        GameEffect.inst.DieEffectShake(fish);
                        continue;
                    case 11:
                        //消失1
                        GameEffect.inst.DieEffectFadeout1(fish);
                        continue;
                    case 12:
                        //消失2
                        GameEffect.inst.DieEffectFadeout2(fish);
                        continue;
                    case 13:
                        //旋转消失1
                        GameEffect.inst.DieEffectRotateFade(fish);
                        continue;
                    case 16:
                        //旋转消失2
                        GameEffect.inst.DieEffectRotateFade2(fish);
                        continue;
                    case 21:
                        //屏幕轻微震动
                        GameEffect.inst.ScreenShake_1();
                        continue;
                    case 22:
                        //屏幕中度震动
                        GameEffect.inst.ScreenShake_2();
                        continue;
                    case 23:
                        //屏幕大震动
                        GameEffect.inst.ScreenShake_2();
                        continue;
                    case 31:
                        //金色小星星
                        GameEffect.inst.Star_Particle_Small(fishPos, 1f);
                        continue;
                    case 32:
                        //金色大星星
                        GameEffect.inst.Star_Particle_Big(fishPos, 1f);
                        continue;
                    case 33:
                        //黑色炸弹烟雾
                        GameEffect.inst.Smoke_Particle(fishPos, 1f);
                        continue;
                    case 34:
                        //彩色爆炸烟花
                        GameEffect.inst.Firework_Particle(fishPos, 1f);
                        continue;
                    case 41:
                        //白色爆炸闪烁
                        GameEffect.inst.Explode_Flash(fishPos, 1f);
                        continue;
                    case 42:
                        //金色爆炸
                        GameEffect.inst.Gold_Explode(fishPos, 1f);
                        continue;
                    case 43:
                        //蓝色烟花
                        GameEffect.inst.Firework_Blue(fishPos, 1f);
                        continue;
                    case 44:
                        //黄色烟花
                        GameEffect.inst.Firework_Yellow(fishPos, 1f);
                        continue;
                    case 46:
                        GameEffect.inst.GoldBigExplode(fish, 1f);
                        continue;
                }
            }
        }

        /// <summary>
        /// Expects arr as fishId and raw resource id. Eight 14xx ids share GameEffectEnter with a
        /// prefab name built from the id, so 1403 loads "1403_effect". 1505 and 1506 load
        /// "_enterEffect" prefabs with their own classes instead.
        /// </summary>
        private void OnEventSpecialFishEnter(params object[] arr)
        {
            int fishId = (int)arr[0];
            int fishResId = (int)arr[1];
            fishResId = Utils.GetFishResId(fishResId);
            GameEffectEnter effect = null;
            switch (fishResId)
            {
                case 1401:
                case 1402:
                case 1403:
                case 1406:
                case 1407:
                case 1408:
                case 1409:
                case 1410:
                    // The int is concatenated with the suffix, so a new id added to this group
                    // needs a prefab named in the same pattern.
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>(fishResId + "_effect");
                    break;
                case 1501:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter1501>("1501_effect");
                    break;
                case 1502:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter1502>("1502_effect");
                    break;
                case 1503:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1503_effect");
                    break;
                case 1504:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1504_effect");
                    break;
                case 1505:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter1505>("1505_enterEffect");
                    break;
                case 1506:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter1506>("1506_enterEffect");
                    break;
                case 1507:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1507_effect");
                    break;
                case 1525:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1525_effect");
                    break;
                case 1526:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1526_effect");
                    break;
                case 1527:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1527_effect");
                    break;
                case 1528:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1528_effect");
                    break;
                case 1529:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1529_effect");
                    break;
                case 1508:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter1508>("1508_effect");
                    break;
                case 1512:
                    effect = GameEffect.inst.AddEffect<GameEffectEnter>("1512_effect");
                    break;
            }
            // Unlike OnEventFishNew, this also stores the mapped resource id on the effect; any id
            // without a case leaves effect null and nothing happens.
            if (effect != null)
            {
                effect.fishId = fishId;
                effect.fishResId = fishResId;
            }
        }

        /// <summary>
        /// Expects arr[0] as a list of world-space points and spawns one "gold_explode" particle
        /// system per point; an empty list spawns nothing.
        /// </summary>
        private void OnEventFishBodyExplode(params object[] arr)
        {
            var points = (List<Vector2>)arr[0];
            for (int i = 0, end_i = points.Count; i < end_i; i++)
            {
                var point = points[i];
                // InverseTransformPoint converts the point into this transform's local space, and
                // the Vector3 result is narrowed to Vector2, so the burst's local z becomes 0.
                Vector2 localPoint = transform.InverseTransformPoint(point);
                ParticleSystem effect = Asset.LoadPrefab<ParticleSystem>(transform, "effect", "gold_explode");
                effect.transform.localPosition = localPoint;
                var main = effect.main;
                // With stopAction set to Destroy, Unity destroys each particle GameObject when its
                // system stops, so repeated explosions do not leave objects behind.
                main.stopAction = ParticleSystemStopAction.Destroy;
            }
        }
    }
}
