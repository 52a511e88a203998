/*
 * Extends the XiYou boss base so each model round of boss 1527 loads an effect prefab with timed
 * explosions, screen shakes and a Root3D zoom. A repeating Invoke loop sprays fake coins at the
 * prefab's GameEffectPositionNode. roundCounter ties the pieces together: it picks each round's
 * lifetime and whether the prefab is destroyed or faded. It also decides when the disappear event
 * may remove the skill object. The fake-coin timer field is shared by the normal and extended
 * model effects.
 */
using System;
using UnityEngine;
using DG.Tweening;
namespace Fish
{
	public class GameEffectFish1527 : GameEffectBossBaseXiYou
	{

		#region 奖励效果

		GameEffectPositionNode gameEffectPositionNode = null;
		/// <summary>
		/// The coin loop stops once the accumulated timer passes this 3 second limit.
		/// </summary>
		float fakeCoinOnModelPositionTime = 3;
		float fakeCoinOnModelPositionTimer = 0;

		protected override void _DieEventRound()
		{
			base._DieEventRound ();
		}

		protected override void _ModelEffect() {
			this.roundCounter++;

			// Rounds at or after awakeRound live for roundTime + awakeRaiseTime, and earlier
			// rounds live for roundTime. With awakeRound 3, rounds 1 and 2 get roundTime.
			float deleteTime = awakeRound - 1 < roundCounter ? (roundTime + awakeRaiseTime) : roundTime;
			var go = Asset.LoadPrefab(transform, "effect", effectPrefab);
			if (go == null) {
				return;
			}

			go.RunAction(GAction.Sequence(
				GAction.DelayTime(explodeTime),
				GAction.CallFunc(() => {
					this._ExplodeEffect();
				}),
				GAction.DelayTime(explodeFishDieDelayTime),
				GAction.CallFunc(() => {
					this._CaleExplodeFish();
				})
			));

			// The shake starts at 0.7s and lasts explodeTime. The camera zoom starts at
			// explodeTime - 1.2s.
			go.RunAction(GAction.Sequence(
				GAction.DelayTime(0.7f),
				GAction.CallFunc(() => {
					GameEffect.inst.ScreenShakeCustomize(explodeTime, 0.05f);
				}),
				GAction.DelayTime(explodeTime - 1.9f),
				GAction.CallFunc(() => {
					CameraScaleEffect();
				})
			));

			// Non-final rounds destroy the prefab after deleteTime. The final round fades it over
			// 1 second after deleteTime + 1.5 and then removes it.
			if(roundCounter < round) {
				Destroy(go, deleteTime);
			}

			if(roundCounter >= round) {
				go.RunAction(GAction.Sequence(
					GAction.DelayTime(deleteTime + 1.5f),
					GAction.BlendTo (1f, 0f),
					GAction.RemoveSelf ()
				));
			}

            if(roundCounter == 1 && UnityEngine.Random.Range(0, 2) > 1) {
				go.transform.localPosition = new Vector3(0, 700, -400);
				go.RunAction(GAction.Sequence (
					GAction.MoveTo (3f, new Vector3(0, 0, -400))
				));
            }

            OnModelEffectFinish();
			Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus", false);

			gameEffectPositionNode = go.GetComponentInChildren<GameEffectPositionNode>();
			// Starts the coin loop from a timer at whatever value the previous loop left it, which
			// is 0 after a loop ran to completion.
			Invoke("PlayFakeCoinOnModelPosition", 0.3f);
            
		}

		protected override GameObject _ExtendModelEffect()
		{
			GameObject go =  base._ExtendModelEffect();
			go.RunAction(GAction.Sequence(
				GAction.DelayTime(1),
				GAction.CallFunc(() => {
					GameEffect.inst.ScreenShakeCustomize(extendExplodeTime, 0.05f);
				}),
				GAction.DelayTime(extendExplodeTime-1),
				GAction.DelayTime(0.5f),
				GAction.CallFunc(() => {
					GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 4, 3, 100f, false, true);
				}),
				GAction.DelayTime(0.7f),
				GAction.CallFunc(() => {
					GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 3);
					GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 3, 2, 100f, false, true);
				})
			));
			gameEffectPositionNode = go.GetComponentInChildren<GameEffectPositionNode>();
			Invoke("PlayFakeCoinOnModelPosition", 0.4f);

			// Starting at 1.5 halves the remaining loop: about 10 bursts at 0.15s steps instead of
			// about 20.
			fakeCoinOnModelPositionTimer = 1.5f;

			return go;
		}

		/// <summary>
		/// 模型转盘位置播放假金币效果
		/// </summary>
		void PlayFakeCoinOnModelPosition() {

			if(gameEffectPositionNode == null) {
				return;
			}

			// Resetting to 0 on exit lets the next model effect start a full loop.
			if(fakeCoinOnModelPositionTimer > fakeCoinOnModelPositionTime) {
				fakeCoinOnModelPositionTimer = 0;
				return;
			}

			fakeCoinOnModelPositionTimer += 0.15f;

			Vector2 dest = gameEffectPositionNode.transform.position;
			// The world position is scaled by 100 before it is passed as the coin ring's
			// destination.
			GameEffectFakeCoin.Inst().PlayRandomPosRingSingle(seatId, dest*100, 0, false, true);

			Invoke("PlayFakeCoinOnModelPosition", 0.15f);
		}

		protected void CameraScaleEffect()
		{
			var root3d = GameObject.Find("Root3D");
			// Root3D is scaled to 2 over one second with cubic easing and snapped back to 1 over
			// 0.1s. A 2 second shake follows.
			root3d.RunAction(GAction.Sequence(
				GAction.ScaleTo(1, 2, 2, 1).Ease(EaseType.CubicOut),
				GAction.ScaleTo(0.1f,1,1,1),
				GAction.CallFunc(() => {
					GameEffect.inst.ScreenShakeCustomize(2, 0.1f);
				})
			));
		}

		protected override void OnEventBOSSEvent(params object[] arr) {
			var eventName = (string)arr[0];
			if (eventName == "1527_jineng1_disappare") {
				// The skill object named in the event is destroyed only on the final round;
				// earlier rounds leave it in place.
				if (roundCounter == round) {
					var go = (GameObject)arr[1];
					if (go != null) {
						Destroy(go);
					}
				}
			}
		}
		


		#endregion

	}
}
