/*
 * Runs a multi-round boss effect: after the carrier intro, _ModelEffect plays one round and
 * schedules the next after roundTime until round rounds have played. A round count of 5 is
 * special, because a longer extended finale replaces round 5 after round 4. Either path ends with
 * boss end, the local player's big win and a rating request. Each round's rotation comes from
 * _CalcRotation, keyed on roundCounter.
 */
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1504 : GameEffectBossBase
	{
        /// <summary>
        /// 150 / 24 = 6.25 s; the extended finale waits extendRoundTime - 4 = 2.25 s after its
        /// explosion before ending the music.
        /// </summary>
        private float extendRoundTime = 150.0f / 24 + 0.0f;

        protected override void _DieEventRound()
		{
			Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
			// Carrier and panel appear at 1.5 s and the first round at 4.5 s; later rounds are
			// chained by _ModelEffect itself.
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() => { _CarrierEffect(fishPos); _CarrierBallPanel(); }),
					GAction.DelayTime(3.0f),
					GAction.Sequence(
						GAction.CallFunc(() => { _ModelEffect(); }),
						GAction.DelayTime(roundTime)
					)
				)
			);
		}

		protected override void _ModelEffect()
		{
			roundCounter++;

			GameObject modelGo = Asset.LoadPrefab(transform, "effect", effectPrefab);

			if (modelGo == null)
			{
				Debug.LogWarning("modelGo == null : " + fishId);
				return;
			}

			modelGo.transform.localPosition = Vector2.zero;
			modelGo.transform.localEulerAngles = _CalcRotation();
			modelGo.RunAction
			(
				GAction.Sequence
				(
					GAction.DelayTime(roundCounter < round ? explodeTime : explodeTime + 0.1f),
					GAction.CallFunc(() => { _ExplodeEffect(); }),
					GAction.DelayTime(0.1f),
					GAction.CallFunc(() => { _CaleExplodeFish(); }),
					GAction.DelayTime(1.0f),
					GAction.BlendTo(1.0f, 0.0f),
					GAction.RemoveSelf()
				)
			);

			gameObject.RunAction
			(
				GAction.Sequence
				(
					GAction.DelayTime(roundTime),
					GAction.CallFunc(() =>
					{
						// With round 5, round 4 hands over to _ModelEffectExtended, so
						// roundCounter never reaches 5 and the end block below never runs.
						if (roundCounter == 4 && round == 5)
						{
							_ModelEffectExtended();
						}
						else if (roundCounter < round )
						{
							_ModelEffect();
						}
					})
				)
			);

			Audio.PlayEffect("boss_1504_bonus");
			// End sequence: boss end at roundTime + 2 s, big win 2.5 s later, rating request 2.5 s
			// after that.
			if (roundCounter == round)
			{
				gameObject.RunAction(
					GAction.Sequence(
						GAction.DelayTime(roundTime + 2.0f),
						GAction.CallFunc(() =>
						{
							BGMusicEnd();
							_PanelRecovery();
							EventCenter.Trigger("boss_end", fishId, fishResId);
						}),
						GAction.DelayTime(2.5f),
						GAction.CallFunc(() =>
						{
							if (seatId == Game.seatId)
							{
								GameEffect.inst.BigWin(gain, evtId, boxId);
							}
						}),
						GAction.DelayTime(2.5f),
						GAction.CallFunc(() =>
						{
							// 玩家评价请求
							GetRating();
						}),
						GAction.RemoveSelf()
					));
			}
		}

		private void _ModelEffectExtended()
		{
			GameObject effect = Asset.LoadPrefab(transform, "effect", "effect_prefab_jxs_4");
			effect.RunAction
			(
				GAction.Sequence(
					GAction.DelayTime(19.5f / 3),
					GAction.BlendTo(1.0f, 0.0f),
					GAction.RemoveSelf()
				)
			);

			carrierAni.Play("effect_prefab_jxs_ani_clip_4_01");

			// Three shakes 0.5 s apart from 1.9 s, a longer shake at 3.4 s, fish explosion at 5.5
			// s, music end at 7.75 s, boss end and big win at 10.25 s, rating request at 12.75 s.
			gameObject.RunAction
			(
				GAction.Sequence
				(
					GAction.DelayTime(1.9f),
					GAction.CallFunc(() => { GameEffect.inst.ScreenShake_1(); }),
					GAction.DelayTime(0.5f),
					GAction.CallFunc(() => { GameEffect.inst.ScreenShake_1(); }),
					GAction.DelayTime(0.5f),
					GAction.CallFunc(() => { GameEffect.inst.ScreenShake_1(); }),
					GAction.DelayTime(0.5f),
					GAction.CallFunc(() => { GameEffect.inst.ScreenShakeCustomize(2.5f, 0.05f); }),
					GAction.DelayTime(2.1f),
					GAction.CallFunc(() => { GameEffect.inst.ScreenShake_2(); _CaleExplodeFish(); }),
					GAction.DelayTime(extendRoundTime - 4.0f),
					GAction.CallFunc(() => { BGMusicEnd(); _PanelRecovery(); }),
					GAction.DelayTime(2.5f),
					GAction.CallFunc(() =>
					{
						EventCenter.Trigger("boss_end", fishId, fishResId);
						if (seatId == Game.seatId)
						{
							GameEffect.inst.BigWin(gain, evtId, boxId);
						}
					}),
					GAction.DelayTime(2.5f),
					GAction.CallFunc(() =>
					{
						// 玩家评价请求
						GetRating();
					}),
					GAction.RemoveSelf()
				)
			);
			Audio.PlayEffect("boss_1504_bonus_5");
		}

		private Vector3 _CalcRotation()
		{
			Vector3 rotation = new Vector3();
			// Twice the angle of the UI diagonal, in degrees: a 1136 by 640 UI gives 2 ×
			// atan(0.563), about 58.8°.
			float hwDegree = Mathf.Atan(Position.uiHeight / Position.uiWidth) * 180.0f / 3.1415927f * 2;
			// Rounds 1 to 4 get no tilt, a tilt of -hwDegree, that tilt mirrored by the 180° y
			// turn, and the mirror alone; any other count gets no rotation.
			switch (roundCounter)
			{
				case 1:
					rotation = new Vector3(0.0f, 0.0f, 0.0f);
					break;
				case 2:
					rotation = new Vector3(0.0f, 0.0f, -hwDegree);
					break;
				case 3:
					rotation = new Vector3(0.0f, 180.0f, -hwDegree);
					break;
				case 4:
					rotation = new Vector3(0.0f, 180.0f, 0.0f);
					break;
				default:
					rotation = Vector3.zero;
					break;
			}
			return rotation;
		}
    }
}
