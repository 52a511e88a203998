/*
 * Drives a boss's bonus rounds. Each round loads a lightning prefab, pulses the root scene's
 * scale, explodes, settles fish and then schedules the next step. The carrier arrives 1.5 seconds
 * after the round event and the first model effect three seconds later. OnModelEffectFinish then
 * uses Invoke to call _ModelEffect again, _ModelEffectFinal for the last round, or PlayEndEffect
 * after that. Every round step increments roundCounter, and this count decides both the next step
 * and when the awake effect plays.
 */
using UnityEngine;


namespace Fish
{
    public class GameEffectFish1508 : GameEffectBossBase
    {
        private float extendRoundTime = 25f / 4f;
        protected override void _DieEventRound()
        {
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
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
                // If roundCounter has already reached round, the final variant is chosen directly.
                if (roundCounter < round) _ModelEffect();
                else _ModelEffectFinal();
            })
            ));
        }

        protected override void _ModelEffect()
        {
            roundCounter++;
            // This round always loads this fixed prefab name; the final round loads its own.
            string effectPrefab = "effect_prefab_hl";
            GameObject modelGo = Asset.LoadPrefab(transform, "effect", effectPrefab);
            if (modelGo == null)
            {
                Debug.LogWarning("modelGo == null : " + fishId);
                return;
            }
            // Timeline: the lightning and camera pulse come at 0.7 s and the explosion at 1.6 s.
            // Fish are settled explodeFishDieDelayTime later, and the prefab is removed after
            // roundTime minus explodeTime minus that delay.
            modelGo.RunAction(GAction.Sequence(
               GAction.DelayTime(0.7f),
               GAction.CallFunc(delegate
               {
                   _ExplodeEffect01();
               }),
               GAction.DelayTime(0.9f),
               GAction.CallFunc(delegate
               {
                   _ExplodeEffect();
               }),
               GAction.DelayTime(explodeFishDieDelayTime),
               GAction.CallFunc(delegate
               {
                   _CaleExplodeFish();
               }),
               GAction.DelayTime(roundTime - explodeTime - explodeFishDieDelayTime),
               GAction.RemoveSelf()));
            // The next step is scheduled as soon as the prefab loads, not when its sequence ends,
            // so the next round's timer runs alongside this one.
            OnModelEffectFinish();
            Audio.PlayEffect("boss_1508_bonus");
        }
        private void _ModelEffectFinal()
        {
            roundCounter++;
            string effectPrefab = "effect_prefab_hl01";
            GameObject modelGo = Asset.LoadPrefab(transform, "effect", effectPrefab);
            if (modelGo == null)
            {
                Debug.LogWarning("modelGo == null : " + fishId);
                return;
            }
            // The final round skips the lightning step and explodes after 0.6 s.
            float explodeT = 0.6f;
            modelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeT),
                GAction.CallFunc(delegate
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(delegate
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(roundTime - explodeTime - explodeFishDieDelayTime),
                GAction.RemoveSelf()));
            OnModelEffectFinish();
            Audio.PlayEffect("boss_1508_bonus_last");
        }
        /// <summary>
        /// 相机震动调频特效
        /// </summary>
        private void _ExplodeEffect01()
        {
            //爆炸特效,现阶段播放闪电
            if (Asset.LoadPrefab(transform, "effect", explodePrefab) != null)
            {
                CameraEffect01();
            }
        }
        protected override void OnModelEffectFinish()
        {

            float resultRoundTime = roundTime;
            // Rounds after awakeRound - 1 wait awakeRaiseTime longer. For example, with roundTime
            // 5, awakeRaiseTime 2 and awakeRound 3, the wait is 5 s after rounds 1 and 2 and 7 s
            // after round 3 and later.
            if ((awakeRound - 1) == roundCounter)
            {
                resultRoundTime = roundTime;
            }
            else if ((awakeRound - 1) < roundCounter)
                resultRoundTime = roundTime + awakeRaiseTime;
            else resultRoundTime = roundTime;
            // With round 4, counters 1 and 2 schedule _ModelEffect, 3 schedules _ModelEffectFinal
            // and 4 schedules PlayEndEffect. Invoke looks methods up by name, so renaming them
            // also needs these strings changed.
            if (roundCounter < (round - 1))
                Invoke("_ModelEffect", resultRoundTime);
            else if (roundCounter == (round - 1))
                Invoke("_ModelEffectFinal", resultRoundTime);
            else Invoke("PlayEndEffect", resultRoundTime);
            // The awake effect fires on the round just before awakeRound, and only when awakeRound
            // is within the round count.
            if (roundCounter == awakeRound - 1 && awakeRound <= round)
            {
                isAwake = true;
                PlayAwakeEffect();
            }
        }
        protected override void CameraEffect()
        {
            // Root3D jumps at once to 1.4 in x and y, then scales back to 1 over two seconds.
            GameObject.Find("Root3D").RunAction(GAction.Sequence(
                GAction.ScaleTo(0, 1.4f, 1.4f, 1f),
                GAction.ScaleTo(2f, 1f, 1f, 1f),
                GAction.CallFunc(() =>
                {
                })
            ));

        }
        private void CameraEffect01()
        {
            // A shorter pulse: up to 1.4 over 0.05 s, then back to 1 over 0.6 s.
            GameObject.Find("Root3D").RunAction(GAction.Sequence(
               GAction.ScaleTo(0.05f, 1.4f, 1.4f, 1f),
               GAction.ScaleTo(0.6f, 1f, 1f, 1f)
           ));
        }
        private void CameraEffectFinal()
        {
        }
    }
}
