/*
 * Runs the catch sequence for one boss fish, the one whose id is in fishId. It listens for catch,
 * death and round events, and Init copies its timings and prefab names from the boss config. When
 * the catch event arrives, it leads either to the carrier-ball path (_DieEventNormal) or to the
 * round path (_DieEventRound). In the round path, _ModelEffect and OnModelEffectFinish call each
 * other through Invoke until roundCounter reaches round, and then PlayEndEffect shows the panel
 * recovery, big win and share steps. seatId, gain, round, boxId and evtId are set by the catch
 * event and read later by the timed callbacks, and subclasses override the virtual steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class GameEffectBossBase : MonoBehaviour
	{
		/// <summary>
		/// These Inspector defaults are replaced by the boss config in Init whenever the fish and
		/// its config are found.
		/// </summary>
		public float explodeTime = 2f;

		public float extendExplodeTime = 2f;

		/// <summary>
		/// Seat of the catching player. Comparing it with Game.seatId decides the local-only steps:
		/// property event, big win, share, settle box and the explode request.
		/// </summary>
		protected int seatId;

		protected int gain;

		protected long roundGain;

		/// <summary>
		/// Taken from the catch event; when it is positive and the seat is local, OnDisable hands
		/// it to the settle box together with evtId.
		/// </summary>
		protected int boxId;

		protected int catchWeaponId;

		public int fishId;

		public int fishResId;

		protected int evtId;

		/// <summary>
		/// Number of explosion rounds, which is the catch event's round value plus one;
		/// roundCounter counts how many rounds _ModelEffect has started.
		/// </summary>
		public uint round;

		protected int roundCounter;

		protected int maxRound;

		public float roundTime = 4f;

		public float extendRoundTime = 4f;

		public float explodeFishDieDelayTime;

		public float extendExplodeFishDieDelayTime;

		public string effectPrefab = "";

		public string explodePrefab = "";

		public string carrierPrefab = "";

		public string carrierBallPrefab = "";

		public string extendEffectPrefab = "";

		public string screenEdgeEffect = "";

		protected int[] scoreMultiple;

		public FishView fishView;

		protected GameEffectCounter counterGo;

		protected GameEffectBossPanelRoundGain roundRollingNumberGo;

		protected GameObject carrierGo;

		protected GameObject carrierBallGo;

		protected GameObject carrierBallPanel;

		protected Animator carrierAni;

		protected GameObject screenEffect;

		protected GameObject awakeMaskGo;

		public bool isLastWave;

		protected string bgMusic = "bg_boss_coming";

		protected string fightMusic = "boss_event_start";

		protected string fightEndMusic = "boss_event_end";

		protected string fightMusicAwake = "boss_event_start_awake";

		protected string fightEndMusicAwake = "boss_event_end_awake";

		protected bool isAwake;

		/// <summary>
		/// Round number at which the awake stage starts; the catch event overwrites the default.
		/// </summary>
		public int awakeRound = 5;

		protected float awakeRaiseTime = 2f;

		protected bool isCarrierBall;

		protected int cannonItemId;

		protected bool isDropCannon;

		protected float bigWinDelayTime = 1f;

		/// <summary>
		/// Every handler added here is removed with the same delegate in OnDisable, so a disabled
		/// effect no longer reacts to events.
		/// </summary>
		private void OnEnable()
		{
			EventCenter.Listen("catch_boss", OnEventCatchBoss);
			EventCenter.Listen("fish_die", OnEventFishDie);
			EventCenter.Listen("boss_catch_round", OnEventBossRound);
			EventCenter.Listen("boss_bullet_time", OnEventBulletTime);
			EventCenter.Listen("boss_event", OnEventBOSSEvent);
		}

		private void OnDisable()
		{
			EventCenter.Ignore("catch_boss", OnEventCatchBoss);
			EventCenter.Ignore("fish_die", OnEventFishDie);
			EventCenter.Ignore("boss_catch_round", OnEventBossRound);
			EventCenter.Ignore("boss_bullet_time", OnEventBulletTime);
			EventCenter.Ignore("boss_event", OnEventBOSSEvent);
			if (boxId > 0 && seatId == Game.seatId)
			{
				GameEffectSettleBox.GetSettleBox(boxId, evtId);
			}
		}

		private void Start()
		{
			Init();
		}

		/// <summary>
		/// Finds the fish in the single-mode or the network view. If the fish or its config is
		/// missing, the method logs a warning and the field defaults stay in use.
		/// </summary>
		protected virtual void Init()
		{
			if (Game.isSingleMode)
			{
				fishView = GameViewSingleMode.inst.GetFishByFishId(fishId);
			}
			else
			{
				fishView = GameView.inst.GetFishByFishId(fishId);
			}
			if (fishView == null)
			{
				Debug.LogWarning("fishNode == null:" + fishId);
				return;
			}
			Config.ConfigBossEffect configBossEffect = Config.GetConfigBossEffect(fishView.fishResId);
			if (configBossEffect == null)
			{
				Debug.LogWarning("config == null :" + fishId + "  fishResId:" + fishView.fishResId);
				return;
			}
			Debug.LogWarning("Init BOSS effect:" + fishView.fishResId);
			explodeTime = configBossEffect.explodeTime;
			extendExplodeTime = configBossEffect.extendExplodeTime;
			roundTime = configBossEffect.roundTime;
			extendRoundTime = configBossEffect.extendRoundTime;
			explodeFishDieDelayTime = configBossEffect.explodeFishDieDelayTime;
			extendExplodeFishDieDelayTime = configBossEffect.extendExplodeFishDieDelayTime;
			effectPrefab = configBossEffect.effectPrefab;
			explodePrefab = configBossEffect.explodePrefab;
			carrierPrefab = configBossEffect.carrierPrefab;
			carrierBallPrefab = configBossEffect.carrierBallPrefab;
			extendEffectPrefab = configBossEffect.extendEffectPrefab;
			screenEdgeEffect = configBossEffect.screenEdgeEffect;
			cannonItemId = configBossEffect.dropCannonId;
			fishResId = fishView.fishResId;
		}

		/// <summary>
		/// arr[0] is the fish id and arr[2] a kind value. Only a kind other than 3 destroys the
		/// effect; on the last wave it also ends the background boss music first.
		/// </summary>
		protected virtual void OnEventFishDie(params object[] arr)
		{
			int num = (int)arr[0];
			int num2 = (int)arr[2];
			if (num != fishId)
			{
				return;
			}
			if (num2 != 3)
			{
				if (isLastWave)
				{
					EventCenter.Trigger("special_game_music_end", bgMusic);
					Debug.Log(" EventCenter.Trigger(Events.SPECIAL_GAME_MUSIC_END, bgMusic)" + bgMusic);
				}
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}

		/// <summary>
		/// Reads the catch payload by position: 0 kind, 1 seat, 3 fish id, 4 dropped items, 5
		/// weapon, 6 round, 7 gain, 8 carrier-ball flag, 9 awake round, 10 max round, 11 box. A
		/// kind other than 3 destroys the effect.
		/// </summary>
		protected virtual void OnEventCatchBoss(params object[] arr)
		{
			if ((int)arr[3] != fishId)
			{
				return;
			}
			int num = (int)arr[0];
			seatId = (int)arr[1];
			catchWeaponId = (int)arr[5];
			isCarrierBall = (bool)arr[8];
			awakeRound = (int)arr[9];
			maxRound = (int)arr[10];
			boxId = (int)arr[11];
			if (num == 3)
			{
				// The payload round is zero-based; for example arr[6] = 4 gives round 5, and
				// maxRound grows by one in the same way.
				round = (uint)(int)arr[6];
				round++;
				maxRound++;
				gain = (int)arr[7];
				if (seatId == Game.seatId)
				{
					// Only the local player registers the property event; the returned evtId is
					// later passed to BigWin and to the settle box.
					evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain, 101);
				}
				BossShake();
				GameEffect.inst.GoldBigExplode(fishView, boxId);
				Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
				// The carrier-ball path is taken only when the flag is set and round is 1, that
				// is, when arr[6] was 0.
				if (isCarrierBall && round == 1)
				{
					_DieEventNormal();
				}
				else
				{
					_DieEventRound();
				}
				// The effects above have already started, so a null item list only skips the
				// cannon check. Any item equal to cannonItemId makes CannonDrop run at the end.
				List<MsgCommonItem> list = (List<MsgCommonItem>)arr[4];
				if (list == null)
				{
					return;
				}
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].itemId == cannonItemId)
					{
						isDropCannon = true;
					}
				}
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}

		/// <summary>
		/// The panel and its rolling number are loaded lazily, on the first round or whenever the
		/// rolling number is missing. Rolling lasts 4 s once roundCounter has reached awakeRound
		/// (for example 5 of 5) and 2 s before that.
		/// </summary>
		protected virtual void OnEventBossRound(params object[] arrs)
		{
			if ((int)arrs[0] != fishId)
			{
				return;
			}
			roundGain = (long)arrs[2];
			if (roundCounter == 0 || roundRollingNumberGo == null)
			{
				if (carrierBallPanel == null)
				{
					carrierBallPanel = Asset.LoadPrefab(base.transform, "effect", "panel_" + fishView.fishResId);
				}
				if (carrierBallPanel == null)
				{
					return;
				}
				roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
				if (roundRollingNumberGo == null)
				{
					return;
				}
				roundRollingNumberGo.bossId = fishId;
			}
			float duration = ((roundCounter >= awakeRound) ? 4f : 2f);
			roundRollingNumberGo.StartRolling(roundGain, duration);
		}

		/// <summary>
		/// After 1.5 s the carrier ball appears and the background music ends; 15 s later the
		/// effect object removes itself.
		/// </summary>
		private void _DieEventNormal()
		{
			Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.5f), GAction.CallFunc(delegate
			{
				_CarrierBallEffect(fishPos);
				EventCenter.Trigger("special_game_music_end", bgMusic);
			}), GAction.DelayTime(15f), GAction.RemoveSelf()));
		}

		/// <summary>
		/// The ball flies toward the player's seat, pushed 200 units up or down (down for relative
		/// seats above 2). Flight time is log10(distance + 1), so a distance of 999 takes 3 s.
		/// </summary>
		protected void _CarrierBallEffect(Vector2 _fishPos)
		{
			Vector3 vector = new Vector3(_fishPos.x, _fishPos.y, 0f);
			int relativeSeat = Position.GetRelativeSeat(seatId);
			Vector3 vector2 = (Vector3)Position.GetSeatPositionUI(relativeSeat);
			vector2.y += ((relativeSeat > 2) ? (-200) : 200);
			float num = Mathf.Log10(Vector2.Distance(vector2, _fishPos) + 1f);
			carrierBallGo = Asset.LoadPrefab(base.transform, "effect", carrierBallPrefab);
			if (carrierBallGo == null)
			{
				Debug.LogWarning("carrierBallGo == null :" + fishId + "    " + carrierBallPrefab);
				return;
			}
			Vector3 fishPosRestrcit = (Vector3)_CarrierEffectPositionRestrcit(vector);
			carrierBallGo.transform.localPosition = fishPosRestrcit;
			carrierBallGo.transform.localScale = Vector3.zero;
			// Timeline: a drop ray is spawned at the fish, then a 1.133 s wait, a 0.2 s scale-up
			// and a 2/3 s wait; the number and the panel are then added before the eased flight.
			carrierBallGo.RunAction(GAction.Sequence(GAction.CallFunc(delegate
			{
				GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "drop_ray");
				if (gameObject == null)
				{
					Debug.LogWarning("drop_ray == null : " + fishId);
				}
				else
				{
					gameObject.transform.localPosition = fishPosRestrcit;
				}
			}), GAction.DelayTime(1.1333333f), GAction.ScaleTo(0.2f, 1f, 1f, 1f), GAction.DelayTime(2f / 3f), GAction.CallFunc(delegate
			{
				_CarrierBallRollingNum();
				_CarrierBallPanel();
			}), GAction.MoveTo(num, vector2).Ease(EaseType.CubicOut)));
			Audio.PlayEffect("boss_carrier_drop");
		}

		protected void _CarrierBallRollingNum()
		{
			// The floating number is attached to the ball and shifted 40 units down. Only when it
			// loads is the whole boss effect scheduled for destruction 5 s later.
			GameEffectCarrierBallFloatNumber gameEffectCarrierBallFloatNumber = Asset.LoadPrefab<GameEffectCarrierBallFloatNumber>(carrierBallGo.transform, "effect", "rollingNumber");
			if (!(gameEffectCarrierBallFloatNumber == null))
			{
				gameEffectCarrierBallFloatNumber.gain = gain;
				gameEffectCarrierBallFloatNumber.seatId = seatId;
				gameEffectCarrierBallFloatNumber.transform.localPosition += new Vector3(0f, -40f, 0f);
				UnityEngine.Object.Destroy(base.gameObject, 5f);
			}
		}

		/// <summary>
		/// By default the panel sits 180 units from the seat at z -300. Outside the first
		/// carrier-ball round it moves to the boss score panel position, and every child is put on
		/// the UI layer.
		/// </summary>
		protected virtual void _CarrierBallPanel()
		{
			if (carrierBallPanel == null)
			{
				carrierBallPanel = Asset.LoadPrefab(base.transform, "effect", "panel_" + fishView.fishResId);
			}
			if (carrierBallPanel == null)
			{
				return;
			}
			int relativeSeat = Position.GetRelativeSeat(seatId);
			Vector3 vector = (Vector3)Position.GetSeatPositionUI(relativeSeat);
			vector.y += ((relativeSeat > 2) ? (-180) : 180);
			vector.z += -300f;
			if (!isCarrierBall || round != 1)
			{
				vector = (Vector3)Position.GetBossScorePanelPositionUI();
				Transform[] componentsInChildren = carrierBallPanel.GetComponentsInChildren<Transform>();
				Transform[] array = componentsInChildren;
				foreach (Transform transform in array)
				{
					transform.gameObject.layer = LayerMask.NameToLayer("UI");
				}
			}
			carrierBallPanel.transform.localPosition = vector;
			// The panel is hidden first so that the sequence can set alpha to 0, show it, and fade
			// it in over 1 s.
			carrierBallPanel.SetActive(false);
			GameObject obj = carrierBallPanel;
			GAction action = GAction.Sequence(GAction.BlendTo(0f, 0f), GAction.Show(), GAction.BlendTo(1f, 1f));
			obj.RunAction(action);
			carrierBallPanel.transform.SetAsFirstSibling();
		}

		/// <summary>
		/// Waits 1.5 s, eases the panel back to the seat position over 2 s, and removes it 2 s
		/// later.
		/// </summary>
		protected void _PanelRecovery()
		{
			if (!(carrierBallPanel == null))
			{
				int relativeSeat = Position.GetRelativeSeat(seatId);
				Vector3 vector = (Vector3)Position.GetSeatPositionUI(relativeSeat);
				vector.y += ((relativeSeat > 2) ? (-180) : 180);
				vector.z += -300f;
				GameObject obj = carrierBallPanel;
				GAction action = GAction.Sequence(GAction.DelayTime(1.5f), GAction.MoveTo(2f, vector).Ease(EaseType.CubicOut), GAction.DelayTime(2f), GAction.RemoveSelf());
				obj.RunAction(action);
			}
		}

		/// <summary>
		/// Timeline: after 1.5 s the carrier and panel appear, and 3 s after that the first round
		/// starts.
		/// </summary>
		protected virtual void _DieEventRound()
		{
			Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.5f), GAction.CallFunc(delegate
			{
				_CarrierEffect(fishPos);
				_CarrierBallPanel();
			}), GAction.DelayTime(3f), GAction.CallFunc(delegate
			{
				_ModelEffect();
			})));
		}

		/// <summary>
		/// roundCounter is incremented first, so inside this round it holds the round's 1-based
		/// number.
		/// </summary>
		protected virtual void _ModelEffect()
		{
			roundCounter++;
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", effectPrefab);
			if (gameObject == null)
			{
				return;
			}
			// Rounds after awakeRound - 1 last roundTime + awakeRaiseTime. With roundTime 4 and
			// awakeRound 5, rounds 1-4 last 4 s and round 5 onward 6 s. The final wait subtracts
			// the earlier delays so that the prefab is removed at delaySec.
			float delaySec = ((awakeRound - 1 < roundCounter) ? (roundTime + awakeRaiseTime) : roundTime);
			GameObject obj = gameObject;
			GAction action = GAction.Sequence(GAction.DelayTime(explodeTime), GAction.CallFunc(delegate
			{
				_ExplodeEffect();
			}), GAction.DelayTime(explodeFishDieDelayTime), GAction.CallFunc(delegate
			{
				_CaleExplodeFish();
			}), GAction.DelayTime(delaySec - explodeTime - explodeFishDieDelayTime), GAction.RemoveSelf());
			obj.RunAction(action);
			OnModelEffectFinish();
			Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
		}

		/// <summary>
		/// Invoke looks the method up by its name string, so renaming _ModelEffect, PlayEndEffect
		/// or PlayAwakeEffect silently breaks the chain. The next round or the ending waits the
		/// same interval as the current round.
		/// </summary>
		protected virtual void OnModelEffectFinish()
		{
			float num = ((awakeRound - 1 < roundCounter) ? (roundTime + awakeRaiseTime) : roundTime);
			if (roundCounter < round)
			{
				Invoke("_ModelEffect", num);
			}
			else
			{
				Invoke("PlayEndEffect", num);
			}
			// With awakeRound 5 and round of at least 5, this fires while round 4 is running.
			// PlayAwakeEffect then starts roundTime later, just as round 5 begins.
			if (roundCounter == awakeRound - 1 && awakeRound <= round)
			{
				isAwake = true;
				Invoke("PlayAwakeEffect", roundTime);
			}
		}

		/// <summary>
		/// Fades the carrier and hides the counter only when every round has played. It then ends
		/// the music, recovers the panel, and runs the timed boss_end, rolling-end, big-win and
		/// share steps.
		/// </summary>
		protected virtual void PlayEndEffect()
		{
			if (roundCounter >= round)
			{
				if (carrierGo != null)
				{
					GameObject obj = carrierGo;
					GAction action = GAction.Sequence(GAction.DelayTime(1f), GAction.BlendTo(1f, 0f), GAction.RemoveSelf());
					obj.RunAction(action);
				}
				if (counterGo != null)
				{
					counterGo.DisappareEffect(1f);
				}
			}
			BGMusicEnd();
			_PanelRecovery();
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.5f), GAction.CallFunc(delegate
			{
				EventCenter.Trigger("boss_end", fishId, fishResId);
				CannonDrop();
			}), GAction.DelayTime(1f), GAction.CallFunc(delegate
			{
				if (roundRollingNumberGo != null)
				{
					roundRollingNumberGo._NumberTextRollingEnd();
				}
			}), GAction.DelayTime(bigWinDelayTime), GAction.CallFunc(delegate
			{
				if (seatId == Game.seatId)
				{
					GameEffect.inst.BigWin(gain, evtId, boxId);
				}
				DisPlayScreenEffect();
				DisPlayAwakeEffect();
			}), GAction.DelayTime(6f), GAction.CallFunc(delegate
			{
				// When the rating popup opens, the share step is skipped. Otherwise the share is
				// sent if gain divided by the weapon multiple reaches miniBossMul; for example,
				// 5000 / 100 = 50.
				if (!GetRating() && seatId == Game.seatId)
				{
					ShareMgr.inst.gainChip = gain;
					ShareMgr.inst.bossId = fishView.fishResId;
					if (gain / Config.GetWeapon(catchWeaponId).multiple >= ShareMgr.inst.miniBossMul)
					{
						NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], ShareMgr.inst.bossId);
					}
				}
			}), GAction.RemoveSelf()));
		}

		/// <summary>
		/// The carrier lands on the fish and then eases to the screen centre at z -400. On landing
		/// it shows the counter and switches from the background music to the fight music.
		/// </summary>
		protected virtual void _CarrierEffect(Vector2 _fishPos)
		{
			Vector3 vector = new Vector3(_fishPos.x, _fishPos.y, 0f);
			Vector3 finalPos = new Vector3(0f, 0f, -400f);
			carrierGo = Asset.LoadPrefab(base.transform, "effect", carrierPrefab);
			if (carrierGo == null)
			{
				Debug.LogWarning("carrierGo == null :" + fishId);
				return;
			}
			carrierAni = carrierGo.GetComponentInChildren<Animator>();
			if (carrierAni == null)
			{
				Debug.LogWarning("carrierGo.animator == null");
			}
			Vector3 fishPosRestrcit = (Vector3)_CarrierEffectPositionRestrcit(vector);
			carrierGo.transform.localPosition = fishPosRestrcit;
			carrierGo.transform.localScale = Vector3.zero;
			carrierGo.RunAction(GAction.Sequence(GAction.CallFunc(delegate
			{
				GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "drop_ray");
				if (gameObject == null)
				{
					Debug.LogWarning("drop_ray == null : " + fishId);
				}
				else
				{
					gameObject.transform.localPosition = fishPosRestrcit;
				}
			}), GAction.DelayTime(1.1333333f), GAction.ScaleTo(0.2f, 1f, 1f, 1f), GAction.DelayTime(2f / 3f), GAction.CallFunc(delegate
			{
				_CounterEffect(base.transform);
				EventCenter.Trigger("special_game_music_end", bgMusic, "");
				EventCenter.Trigger("special_game_music_begin", fightMusic);
			}), GAction.MoveTo(1f, finalPos).Ease(EaseType.CubicOut)));
			Audio.PlayEffect("boss_" + fishView.fishResId + "_carrier");
		}

		/// <summary>
		/// The counter starts at scale 0 and, within one Spawn action, grows to 1 and moves to (0,
		/// 70, -400) over 0.5 s.
		/// </summary>
		protected virtual void _CounterEffect(Transform tran)
		{
			counterGo = Asset.LoadPrefab<GameEffectCounter>(tran, "effect", "effect_counter");
			if (counterGo == null)
			{
				Debug.LogWarning("counterGo == null : " + fishId);
			}
			else
			{
				counterGo.gameObject.RunAction(GAction.Spawn(GAction.ScaleTo(0f, 0f, 0f, 1f), GAction.ScaleTo(0.5f, 1f, 1f, 1f).Ease(EaseType.CubicOut), GAction.MoveTo(0.5f, new Vector3(0f, 70f, -400f)).Ease(EaseType.CubicOut)));
			}
		}

		/// <summary>
		/// The camera shakes only if the explode prefab loaded. Each call pulses the carrier, plays
		/// its explode clip and advances the counter by one.
		/// </summary>
		protected virtual void _ExplodeEffect()
		{
			if (Asset.LoadPrefab(base.transform, "effect", explodePrefab) != null)
			{
				CameraEffect();
			}
			if (carrierGo != null)
			{
				carrierGo.RunAction(GAction.Sequence(GAction.ScaleBy(0f, 1.5f, 1.5f, 1f), GAction.ScaleTo(1f, 1f, 1f, 1f)));
			}
			if (carrierAni != null)
			{
				carrierAni.Play("explodeClip");
			}
			_AwakeExplodeEffect();
			counterGo.NumberAdd();
		}

		/// <summary>
		/// From the awake round on, each explosion also plays fake coins for the seat.
		/// </summary>
		protected void _AwakeExplodeEffect()
		{
			if (roundCounter >= awakeRound)
			{
				GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 3, 2, 100f, false, true);
			}
		}

		/// <summary>
		/// The mask is placed at z 10000. The fight music switches to its awake variant after 0.5
		/// s, and the screen edge effect appears after 0.7 s.
		/// </summary>
		protected virtual void PlayAwakeEffect()
		{
			EventCenter.Trigger("boss_awake", fishId);
			awakeMaskGo = Asset.LoadPrefab(base.transform, "effect", "boss_mask");
			awakeMaskGo.transform.localPosition = new Vector3(0f, 0f, 10000f);
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.5f), GAction.CallFunc(delegate
			{
				EventCenter.Trigger("special_game_music_end", fightMusic, "");
				EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
			})));
			Invoke("PlayScreenEffect", 0.7f);
		}

		protected void DisPlayAwakeEffect()
		{
			if (awakeMaskGo != null)
			{
				awakeMaskGo.GetComponent<Animation>().Play("boss_awake_mask_disappare");
				UnityEngine.Object.Destroy(awakeMaskGo, 1f);
			}
			DisPlayScreenEffect();
		}

		/// <summary>
		/// A scene object that already has this name is reused before a new one is loaded.
		/// </summary>
		public void PlayScreenEffect()
		{
			string text = screenEdgeEffect;
			screenEffect = GameObject.Find(text);
			if (!(screenEffect != null))
			{
				screenEffect = Asset.LoadPrefab(base.transform, "effect", text);
			}
		}

		public void DisPlayScreenEffect()
		{
			if ((bool)screenEffect)
			{
				UnityEngine.Object.Destroy(screenEffect);
			}
		}

		/// <summary>
		/// Only the local seat or that player's own robot sends the explode request, so it is sent
		/// once rather than from every client. It lists the fish found by GetFishesInRangeEvenly
		/// around the origin.
		/// </summary>
		protected virtual void _CaleExplodeFish()
		{
			if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
			{
				return;
			}
			List<int> fishesInRangeEvenly = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 2f);
			NetSender.BossExplode(fishId, fishesInRangeEvenly, roundTime, seatId);
		}

		protected Vector2 _CarrierEffectPositionRestrcit(Vector2 fishPos)
		{
			return fishPos;
		}

		/// <summary>
		/// Twenty pulses, each 1/30 s up to 1.1 and 1/30 s back down, make about 1.33 s of
		/// throbbing alongside the screen shake.
		/// </summary>
		protected void BossShake()
		{
			GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
			fishView.gameObject.RunAction(GAction.Sequence(GAction.Repeat(GAction.Sequence(GAction.ScaleTo(0.033333335f, 1.1f, 1.1f, 1.1f), GAction.ScaleTo(0.033333335f, 1f, 1f, 1f)), 20u), GAction.RemoveSelf()));
			Audio.PlayEffect("explode");
		}

		protected bool GetRating()
		{
			if ((int)Rating.source > 0)
			{
				UIPopup.Load("ui_rating", "rating");
				return true;
			}
			return false;
		}

		protected virtual void CameraEffect()
		{
			GameEffect.inst.ScreenShake_2();
		}

		/// <summary>
		/// Swaps the fight music, or its awake variant, for the matching end music and stops that
		/// track 2.3 s later.
		/// </summary>
		protected virtual void BGMusicEnd()
		{
			if (isAwake)
			{
				EventCenter.Trigger("special_game_music_end", fightMusicAwake, "");
				EventCenter.Trigger("special_game_music_begin", fightEndMusicAwake);
			}
			else
			{
				EventCenter.Trigger("special_game_music_end", fightMusic, "");
				EventCenter.Trigger("special_game_music_begin", fightEndMusic);
			}
			gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.3f), GAction.CallFunc(delegate
			{
				if (isAwake)
				{
					EventCenter.Trigger("special_game_music_end", fightEndMusicAwake);
				}
				else
				{
					EventCenter.Trigger("special_game_music_end", fightEndMusic);
				}
			})));
		}

		/// <summary>
		/// Empty hooks; subclasses override them to handle these events.
		/// </summary>
		protected virtual void OnEventBulletTime(params object[] arr)
		{
		}

		protected virtual void OnEventBOSSEvent(params object[] arr)
		{
		}

		/// <summary>
		/// Flight time is the distance to the battery divided by 300, so 600 units take 2 s. The
		/// cannon pops to 1.2, settles at 1, waits 1.75 s, then flies to the battery while
		/// shrinking to 0.3.
		/// </summary>
		protected virtual void CannonDrop()
		{
			if (!isDropCannon)
			{
				return;
			}
			Vector2 batteryPositionUI = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
			float delaySec = Vector2.Distance(Vector2.zero, batteryPositionUI) / 300f;
			GameObject gameObject = Asset.LoadPrefab(base.transform, "effect", "drop_cannon");
			gameObject.transform.localPosition = Vector2.zero;
			gameObject.transform.localScale = Vector3.zero;
			GameObject obj = gameObject;
			GAction action = GAction.Sequence(GAction.ScaleTo(0.5f, 1.2f, 1.2f, 1f), GAction.ScaleTo(0.1f, 1f, 1f, 1f), GAction.DelayTime(1.75f), GAction.Spawn(GAction.MoveTo(delaySec, batteryPositionUI).Ease(EaseType.CubicOut), GAction.ScaleTo(delaySec, 0.3f, 0.3f, 1f).Ease(EaseType.CubicOut)), GAction.RemoveSelf());
			obj.RunAction(action);
			string itemIcon = Config.GetItemIcon(cannonItemId);
			gameObject.GetComponentInChildren<Image>().sprite = Asset.LoadSprite("atlas_icon", itemIcon);
		}
	}
}
