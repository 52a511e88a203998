/*
 * Runs the catch presentation for boss 1526 on GameEffectBossBaseXiYou. A result of 3 stores round
 * and gain, shakes the boss, plays one fixed timeline and swaps the music. It also sets
 * isDropCannon when the item list holds cannonItemId. The timeline mixes GAction sequences on this
 * object with Invoke calls by method name. The two kinds run on independent clocks, both measured
 * from the catch.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Fish
{
	public class GameEffectFish1526 : GameEffectBossBaseXiYou
	{
		float totalTime = 0;

		#region 奖励效果

		protected override void OnEventCatchBoss(params object[] arr) {
			if ((int)arr[3] != fishId) {
				return;
			}
            int result = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];

            isCarrierBall = (bool)arr[8];
            awakeRound = (int)arr[9];
            boxId = (int)arr[11];
            // Results other than 3 destroy the effect without looking at the item list.
            if (result == 3) {
				round = (uint)((int)arr[6]);
                gain = (int)arr[7];

                if (seatId == Game.seatId) {
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain, 101);
                }

                BossShake();
                GameEffect.inst.GoldBigExplode(fishView, 1);
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", false);

                PlayEffect();
                DealMusic();

                var items = (List<MsgCommonItem>)arr[4];
                // A null item list returns only after the effect and music have started, so it
                // affects nothing but the cannon flag.
                if (items == null) {
                    return;
                }
                for (int i = 0; i < items.Count; i++) {
                    // The flag only goes from false to true here; duplicate matches have the same
                    // effect as one.
                    if (items[i].itemId == cannonItemId) {
                        isDropCannon = true;
                    }
                }
            } else {
                    Destroy(gameObject);
            }

            
		}

        void PlayEffect() {
            // Timeline: the skill prefab loads at 3s, the carrier panel shows at 15s, the panel
            // recovers at 20s and the end effect plays at 21s.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3),
                GAction.CallFunc(() => {
                    Asset.LoadPrefab(transform, "effect", "ali_jineng");
                    Audio.PlayEffect("boss_1526_bonus", false);
                }),
                GAction.DelayTime(4f + 8f),
                GAction.CallFunc(() => {
                    _CarrierBallPanel();
                }),
                GAction.DelayTime(5f),
                GAction.CallFunc(() => {
                    _PanelRecovery();
                }),
                GAction.DelayTime(1f),
                GAction.CallFunc(() => {
                    PlayEndEffect();
                })
            ));

            // The group explosion prefab loads at 12.25s, in parallel with the sequence above.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(4f + 8.25f),
                GAction.CallFunc(() => {
                    Asset.LoadPrefab(transform, "effect", "ali_quntibaozha");
                })
            ));



            // Each Invoke adds 3 seconds to its explodeTime: fake coins fall at 7s, 7.5s, 12.2s
            // and 12.8s, and exploded fish are settled at 14.5s.
            Invoke("PlayFakeCoinEffect", (explodeTime1 + 3));
            Invoke("PlayFakeCoinEffect", (explodeTime2 + 3));
            Invoke("PlayFakeCoinEffect", (explodeTime3 + 3));
            Invoke("PlayFakeCoinEffect", (explodeTime4 + 3));
            // Invoke finds the method by name on this component, so renaming _CaleExplodeFish in
            // the base would silently stop this call.
            Invoke("_CaleExplodeFish", (explodeTime5 + 3));

        }


        void PlayFakeCoinEffect() {
            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 2);
        }

        protected override void OnEventBossRound(params object[] arrs) {

			if ((int)arrs[0] != fishId)
                return;

            roundGain = (long)arrs[2];

            // The panel and rolling number are built on round 0, or again if the rolling number is
            // missing. A failed load skips this round's display.
            if(roundCounter == 0 || roundRollingNumberGo == null) {
                if (carrierBallPanel == null) {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
                }
                if (carrierBallPanel == null) {
                    return;
                }
                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
                if (roundRollingNumberGo == null) {
                    return;
                }
                roundRollingNumberGo.bossId = fishId;
            }


            float rollTime = 3f;
            roundRollingNumberGo.StartRolling(roundGain, rollTime);

		}

        void DealMusic() {
            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(2f),
                GAction.CallFunc(() => {
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                })
            ));
        }

		#endregion
		/// <summary>
		/// Only the explodeTime values feed the Invoke schedule in PlayEffect; editing them moves
		/// those coin drops.
		/// </summary>
		float explodeTime1 = 4f;
		float explodeTime2 = 4.5f;
		float explodeTime3 = 9.2f;
		float explodeTime4 = 9.8f;
		float explodeTime5 = 11.5f;
	}
}
