/*
 * Runs a boss catch sequence. When a catch event for this fish arrives with result 3, it records
 * the win and plays an intro timeline. It then drives a combo counter on a loaded panel from 0 up
 * to totalScore, which is gain divided by the weapon's multiple, while a gain text rolls toward
 * gain in step. NextStage is the loop: each stage animation ends by calling NextStage again, which
 * picks a single, double or multiple stage at random until the count nears totalScore and
 * FinalStage takes over. After each count change SetGainRollingNumber sets a new roll target, and
 * FixedUpdate advances the roll. PlayFinalEffect then sends an explode request for nearby fish,
 * ends the boss and destroys its own game object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
	public class GameEffectFish1501 : GameEffectBossBase
	{
		/// <summary>
		/// Combo label inside ComboPanel; every count change writes "x" plus curScore into it.
		/// </summary>
		private Text scoreText;
		/// <summary>
		/// Combo count shown on the panel; it only grows, and FinalStage sets it to exactly
		/// totalScore at the end.
		/// </summary>
		private int curScore = 0;
		/// <summary>
		/// Target combo count, set by InitData to gain / weaponMultiple with integer division, so
		/// gain 50000 at multiple 100 gives 500. Its band (below 200, 200–299, 300–399, 400 and up)
		/// picks the step sizes in the three Get*Multiple methods.
		/// </summary>
		private int totalScore = 200;
		/// <summary>
		/// Multiple of the catching weapon; it divides gain into totalScore and scales the numbers
		/// printed on fake gold icons.
		/// </summary>
		private int weaponMultiple = 1;

		// -> boss bonus ui
		public GameObject ComboPanel;
		/// <summary>
		/// Splash particles loaded with the combo panel; stages set rateOverTime through the
		/// emission module below, and PlayFinalEffect destroys the component 2 s after the final
		/// stage starts.
		/// </summary>
		private ParticleSystem comboEffect;
		private ParticleSystem.EmissionModule comboEffectEmissionModule;
		/// <summary>
		/// Gain number on the carrier panel, rewritten on each fixed step while a roll runs.
		/// </summary>
		private TextMesh gainText;
		/// <summary>
		/// Hidden when the carrier panel loads and shown 0.2 s after the combo panel's first
		/// NextStage.
		/// </summary>
		private GameObject gainTextMask;
		private GameObject comboTextEffect;
		// <-

		// -> 数字滚动
		private float rollingTime = 1.5f;
		/// <summary>
		/// Set by each SetGainRollingNumber call and cleared once rollingAlpha passes 1;
		/// SetGainRollingText does nothing while it is false.
		/// </summary>
		private bool startRollingNumber = false;
		/// <summary>
		/// Set only in PlayFinalEffect, so only the last roll to finish plays the scale pulse in
		/// _NumberTextRollingEnd.
		/// </summary>
		private bool isRollingEnd = false;
		private int gainRollingNumber = 0;
		/// <summary>
		/// A new roll starts from the previous target, not from the number on screen, so a call
		/// made mid-roll makes the text jump to that target first.
		/// </summary>
		private int preRollingNumber = 0;
		/// <summary>
		/// Equals timer / rollingTime, the fraction of the current roll that has elapsed.
		/// </summary>
		private float rollingAlpha = 0.0f;
		private float timer;
		// <-

		// -> combo scale
		private Vector3 minSize = new Vector3(1.0f, 1.0f, 1.0f);
		/// <summary>
		/// Peak scale of a single-stage pulse; SingleStage resets it to 1.15, or to 1.5 when the
		/// next count lands on a hundred mark.
		/// </summary>
		private Vector3 maxSize = new Vector3(1.1f, 1.1f, 1.1f);
		// <-

		// -> boss特效stage播放计数
		private bool isPlayMultipleCombo;
		// <-

		protected override void OnEventCatchBoss(params object[] arr)
		{
			// Catch events arrive for every fish; only the one whose id is at index 3 belongs to
			// this effect.
			if ((int)arr[3] != fishId) return;

			int hitResult = (int)arr[0];
			this.seatId = (int)arr[1];
			this.catchWeaponId = (int)arr[5];
			this.isCarrierBall = (bool)arr[8];
			this.awakeRound = (int)arr[9];
			this.boxId = (int)arr[11];

			// Result 3 starts the full sequence; any other result just removes this effect's game
			// object.
			if (hitResult == 3)
			{
				this.round = (uint)(int)arr[6];
				this.gain = (int)arr[7];

				// Only the local player's catch registers a property event; its id is later handed
				// to BigWin.
				if (this.seatId == Game.seatId)
				{
					evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, this.gain, 101);
				}

				BossShake();
				GameEffect.inst.GoldBigExplode(fishView, 1f);
				Audio.PlayEffect(string.Concat("boss_", fishView.fishResId, "_shout"));
				// InitData must run before the combo starts, since NextStage and every stage read
				// totalScore.
				InitData();
				PlayEffect();
			}
			else
			{
				GameObject.Destroy(gameObject);
			}
		}

		private bool killFengHuangPlayerExit = false;
		private void InitData()
		{
			weaponMultiple = Config.GetWeapon(catchWeaponId).multiple;
			// Integer division drops any remainder of gain, but the rolled text still ends at
			// gain, because SetGainRollingNumber scales by curScore / totalScore and the count
			// finishes at totalScore.
			this.totalScore = this.gain / weaponMultiple;
		}

		private void PlayEffect()
		{
			Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
			// Intro timeline, measured from the catch: carrier and panel at 1.5 s, explosion
			// prefab at 4 s, screen effect, shake and carrier removal at 5.5 s, combo panel at 7
			// s. The carrier's flight ends about 4.5 s in, so it is removed only after it arrives.
			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() => { _CarrierEffect(fishPos); 	_CarrierBallPanel(); }),
					GAction.DelayTime(2.5f),
					GAction.CallFunc(() => { Asset.LoadPrefab(transform, "effect", "effect_explode_fh"); }),
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() =>
					{
						PlayScreenEffect();
						GameEffect.inst.ScreenShakeCustomize(2.0f, 0.08f);
						if (carrierGo) {
							Object.Destroy(carrierGo);
						}
					}),
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() =>
					{
						PlayComboEffect();
					})
				)
			);
		}

		private void PlayComboEffect()
		{
			// The panel starts hidden at zero scale, then after 0.4 s pops to 1.1 and settles to 1
			// before the first NextStage call starts the stage loop.
			ComboPanel = Asset.LoadPrefab(transform, "effect", "1501_combo");
			ComboPanel.transform.localScale = Vector3.zero;
			ComboPanel.SetActive(false);
			ComboPanel.RunAction(
				GAction.Sequence(
					GAction.DelayTime(0.4f),
					GAction.Show(),
					GAction.ScaleTo(0.1f, 1.1f, 1.1f, 1.1f),
					GAction.ScaleTo(1.0f / 30.0f, 1.0f, 1.0f, 1.0f),
					GAction.CallFunc(() =>
					{
						NextStage();
					}),
					GAction.DelayTime(0.2f),
					GAction.CallFunc(() =>
					{
						if (gainTextMask != null) gainTextMask.SetActive(true);
					})
				)
			);

			// These lookups run while the panel's sequence is still in its 0.4 s delay, so
			// scoreText and the particles are set before any stage uses them.
			scoreText = ComboPanel.GetComponentInChildren<Text>();

			// -> 小溅射特效
			comboEffect = Asset.LoadPrefab<Transform>(transform, "effect", "effect_prefab_fh").GetChild(0).GetComponentInChildren<ParticleSystem>();
			// <-
			comboEffectEmissionModule = comboEffect.emission;

			// -> boss特效时，combo边上的闪电效果, 达到300后才开启效果
			comboTextEffect = ComboPanel.transform.Find("lightning").gameObject;
			// <-

			Audio.PlayEffect("boss_1501_bonus_single");
		}

		private void PlayFinalEffect()
		{
			// Runs alongside FinalStage's panel animation: shake and splash removal at 2 s, fish
			// explosion at 3.5 s, the last roll at 5 s, boss end at 8.5 s, panel removal at 10 s,
			// and the win display and self-destruction at 13 s.
			GameObject ani = Asset.LoadPrefab(transform, "effect", "effect_explode_fh01");

			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(2.0f),
					GAction.CallFunc(() =>
					{
						GameEffect.inst.ScreenShakeCustomize(4.0f, 0.1f);
						Object.Destroy(comboEffect);
					}),
					GAction.DelayTime(2-0.5f),
					GAction.CallFunc(() => { _CaleExplodeFish(); }),
					GAction.DelayTime(2-0.5f),
					GAction.CallFunc(() => {
						// The last roll targets curScore / totalScore * gain; isRollingEnd makes
						// its finish play the scale pulse.
						SetGainRollingNumber();
						isRollingEnd = true;
					}),
					GAction.DelayTime(3.5f),
					GAction.CallFunc(() =>
					{
						_PanelRecovery();
						BGMusicEnd();
						EventCenter.Trigger("boss_end", fishId, fishResId);
					}),
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() =>
					{
						DisPlayScreenEffect();
						Object.Destroy(ComboPanel);
					}),
					GAction.DelayTime(3.0f),
					GAction.CallFunc(() =>
					{
						if (seatId == Game.seatId)
						{
							GameEffect.inst.BigWin(gain, evtId, boxId);
						}

						Object.Destroy(gameObject);
					})
				)
			);
		}

		private void SingleStage()
		{
			// This local variable hides the weaponMultiple field: here it is the count added by
			// this stage, from 1 to 4 depending on totalScore's band.
			int weaponMultiple = GetSingleComboMultiple();
			float waitTime = Random.Range(0.1f, 0.2f);						// 大倍率会显示略长
			float stayTime = Random.Range(0.2f / 3, 1.0f / 6);
			maxSize = new Vector3(1.15f, 1.15f, 1.15f);
			// Checked before the count is added: at curScore 99 the next count reaches a hundred
			// mark, so the pulse is bigger (1.5) and slower (2/3 s).
			if ((curScore + 1) % 100 == 0)
			{
				waitTime = 2.0f / 3;
				stayTime = 0.2f / 3;
				maxSize = new Vector3(1.5f, 1.5f, 1.5f);
			}

			// The count and label change immediately below; NextStage, fake gold and the new roll
			// target run only after the pulse ends, so they see the updated count.
			ComboPanel.RunAction(
				GAction.Sequence(
					GAction.ScaleTo(1.0f / 30.0f, maxSize.x, maxSize.y, maxSize.z),
					GAction.ScaleTo(waitTime, minSize.x, minSize.y, minSize.z),
					GAction.DelayTime(stayTime),
					GAction.CallFunc(() =>
					{
						NextStage();
						FakeGoldFly();
						SetGainRollingNumber();
					})
				)
			);

			curScore += weaponMultiple;
			scoreText.text = "x" + curScore;

			// Single and double stages keep the splash at 4 per second; MultipleStage raises it to
			// 12 partway through.
			comboEffectEmissionModule.rateOverTime = 4.0f;
		}

		private void DoubleStage()
		{
			// Repeats 2 or 3 times, because the int upper bound is exclusive; each repeat runs a
			// pulse and a +1 callback side by side.
			int mutiple = UnityEngine.Random.Range(2, 4);
			float appearTime = 0.1f;
			if ((curScore + 1) % 100 == 0)
			{
				appearTime = 2.0f / 3;
				maxSize = new Vector3(1.5f, 1.5f, 1.5f);
			}

			ComboPanel.RunAction(
				GAction.Sequence(
					GAction.Repeat(
						GAction.Spawn(
							GAction.Sequence(
								GAction.ScaleTo(1.0f / 30.0f, 1.1f, 1.1f, 1.1f),
								GAction.ScaleTo(appearTime, 1.0f, 1.0f, 1.0f)	// 大倍率会显示略长
							),
							GAction.CallFunc(() =>
							{
								curScore++;
								scoreText.text = "x" + curScore;
								FakeGoldFly();
								SetGainRollingNumber();
							})
						),
						(uint)mutiple
					),
					GAction.CallFunc(() =>
					{
						NextStage();
					})
				)
			);

			comboEffectEmissionModule.rateOverTime = 4.0f;
		}

		private void MultipleStage()
		{
			// The burst part repeats 19 to 29 times; with the 6 warm-up pulses, a multiple stage
			// adds at least 25.
			int mutiple = UnityEngine.Random.Range(19, 30);
			int multipleCounter = 1;

			// Six +1 pulses come first, then the splash rate rises and the panel jumps to 1.5.
			// Each burst pulse adds GetComboMultiple, shakes the screen and scales by 1.1 then
			// 0.912, a net 1.0032, so 29 pulses grow the panel from 1.5 to about 1.65 before the
			// 0.5 s return to 1.
			ComboPanel.RunAction(
				GAction.Sequence(
					GAction.Repeat(
						GAction.Spawn(
							GAction.Sequence(
								GAction.ScaleTo(0.2f / 3, 1.1f, 1.1f, 1.1f),
								GAction.ScaleTo(1.0f / 6, 1.0f, 1.0f, 1.0f)
							),
							GAction.CallFunc(() =>
							{
								curScore++;
								scoreText.text = "x" + curScore;
								FakeGoldFly();
								SetGainRollingNumber();
							})
						),
						6
					),
					GAction.CallFunc(() =>
					{
						comboEffectEmissionModule.rateOverTime = 12.0f;
					}),
					GAction.ScaleTo(1.0f / 30.0f, 1.5f, 1.5f, 1.5f),	// 大倍率会显示略长
					GAction.Repeat(
						GAction.Spawn(
							GAction.Sequence(
								GAction.ScaleBy(1.0f / 30.0f, 1.1f, 1.1f, 1.1f),
								GAction.ScaleBy(0.2f / 3, 0.912f, 0.912f, 0.912f)	// 大倍率会显示略长
							),
							GAction.CallFunc(() =>
							{
								curScore += GetComboMultiple();
								multipleCounter++;
								scoreText.text = "x" + curScore;
								FakeGoldFly();
								ScreenShake();
								SetGainRollingNumber();
							})
						),
						(uint)mutiple
					),
					GAction.ScaleTo(0.5f, 1.0f, 1.0f, 1.0f),
					GAction.CallFunc(() =>
					{
						Audio.StopEffect("boss_1501_bonus");
						Audio.PlayEffect("boss_1501_bonus_single");
						NextStage();
					})
				)
			);

			// Starts with the burst and swaps the single-hit sound for the bonus sound; the last
			// callback above swaps them back.
			PlaySmallExplodeEffect();
		}

		private void NextStage()
		{
			// Checked at every stage change, so the lightning turns on at the first stage boundary
			// at or above 300 and then stays on.
			if (curScore >= 300 && !comboTextEffect.activeSelf)
			{
				comboTextEffect.SetActive(true);
			}

			// FinalStage takes over once the count is within one final multiple of totalScore:
			// with totalScore 500 that multiple is 90, so it starts at 410 or above.
			if (curScore >= (totalScore - GetFinalMultiple()))
			{
				FinalStage();
			}
			else
			{
				if (isPlayMultipleCombo) return;

				float multipleProbability = 0.15f;
				float doubleProbability = 0.4f;
				float probability = UnityEngine.Random.Range(0.0f, 1.0f);
				// Multiple stages need curScore 15 or more; below that, a roll under 0.15 falls
				// through to DoubleStage, so doubles come 40% of the time instead of 25%.
				if (probability < multipleProbability && curScore >= 15)
				{
					MultipleStage();
				}
				else if (probability < doubleProbability)
				{
					DoubleStage();
				}
				else
				{
					SingleStage();
				}
			}
		}

		private void FinalStage()
		{
			PlayFinalEffect();
			// step is 1, 2 or 3. The repeat stops one step short of the target: with totalScore
			// 500, curScore 412 and step 3, 88 / 3 - 1 = 28 pulses bring the count to 496, and the
			// callback after the repeat sets exactly 500. Max keeps the repeat count at 0 when
			// curScore is already close to or past totalScore.
			int step = GetFinalMultiple() / 30;
			int roundNum = Mathf.Max(0, (totalScore - curScore) / step - 1);
			// Each final pulse lasts 2/30 s, so with 28 pulses the count is set to totalScore
			// about 4.3 s after this call, before PlayFinalEffect's last roll at 5 s.
			ComboPanel.RunAction(
				GAction.Sequence(
					GAction.DelayTime(2.4f),
					GAction.ScaleTo(1.0f / 30.0f, 1.3f, 1.3f, 1.3f),
					GAction.Repeat(
						GAction.Spawn(
							GAction.Sequence(
								GAction.ScaleBy(1.0f / 30.0f, 1.1f, 1.1f, 1.1f),
								GAction.ScaleBy(1.0f / 30.0f, 0.912f, 0.912f, 0.912f)
							),
							GAction.CallFunc(() =>
							{
								curScore += step;
								scoreText.text = "x" + curScore;
								FakeGoldFly();
								ScreenShake();
								SetGainRollingNumber();
							})
						),
						(uint)roundNum
					),
					GAction.ScaleTo(1.0f / 30.0f, 2.5f, 2.5f, 2.5f),
					GAction.CallFunc(() =>
					{
						scoreText.text = "x" + totalScore;
						curScore = totalScore;
						Audio.StopEffect("boss_1501_bonus_last");
					}),
					GAction.DelayTime(0.2f / 3),		// for ani show scoreText
					GAction.ScaleTo(1.2f, 1.0f, 1.0f, 1.0f),
					GAction.DelayTime(1f),
					GAction.CallFunc(() =>
					{
					})
				)
			);
			// The bonus and single sounds stop here; the last-stage sound stops when the count is
			// set to totalScore.
			Audio.StopEffect("boss_1501_bonus");
			Audio.StopEffect("boss_1501_bonus_single");
			Audio.PlayEffect("boss_1501_bonus_last");
		}

		private void PlaySmallExplodeEffect()
		{
			Audio.StopEffect("boss_1501_bonus_single");
			Audio.PlayEffect("boss_1501_bonus");
			// Picks one of three effect prefabs; only the first gets a random z rotation, and each
			// one is destroyed after 1.5 s, when the follow-up explosion loads.
			int ranNum = UnityEngine.Random.Range(1, 4);
			GameObject effect = Asset.LoadPrefab(transform, "effect", "effect_prefab_fh00_" + ranNum);
			if (ranNum == 1)
			{
				float rot = UnityEngine.Random.Range(0, 360);
				effect.transform.localEulerAngles = new Vector3(0.0f, 0.0f, rot);
			}
			Object.Destroy(effect, 1.5f);

			gameObject.RunAction(
				GAction.Sequence(
					GAction.DelayTime(1.5f),
					GAction.CallFunc(() =>
					{
						GameObject go = Asset.LoadPrefab(transform, "effect", "effect_explode_fh00_1");
						Object.Destroy(go, 3.0f);
					})
				)
			);
		}

		protected override void _CaleExplodeFish()
		{
			// -> 由玩家死亡引爆后，小号引爆范围边缘鱼
			if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
			{
				return;
			}

			List<int> explodeIds = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 2f);	// 爆炸引爆需要内圈检查
			NetSender.PloenixExplode(fishId, explodeIds, seatId);
			// <-
		}

		protected override void OnEventBossRound(params object[] arrs)
		{
			int remain = (int)arrs[0];
		}

		protected override void _CarrierBallPanel()
		{
			// The panel prefab is chosen by fishResId; if none loads, the mask and gain text stay
			// unset.
			carrierBallPanel = Asset.LoadPrefab(transform, "effect", string.Concat("panel_", fishView.fishResId));

			if (carrierBallPanel == null) return;
			Vector2 panelPosition = Position.GetBossScorePanelPositionUI();
			Transform[] childTrans = carrierBallPanel.GetComponentsInChildren<Transform>();
			// GetComponentsInChildren includes the root, so the whole panel goes onto the UI
			// layer.
			for (int i = 0; i < childTrans.Length; i++)
			{
				childTrans[i].gameObject.layer = LayerMask.NameToLayer("UI");
			}

			carrierBallPanel.transform.localPosition = panelPosition;
			carrierBallPanel.SetActive(false);
			// Alpha is forced to 0 before the panel is shown, then fades to 1 over 1 s, so the
			// panel never appears at full opacity at once.
			carrierBallPanel.RunAction(
				GAction.Sequence(
					GAction.BlendTo(0.0f, 0.0f),
					GAction.Show(),
					GAction.BlendTo(1.0f, 1.0f)
				)
			);
			// As the first sibling, it is drawn before the other children of its parent.
			carrierBallPanel.transform.SetAsFirstSibling();

			gainText = carrierBallPanel.GetComponentInChildren<TextMesh>();
			gainTextMask = carrierBallPanel.transform.Find("mask").gameObject;
			if (gainTextMask != null) gainTextMask.SetActive(false);
		}

		private void SetGainRollingNumber()
		{
			startRollingNumber = true;
			timer = 0.0f;
			rollingAlpha = 0.0f;

			preRollingNumber = gainRollingNumber;
			// The target is the share of gain matching the count: curScore 100 of totalScore 500
			// with gain 50000 gives 10000. Every roll lasts 2 s, replacing the field's 1.5 s
			// starting value.
			gainRollingNumber = Mathf.RoundToInt((float)curScore / (float)totalScore * gain);
			rollingTime = 2.0f;
		}

		private void SetGainRollingText()
		{
			if (!startRollingNumber) return;

			// Lerp clamps alpha to 1, so the step that passes 1 already shows the target; the next
			// call only ends the roll.
			if (rollingAlpha > 1.0f)
			{
				if (isRollingEnd)
				{
					_NumberTextRollingEnd();
				}
				startRollingNumber = false;
				return;
			}

			// This runs from FixedUpdate, where Time.deltaTime is the fixed step, so a roll spans
			// 2 s of game time regardless of frame rate.
			timer += Time.deltaTime;
			rollingAlpha = timer / rollingTime;
			int number = Mathf.RoundToInt(Mathf.Lerp(preRollingNumber, gainRollingNumber, rollingAlpha));
			gainText.text = Utils.GetGainNumberString(number);
		}

		private void _NumberTextRollingEnd()
		{
			// Instantly doubles x and y, then halves them over 1.5 s, ending at the original
			// scale.
			gainText.gameObject.RunAction(
				GAction.Sequence(
					GAction.ScaleBy(0.0f, 2.0f, 2.0f, 1.0f),
					GAction.ScaleBy(1.0f * 1.5f, 1.0f / 2.0f, 1.0f / 2.0f, 1.0f)
				)
			);
		}

		private void FixedUpdate()
		{
			SetGainRollingText();
		}

		private void ScreenShake()
		{
			GameEffect.inst.ScreenShakeCustomize(3.0f, 0.05f);
		}

		// 玩家倍率 -> 玩家播放boss特效的倍率
		private int GetSingleComboMultiple()
		{
			int multiple = 1;
			// Count added by SingleStage: 1 below 200, 1–2 for 200–299, 2–3 for 300–399, and 3–4
			// from 400 up, since int Range excludes its upper bound.
			if (this.totalScore < 200)
			{
				multiple = 1;
			}
			else if (this.totalScore >= 200 && this.totalScore < 300)
			{
				multiple = UnityEngine.Random.Range(1, 3);
			}
			else if (this.totalScore >= 300 && this.totalScore < 400)
			{
				multiple = UnityEngine.Random.Range(2, 4);
			}
			else
			{
				multiple = UnityEngine.Random.Range(3, 5);
			}
			return multiple;
		}

		private int GetComboMultiple()
		{
			// Count added per MultipleStage burst pulse; with the exclusive upper bound it is 1
			// below 300 and 2 from 300 up.
			int multiple = 1;
			if (this.totalScore < 200)
			{
				multiple = 1;
			}
			else if (this.totalScore >= 200 && this.totalScore < 300)
			{
				multiple = UnityEngine.Random.Range(1, 2);
			}
			else if (this.totalScore >= 300 && this.totalScore < 400)
			{
				multiple = 2;
			}
			else
			{
				multiple = UnityEngine.Random.Range(2, 3);
			}
			return multiple;
		}

		private int GetFinalMultiple()
		{
			// Size of the final window: FinalStage starts within this many counts of totalScore,
			// and a thirtieth of it is the final step.
			int multiple = 1;
			if (this.totalScore < 200)
			{
				multiple = 30;
			}
			else if (this.totalScore >= 200 && this.totalScore < 300)
			{
				multiple = 60;
			}
			else if (this.totalScore >= 300 && this.totalScore < 400)
			{
				multiple = 60;
			}
			else
			{
				multiple = 90;
			}
			return multiple;
		}

		private void FakeGoldFly()
		{
			// Only counts divisible by 3 spawn an icon; a stage that adds 2 or more at once can
			// step over a multiple of 3.
			if (curScore % 3 != 0) return;
			// Picks a random spot within ±568 by ±320 of this object and a label equal to the
			// weapon multiple times 1, 2 or 3.
			float x = UnityEngine.Random.Range(-568, 568);
			float y = UnityEngine.Random.Range(-320, 320);
			int otherMulitple = UnityEngine.Random.Range(1, 4);

			GameObject goldIcon = Asset.LoadPrefab(transform, "effect", "1501_fakegold");
			goldIcon.transform.localPosition = new Vector3(x, y);
			goldIcon.transform.localScale = Vector3.zero;
			goldIcon.GetComponentInChildren<TextMesh>().text = (weaponMultiple * otherMulitple).ToString();
			// Pops to 1.5, settles, holds about 1 s, then shrinks to zero and removes itself.
			goldIcon.RunAction(
				GAction.Sequence(
					GAction.ScaleTo(1.0f / 6, 1.5f, 1.5f, 1.0f).Ease(EaseType.QuadOut),
					GAction.DelayTime(1.0f / 30.0f),
					GAction.ScaleTo(0.2f / 2, 1.0f, 1.0f, 1.0f),
					GAction.DelayTime(1.0f),
					GAction.ScaleTo(0.2f / 2, 1.2f, 1.2f, 1.0f),
					GAction.ScaleTo(0.2f, 0.0f, 0.0f, 1.0f),
					GAction.RemoveSelf()
				));
		}

		protected override void _CarrierEffect(Vector2 _fishPos)
		{	
			Vector3 stopPos = new Vector3(_fishPos.x, _fishPos.y, 0.0f);	// 起点
			Vector3 flyPos = new Vector3(0.0f, 0.0f, -400.0f);  			// 终点,屏幕中心

			carrierGo = Asset.LoadPrefab(transform, "effect", carrierPrefab);
			if (carrierGo == null )
			{
				Debug.LogWarning("carrierGo == null :" + fishId);
				return;
			}

			carrierAni = carrierGo.GetComponentInChildren<Animator>();
			if (carrierAni == null)
			{
				Debug.LogWarning("carrierGo.animator == null");
			}

			// The start point passes through _CarrierEffectPositionRestrcit, and the drop ray
			// spawned first uses the same point.
			var fishPosRestrcit = _CarrierEffectPositionRestrcit(stopPos);
			carrierGo.transform.localPosition = fishPosRestrcit;
			carrierGo.transform.localScale = Vector3.zero;
			// The ray appears at once. The carrier grows over 0.2 s after 34/30 s, the music
			// switches 2/3 s later, then the carrier flies to the screen center over 1 s, about 3
			// s in total.
			carrierGo.RunAction
			(
				GAction.Sequence
				(
					GAction.CallFunc(() =>
					{
						GameObject go = Asset.LoadPrefab(transform, "effect", "drop_ray");
						if (go == null)
						{
							Debug.LogWarning("drop_ray == null : " + fishId);
							return;
						}

						go.transform.localPosition = fishPosRestrcit;						
					}),
					GAction.DelayTime(34.0f / 30.0f),
					GAction.ScaleTo(0.2f, 1.0f, 1.0f, 1.0f),
					GAction.DelayTime(2.0f / 3),
					GAction.CallFunc(() =>
					{
						EventCenter.Trigger("special_game_music_end", "bg_boss_coming", "");	// 暂停背景音乐
						EventCenter.Trigger("special_game_music_begin", "boss_event_start");
					}),
					GAction.MoveTo(1.0f, flyPos).Ease(EaseType.CubicOut)

				)
			);

			Audio.PlayEffect(string.Concat("boss_", fishView.fishResId, "_carrier"));
		}
	}
}
