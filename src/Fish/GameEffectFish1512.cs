/*
 * Runs the catch presentation for boss 1512. OnEventCatchBoss reads the catch event. A result of 3
 * records the gain and starts InitEffect's timed sequence. That sequence plays the death
 * animation, removes the fish model and opens a turntable prefab. Update then rolls the turntable
 * text from 0 up to the gain over three seconds. A separate check on the event's item list can
 * launch a cannon prefab that flies toward the winner's seat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
	public class GameEffectFish1512 : GameEffectBossBase {

        public Animator animator;
        /// <summary>
        /// Null until InitEffect fetches the view for this fishId, so CannonEffect does nothing if
        /// no win sequence started.
        /// </summary>
        FishView1512 fishView1512;
        /// <summary>
        /// Set by TurntableEffect and cleared by DealScoreText once the roll reaches the full gain.
        /// </summary>
        bool isRolling = false;
        Text gainText;
        /// <summary>
        /// Length of the number roll in seconds; DealScoreText divides the elapsed time by it.
        /// </summary>
        private float rollingTimer = 3;
        private float timer = 0;

        /// <summary>
        /// Rounding step for the rolling number: a power of ten chosen in TurntableEffect so that
        /// only the leading four digits change while the number rolls.
        /// </summary>
        int tailLenth = 0; 
        
        void Start() {
            Init();
        }

		protected override void OnEventCatchBoss(params object[] arr) {
			// arr[3] carries the caught fish id, so instances of other bosses ignore the event.
			if ((int)arr[3] != fishId)
				return;

            int result = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];
            boxId = (int)arr[11];

            // Any result other than 3 destroys this effect. Unity defers Destroy to the end of the
            // frame, so the item check below still runs, and CannonEffect then returns early
            // because fishView1512 was never set.
            if (result == 3) {
                gain = (int)arr[7];

                if (seatId == Game.seatId) {
                    // Registered only for the local player; the evtId is later passed to BigWin,
                    // which is also limited to the local seat.
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, gain, 101);
                }
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
                InitEffect();
            } else {
                Destroy(gameObject);
            }

            // 判断一下是否掉补偿
            var items = (List<MsgCommonItem>)arr[4];
            if (items == null) {
                return;
            }
            for (int i = 0; i < items.Count; i++) {
                // One cannon prefab is launched for each matching entry, so duplicate entries
                // launch several.
                if(items[i].itemId == 3550) {
                    CannonEffect();
                }
            }
        }

        private void CannonEffect() {
            Vector2 firePosition = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
            if (fishView1512 == null) return;
            // The flight moves at 300 UI units per second: a distance of 600 gives a 2 second
            // move.
            float moveTime = Vector2.Distance(fishView1512.transform.localPosition, firePosition) / 300;
            var go = Asset.LoadPrefab(transform, "effect", "caishen_cannon");
            go.transform.localPosition = fishView1512.transform.localPosition;
            go.transform.localScale = Vector3.zero;
            // The prefab grows from zero to 1.2 in 0.5s, settles to 1 in 0.1s, waits 1.75s, eases
            // to the battery position, then removes itself.
            go.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.5f, 1.2f, 1.2f, 1f),
                GAction.ScaleTo(0.1f, 1f, 1f, 1f),
                GAction.DelayTime(1.5f + 0.25f),
                GAction.MoveTo(moveTime, firePosition).Ease(EaseType.CubicOut),
                GAction.RemoveSelf()
           ));
        }

        void InitEffect() {

            fishView1512 = (FishView1512)GameView.inst.GetFishByFishId(fishId);
            // Reparenting with worldPositionStays true keeps the fish where it is on screen, while
            // tying its lifetime to this effect object.
            fishView1512.transform.SetParent(transform, true);

            animator = fishView1512.animatorBone;

            GameEffect.inst.GoldBigExplode(fishView1512, 0);

            animator.CrossFade("Die", 0.2f);
            animator.speed = 1f;

			// A fish at or above its maxValue gets the long sequence: SpecialDie at 2s, a second
			// die prefab at 5s, the fish is removed and the turntable opens at 9s, BigWin at 15s,
			// share info at 21s.
			if (fishView1512.value >= fishView1512.maxValue) {
				gameObject.RunAction(GAction.Sequence(
					GAction.DelayTime(2f),
					GAction.CallFunc(() => {
						SpecialDie();
					}),
					GAction.DelayTime(3.0f),
					GAction.CallFunc(() => {
						Asset.LoadPrefab(transform, "effect", "caishen_die_02");
					}),
					GAction.DelayTime(4f),
					GAction.CallFunc(() => {
						Destroy(fishView1512.gameObject);
						TurntableEffect();
					}),
					GAction.DelayTime(6f),
					GAction.CallFunc(() => {
						if (seatId == Game.seatId)
							GameEffect.inst.BigWin(gain, evtId, boxId);
					}),
					GAction.DelayTime(6f),
					GAction.CallFunc(() => {
						// The share is sent only when the fish value reaches the ShareMgr
						// threshold and the catcher is the local player.
						if (fishView1512.value >= ShareMgr.inst.miniCaiShen && seatId == Game.seatId) {
							ShareMgr.inst.gainChip = gain;
							ShareMgr.inst.bossId = 1512;
							NetSender.SendShareInfo ("wx_share_3d_activity", ShareMgr.inst.shareFrom [2], 1512);
						}
					}),
					GAction.RemoveSelf()
				));
            } else {
				// The short sequence skips SpecialDie. The fish is removed and the turntable opens
				// at 2.5s, BigWin follows at 10.5s and the share check at 16.5s.
				gameObject.RunAction (GAction.Sequence (GAction.DelayTime (2.5f),GAction.CallFunc(() => { Destroy(fishView1512.gameObject); TurntableEffect(); }),GAction.DelayTime(8f), GAction.CallFunc(() => {
						if (seatId == Game.seatId)
							GameEffect.inst.BigWin(gain, evtId,boxId);
					}),GAction.DelayTime(6f),
					GAction.CallFunc(() => {
						if (fishView1512.value >= ShareMgr.inst.miniCaiShen && seatId == Game.seatId) {
							ShareMgr.inst.gainChip = gain;
							ShareMgr.inst.bossId = 1512;
							NetSender.SendShareInfo ("wx_share_3d_activity", ShareMgr.inst.shareFrom [2], 1512);
						}
					}), GAction.RemoveSelf()	
				));

            }
        }

        void SpecialDie() {
            // Moves the model to local z -200, hides the parent of its panel renderer, and puts
            // every child transform on the Effect layer for the Die2 animation.
            fishView1512.transform.localPosition = new Vector3(0, 0, -200);
            animator.Play("Die2");
            animator.speed = 1f;
            fishView1512.panelRenderer.transform.parent.gameObject.SetActive(false);
            Transform[] transforms = fishView1512.GetComponentsInChildren<Transform>();
            for (int i = 0; i < transforms.Length;i++) {
                transforms[i].gameObject.layer = LayerMask.NameToLayer("Effect");
            }
         Audio.PlayEffect("boss_1512_bigwin", false);
        }

        private void SetPerspectiveLayer(Transform destTran) {
            // GetComponentsInChildren includes destTran itself, so the root is moved to the
            // Perspective layer as well as its children.
            Transform[] transforms = destTran.GetComponentsInChildren<Transform>();
            for (int i = 0; i < transforms.Length; i++) {
                transforms[i].gameObject.layer = LayerMask.NameToLayer("Perspective");
            }
        }

        private void CalcCoinEffect(float delayTime)
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delayTime),
                GAction.CallFunc(() =>
                {
                    // Fires after the given delay, through a GAction on this object rather than
                    // Invoke.
                    GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 5, 3, 100f, false, true);
                })
                ));
        }

        void TurntableEffect() {
            var go = Asset.LoadPrefab(transform, "effect", "turntable_goldgod");
            if (go == null) return;

            int relative = Position.GetRelativeSeat(seatId);
            Vector2 position = Position.GetFirePositionUI(relative);
            // Relative seats above 2 put the turntable 190 units below the fire position; the
            // other seats put it 110 units above.
            if(relative > 2) {
                position.y -= 190;
            } else {
                position.y += 110;
            }
            go.transform.localPosition = position;

            gainText = go.GetComponentInChildren<Text>();
            go.GetComponentInChildren<Animator>().Play("Saqian");
            isRolling = true;
            // Example: a gain of 123456 has 6 digits, so tailLenth is 10^2 = 100. Any gain of four
            // digits or fewer uses 1.
            int gainLength = gain.ToString().Length;
            if(gainLength > 4) {
                tailLenth = (int)Mathf.Pow(10, gainLength - 4);
            } else {
                tailLenth = 1;
            }

            // The turntable lives 7 seconds, which covers the 3 second roll and the one second
            // scale pop after it.
            Destroy(go, 7f);

            if(seatId == Game.seatId) {
                Audio.PlayEffect("boss_1512_countdown", false );
            }
        }

        private void Update() {
            DealScoreText();
        }

        public void _NumberTextRollingEnd () {
            // The first scale step takes zero time and the second takes one second. Their factors
            // 2 and 0.5 multiply to 1, so the text ends at the scale it started with.
            this.gainText.gameObject.RunAction (GAction.Sequence (GAction.ScaleBy (0, 2, 2, 1), GAction.ScaleBy (1, 0.5f, 0.5f, 1)));
        }

        //字符串叠加效果
        private void DealScoreText() {
            if (!isRolling) return;
            // When the roll is finished, the exact gain is written once, so rounding never shows
            // in the final value.
            if(timer >= rollingTimer) {
                gainText.text = Utils.GetGainNumberString(this.gain);
                _NumberTextRollingEnd();
                isRolling = false;
                return;
            }
            timer += Time.deltaTime;
            float t = timer / rollingTimer;
            // Example: gain 123456 at timer 1.5 gives t 0.5 and 61728, which rounds down to the
            // hundred as 61700.
            int currentValue = (int)Mathf.Lerp(0, gain, t);
            currentValue = (currentValue / tailLenth) * tailLenth;
            gainText.text = Utils.GetGainNumberString(currentValue);
        }

		protected override void OnEventFishDie(params object[] arr) {
			int fishId = (int)arr [0];
			int seatId = (int)arr [2];
			if (fishId != this.fishId)
				return;
            // The fish-die event removes this effect unless arr[2] is 3.
            if (seatId != 3) {
                Destroy(gameObject);
            }
        }
    }
}
