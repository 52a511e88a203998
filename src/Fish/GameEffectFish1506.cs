/*
 * Plays a boss's bonus rounds as chains of delayed actions. When a round starts, it reads the
 * boss's UI position from the single-mode or the normal game view. After 1.5 seconds it brings in
 * a carrier that grows at that spot, spawns the counter and slides to the centre. Three seconds
 * after that the model effect starts. Each model effect increments roundCounter and replaces the
 * previous model prefab. After explodeTime it adds a counter effect and number and shakes the
 * screen, and after a further delay it settles the round's fish. In single mode settlement is done
 * locally; otherwise it goes through NetSender, and only for the owning seat or its robot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1506 : GameEffectBossBase
    {
        private GameObject modelGo;

        private void Start()
        {
            Init();
        }
        private void EnterEffect()
        {
            // Without a view the animation is left running.
            if (fishView == null) return;
            //进场执行完一帧之前,停止动画播放
            float speed = fishView.animatorBone.speed;
            fishView.animatorBone.speed = 0;
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.75f),
                GAction.CallFunc(delegate
                {
                    fishView.animatorBone.speed = speed;
                })));
        }
        protected override void _DieEventRound()
        {
            // The position is read before the delays, so the carrier appears where the boss was
            // when the round began.
            Vector2 fishPos;
            if (Game.isSingleMode)
                fishPos = GameViewSingleMode.inst.GetFishPosUI(fishId);
            else
                fishPos = GameView.inst.GetFishPosUI(fishId);
            gameObject.RunAction(GAction.Sequence(
            GAction.DelayTime(1.5f),
            GAction.CallFunc(delegate
            {
                _CarrierEffect(fishPos);
                _CarrierBallPanel();
            }),
            GAction.DelayTime(3f),
            GAction.CallFunc(delegate
            {
                _ModelEffect();
            })
            ));
        }

        protected override void _ModelEffect()
        {
            roundCounter++;
            // Only one model prefab exists at a time; the previous round's prefab is destroyed
            // first.
            if (modelGo != null) Destroy(modelGo);
            modelGo = Asset.LoadPrefab(transform, "effect", effectPrefab);
            if (modelGo == null)
            {
                Debug.LogWarning("modelGo == null : " + fishId);
                return;
            }
            //特效延迟
            modelGo.RunAction(GAction.Sequence(
               GAction.DelayTime(explodeTime),
               GAction.CallFunc(delegate
               {
                   //爆炸动画生成飞行的金币动画
                   counterGo.AddEffect();
                   counterGo.NumberAdd();
                   GameEffect.inst.ScreenShake_2();
               }),
               GAction.DelayTime(explodeFishDieDelayTime),
               GAction.CallFunc(delegate
               {
                   _CaleExplodeFish();
               })));
            //结算效果
            if (roundCounter == round)
            {
                modelGo.RunAction(GAction.Sequence(
                    GAction.DelayTime(explodeTime + 2f),
                    GAction.CallFunc(delegate
                    {
                        counterGo.DisappareEffect(0f);
                        Audio.StopEffect("boss_" + fishView.fishResId + "_bonus");
                    }),
                    GAction.BlendTo(1f, 0f),
                    GAction.RemoveSelf()));
            }
            OnModelEffectFinish();
            // From the second round on, the previous round's bonus sound is stopped so the new one
            // does not overlap it.
            if (roundCounter != 1) Audio.StopEffect("boss_" + fishView.fishResId + "_bonus");
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        protected override void PlayEndEffect()
        {
            base.PlayEndEffect();
        }
        protected override void _CarrierEffect(Vector2 _fishPos)
        {
            // Both points use z -400, so the carrier moves only in x and y toward the centre.
            Vector3 fishPos = new Vector3(_fishPos.x, _fishPos.y, -400);
            Vector3 posEnd = new Vector3(0f, 0f, -400f);
            carrierGo = Asset.LoadPrefab(transform, "effect", carrierPrefab);
            if (carrierGo == null)
            {
                Debug.LogWarning("carrierGo == null :" + fishId);
                return;
            }
            // Starting at zero scale lets the ScaleTo step grow the carrier to full size.
            carrierGo.transform.localScale = Vector3.zero;
            Vector3 fishPosRestrcit = (Vector3)_CarrierEffectPositionRestrcit(fishPos);
            carrierGo.transform.localPosition = fishPosRestrcit;
            // Each of the three 20/30-second steps takes about 0.67 s, so the counter appears 2 s
            // after the carrier loads and the move to the centre ends at 3 s; the drop ray uses
            // the same restricted position as the carrier.
            carrierGo.RunAction(GAction.Sequence(
                GAction.CallFunc(() =>
                {
                    GameObject dropRayGo = Asset.LoadPrefab(transform, "effect", "drop_ray");
                    if (dropRayGo == null)
                    {
                        Debug.LogWarning("drop_ray == null : " + fishId);
                        return;
                    }
                    dropRayGo.transform.localPosition = fishPosRestrcit;
                }),
                GAction.DelayTime(20f / 30f),
                GAction.ScaleTo(20f / 30f, 1f, 1f, 1f),
                GAction.DelayTime(20f / 30f),
                GAction.CallFunc(() =>
                {
                    _CounterEffect(transform);
                    EventCenter.Trigger("special_game_music_end", "bg_boss_coming", "");
                    EventCenter.Trigger("special_game_music_begin", "boss_event_start");
                }),
                GAction.MoveTo(1f, posEnd).Ease(EaseType.CubicOut),
                GAction.CallFunc(() =>
                {
                    // The counter is put under this object before the carrier removes itself.
                    counterGo.transform.SetParent(this.transform);
                }
                ),
                GAction.RemoveSelf()
            ));
            Audio.PlayEffect("boss_" + fishView.fishResId + "_carrier");
        }
        protected override void _CaleExplodeFish()
        {
            if (Game.isSingleMode)
            {
                // The single-mode reward is roundCounter × 2000, so round 3 reports 6000; fake
                // coins then play at this seat.
                EventCenter.Trigger("boss_catch_round", fishId, roundCounter, (long)(roundCounter * 2000));
                GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f);
                var weaponLevelId = GuideManager.inst.guideStepId;
                // The reported id is the base plus the round number, so round 2 reports 123132.
                int bi = 123130 + roundCounter;
                //数据统计
                BI.Inst.ReportBi(bi, weaponLevelId);
            }
            else
            {
                // Other players' clients return here, so only the owning seat or its own robot
                // sends the explode request.
                if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId)) return;
                // Collects fish ids around the screen centre to send with the request.
                List<int> fishIdsInRange = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10, 2f);
                NetSender.BossExplode(fishId, fishIdsInRange, roundTime, seatId);
            }
        }
    }
}
