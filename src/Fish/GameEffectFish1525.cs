/*
 * Runs the catch presentation for boss 1525 on top of GameEffectBossBase. A result of 3 stores
 * round and gain, shakes the boss, explodes gold, and starts one of two timelines. The fish's
 * value against maxValue picks the timeline. Each timeline is a set of parallel GAction sequences
 * on this object that load effect prefabs and call the base's _CaleExplodeFish, _CarrierBallPanel,
 * _PanelRecovery and PlayEndEffect in order. OnEventBossRound separately shows each round's gain
 * on a lazily created panel. DealMusic swaps the background music two seconds in.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
	public class GameEffectFish1525 : GameEffectBossBase
	{
		float totalTime = 0;

		#region 奖励效果

		protected override void OnEventCatchBoss(params object[] arr) {
			// Only the event for this boss's fishId is handled; arr[3] carries the caught id.
			if ((int)arr[3] != fishId) {
				return;
			}
            int result = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];

            isCarrierBall = (bool)arr[8];
            awakeRound = (int)arr[9];
            boxId = (int)arr[11];
            if (result == 3) {
				// The round count arrives as an int and is cast to uint for the base's round
				// field.
				round = (uint)((int)arr[6]);
                gain = (int)arr[7];

                if (seatId == Game.seatId) {
                    // Registers a 60 second property event for the local player; the returned
                    // evtId is kept on the base.
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain, 101);
                }

                BossShake();
                GameEffect.inst.GoldBigExplode(fishView, 1);
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", false);

                PlayEffect();
                DealMusic();
            } else {
                    Destroy(gameObject);
            }
		}

        void PlayEffect() {
            if (fishView == null) {
                return;
            }
            FishView1525 fishView1525 = fishView as FishView1525;
            // A fish at or above maxValue gets the long timeline, and any lower value gets the
            // short one.
            if (fishView1525.value >= fishView1525.maxValue) {
                PlayEffectBig();
            } else {
                PlayEffectSmall();
            }
        }

        void PlayEffectSmall() {
            // Short timeline: the prefab loads at explodeTime1 - 1 = 3s, exploded fish are settled
            // and the carrier panel shows at 7.5s, the panel recovers at 13.5s and the end effect
            // plays at 17.5s.
            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(explodeTime1 - 1),
                GAction.CallFunc(() => {
                    Asset.LoadPrefab(transform, "effect", "effect_prefab_niu_02");
                    Audio.PlayEffect("boss_1525_bonus", false);
                }),
                GAction.DelayTime(4.5f),
                GAction.CallFunc(() => {
                    _CaleExplodeFish();
                    _CarrierBallPanel();
                }),
                GAction.DelayTime(6f),
                GAction.CallFunc(() => {
                    _PanelRecovery();
                }),
                GAction.DelayTime(4f),
                GAction.CallFunc(() => {
                    PlayEndEffect();
                })
            ));

            // Runs in parallel with the sequence above: a 4.5 second screen shake starts at
            // explodeTime1 (4s).
            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(explodeTime1),
                GAction.CallFunc(() => {
                    GameEffect.inst.ScreenShakeCustomize(4.5f, 0.07f);
                })
            ));
        }

        void PlayEffectBig() {
            // Long timeline: the prefab loads at 3s, the panel recovers at 18s and the end effect
            // plays at 22s. The fake coins, fish settlement and shakes run in the parallel
            // sequences below.
            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(3f),
                GAction.CallFunc(() => {
                    Asset.LoadPrefab(transform, "effect", "effect_prefab_niu");
                    Audio.PlayEffect("boss_1525_bonus_last", false);
                }),
                GAction.DelayTime(15f),
                GAction.CallFunc(() => {
                    _PanelRecovery();
                }),
                GAction.DelayTime(4f),
                GAction.CallFunc(() => {
                    PlayEndEffect();
                })
            ));

            // Three bursts of fake coins at 11s, 11.5s and 12s. The last burst also settles
            // exploded fish, shows the carrier panel and starts a 2.5 second shake.
            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(11f),
                GAction.CallFunc(() => {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 4, 2);
                }),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() => {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 3, 3);
                }),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() => {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 4, 3);
                    _CaleExplodeFish();
                    _CarrierBallPanel();
                    GameEffect.inst.ScreenShakeCustomize(2.5f, 0.08f);
                })
            ));

            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(9.5f),
                GAction.CallFunc(() => {
                    // Shakes this object's transform for 3.5s with strength 125, vibrato 20 and
                    // randomness 90, starting at 9.5s.
                    transform.DOShakePosition(3.5f, 125.0f, 20, 90.0f);
                })
            ));

            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(explodeTime1),
                GAction.CallFunc(() => {
                    GameEffect.inst.ScreenShakeCustomize(4.5f, 0.07f);
                })
            ));
        }

        void PlayFakeCoinEffect() {
            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 2);
        }

        protected override void OnEventBossRound(params object[] arrs) {

			if ((int)arrs[0] != fishId)
                return;

            roundGain = (long)arrs[2];

            // The panel and rolling number are created on the first round, or whenever the rolling
            // number is missing. If either prefab fails to load, this round's gain is not shown.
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
            // Each round starts a fresh 3 second roll toward roundGain on the same rolling-number
            // component.
            roundRollingNumberGo.StartRolling(roundGain, rollTime);

		}

        void DealMusic() {
            gameObject.RunAction (GAction.Sequence (
                GAction.DelayTime(2f),
                GAction.CallFunc(() => {
                    // The background music ends and the fight music starts two seconds after the
                    // catch, inside the sequences above.
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                })
            ));
        }

		#endregion
		/// <summary>
		/// explodeTime1 sets the shake start and the prefab offset used by both timelines.
		/// </summary>
		float explodeTime1 = 4f;
		float explodeTime2 = 5.5f;
		float explodeTime3 = 11.2f;
		float explodeTime4 = 12.1f;
		float explodeTime5 = 13f;
	}
}
