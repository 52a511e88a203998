/*
 * Runs a multi-round boss event. After the catch, _DieEventRound starts the first round four
 * seconds later. Each _ModelEffect or _ExtendModelEffect call increments roundCounter, spawns a
 * round effect that explodes and reports the fish it hits, then calls OnModelEffectFinish, which
 * picks the next step through Invoke. The chain runs ordinary rounds, then one extended last round
 * when round equals maxRound, then PlayEndEffect, with the awake effect scheduled once along the
 * way. A black mask appears with the first round and fades at the end of the extended round or
 * with the end effect, while boss-round events drive a rolling gain counter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectBossBaseRole : GameEffectBossBase
    {
        private string standClip = "StandDie";
        protected GameObject blackMaskGo;

        protected override void OnEventCatchBoss(params object[] arr)
        {
            // The base handling runs first; the explosion particle is loaded hidden at the caught
            // fish's UI position, shown after 1 second and removed 2 seconds later.
            base.OnEventCatchBoss(arr);

            GameObject particle = Asset.LoadPrefab(transform, "effect", "public_explode02_1");
            particle.SetActive(false);
            particle.transform.localPosition = GameView.inst.GetFishPosUI(fishView.fishId);
            particle.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.Show(),
                GAction.DelayTime(2f),
                GAction.RemoveSelf()));
        }

        protected override void _DieEventRound()
        {
            // Two timed stages, 1.8 s then 2.2 s more: the panel and screen effect appear first,
            // and the first round starts 4 s after this call together with the mask and the switch
            // from bgMusic to fightMusic.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.8f),

                GAction.CallFunc(() =>
                {
                    _CarrierBallPanel();

                    PlayScreenEffect();
                }),

                GAction.DelayTime(2.2f),

                GAction.CallFunc(() =>
                {
                    _ModelEffect();

                    _CounterEffect(transform);

                    PlayBlackMask();

                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                })));
        }

        protected void PlayBlackMask()
        {
            // The mask object is kept in blackMaskGo so DisPlayBlackMask can fade and remove it
            // later.
            blackMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask_alpha");
            blackMaskGo.transform.localPosition = new Vector3(0, 0, 10000);
        }

        protected void DisPlayBlackMask()
        {
            // Returns quietly when no mask was created.
            if (blackMaskGo == null)
                return;

            blackMaskGo.GetComponent<Animation>().Play("boss_awake_mask_alpha_disappare");
            // Destruction waits 1 second so the disappear animation has time to play.
            Destroy(blackMaskGo, 1);
        }

        protected override void OnModelEffectFinish()
        {
            // Uses the longer extendRoundTime only after the extended last round (roundCounter has
            // reached maxRound while round equals maxRound); otherwise uses roundTime.
            float delayTime = roundCounter >= maxRound && round == maxRound ? extendRoundTime : roundTime;

            // Adds awakeRaiseTime once roundCounter is at least awakeRound. Example: awakeRound 3
            // gives roundTime at count 2 and roundTime + awakeRaiseTime from count 3.
            delayTime = awakeRound - 1 < roundCounter ? delayTime + awakeRaiseTime : delayTime;

            // Example with round = maxRound = 5: counts 1 to 3 invoke _ModelEffect, count 4
            // invokes _ExtendModelEffect, and count 5 invokes PlayEndEffect. Invoke looks methods
            // up by name string, so renaming any of these methods silently breaks the chain.
            if (roundCounter == maxRound - 1 && round == maxRound)//准备执行第 round轮的最后一次
            {
                Invoke("_ExtendModelEffect", delayTime);
            }
            else if (roundCounter >= round)
            {
                // The end effect gets 2 extra seconds beyond the round delay. With round below
                // maxRound, for example 3, count 3 ends here with no extended round.
                Invoke("PlayEndEffect", delayTime + 2);
            }
            else
            {
                Invoke("_ModelEffect", delayTime);
            }

            // Fires exactly once, right after the round numbered awakeRound - 1, and only if the
            // event runs at least awakeRound rounds.
            if (roundCounter == awakeRound - 1 && awakeRound <= round)
            {
                isAwake = true;
                Invoke("PlayAwakeEffect", delayTime);
            }
        }

        protected override void _ModelEffect()
        {
            // The counter is incremented before the prefab loads; if loading fails, the method
            // returns before OnModelEffectFinish and no further round is scheduled.
            roundCounter++;
            GameObject go = Asset.LoadPrefab(transform, "effect", effectPrefab);
            if (go == null)
                return;
            // Matches the delay in OnModelEffectFinish so the effect object lives exactly until
            // the next round starts.
            float delayTime = awakeRound - 1 < roundCounter ? roundTime + awakeRaiseTime : roundTime;
            // The final wait is the rest of the round. Example: roundTime 3, explodeTime 1 and
            // explodeFishDieDelayTime 0.5 leave 1.5 s before removal.
            go.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(delayTime - explodeTime - explodeFishDieDelayTime),
                GAction.RemoveSelf()));

            // Scheduling happens right away, not when the effect ends; the delay chosen there
            // measures the whole round from this moment.
            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        /// <summary>
        /// Works like _ModelEffect with the extend timings, but fades the black mask when its
        /// sequence finishes. It returns the effect object, or null if the prefab fails to load, in
        /// which case the chain stops.
        /// </summary>
        protected virtual GameObject _ExtendModelEffect()
        {
            roundCounter++;
            GameObject go = Asset.LoadPrefab(transform, "effect", extendEffectPrefab);
            if (go == null)
                return null;
            go.RunAction(GAction.Sequence(
                GAction.DelayTime(extendExplodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(extendExplodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(extendRoundTime - extendExplodeTime - extendExplodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    DisPlayBlackMask();
                }),
                GAction.RemoveSelf()));

            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
            Debug.Log("Audio.PlayEffect:" + fishView.fishResId);
            return go;
        }

        protected override void PlayEndEffect()
        {
            base.PlayEndEffect();
            // Hides the mask as well, in case it is still showing when the end effect runs.
            DisPlayBlackMask();
        }

        protected override void OnEventBossRound(params object[] arrs)
        {
            // Payload: index 0 is the boss fish id and index 2 is this round's gain as a long;
            // events for other bosses are ignored.
            int bossId = (int)arrs[0];
            if (bossId != fishId)
                return;

            this.roundGain = (long)arrs[2];

            // The panel and rolling number are created lazily on the first round or when missing;
            // if either prefab fails to load, the gain is stored but not shown.
            if (roundCounter == 0 || roundRollingNumberGo == null)//如果没有开始滚动
            {
                if (carrierBallPanel == null)
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
                if (carrierBallPanel == null)
                    return;
                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
                if (roundRollingNumberGo == null)
                    return;
                roundRollingNumberGo.bossId = fishId;
            }

            // The rolling duration grows with the event: 2 s early, 4 s once roundCounter reaches
            // awakeRound, and 5 s for the extended last round.
            float rollingTime = roundCounter >= awakeRound ? 4 : 2;
            if (roundCounter == maxRound && round == maxRound)
                rollingTime = 5;

            roundRollingNumberGo.StartRolling(roundGain, rollingTime);
        }

        protected override void _CaleExplodeFish()
        {
            // Only the client owning this seat, or driving it as its own robot, reports the
            // explosion, so each explosion is sent once.
            if (Game.seatId != seatId && !RobotModel.isMyRobot(this.seatId))
                return;
            List<int> fishIds = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 2f);
            float delayTime = roundTime;
            // Only the round at roundCounter == maxRound uses extendRoundTime.
            if (roundCounter == maxRound)
                delayTime = extendRoundTime;

            NetSender.BossExplode(fishId, fishIds, delayTime, seatId);
        }
    }
}
