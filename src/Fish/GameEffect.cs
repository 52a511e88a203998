/*
 * Spawns and drives the visual feedback of a fish-shooting scene. A single GameEffect, reached
 * through the static inst, loads effect prefabs under its own transform, fills their public fields
 * and then lets each prefab's own script animate it. Reward effects such as gold fly, pie, scroll,
 * turntable, float and big win turn a seat id into a UI firing position. For the local seat, most
 * of them register a property event with HandlerPlayerProperty and may attach a settle box tied to
 * that event id. Fish-death effects change a FishView's animators, scale or transparency, and most
 * remove it through GAction sequences. Screen shakes move and scale the object named "Root3D", and
 * a running custom shake blocks the fixed shakes until its last step clears a shared flag.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    //游戏的特效
    [ExecuteInEditMode]
    public class GameEffect : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened
        /// instance and is null once that instance is destroyed. With ExecuteInEditMode this also
        /// happens in the editor.
        /// </summary>
        public static GameEffect inst = null;
        /// <summary>
        /// Holds the last turntable created by GoldTurntable. GoldScroll tests it with Unity's
        /// object truth check, which is false after the turntable is destroyed, so scrolls are only
        /// moved to the first sibling while a turntable still exists.
        /// </summary>
        public GameObject goTurntable = null;

        // 在振动过程中屏蔽掉新的屏幕震动
        private bool isCustomizeShake = false;

        /// <summary>
        /// Freeze overlays added by FreezeEffect. UnFreezeEffect destroys each entry in this list.
        /// </summary>
        private List<GameObject> freezeGo = new List<GameObject>();
        /// <summary>
        /// One lock marker per seat, stored at index seatId - 1, so callers must pass seat ids 1 to
        /// 4. Any other value throws IndexOutOfRangeException in the lock and fury methods.
        /// </summary>
        private GameObject[] LockGo = new GameObject[4];
        /// <summary>
        /// Added to every pearl target in PearlFly, moving the end point 50 units left and 10 units
        /// down.
        /// </summary>
        private Vector2 targetOffset = new Vector2(-50f, -10f);

        /// <summary>
        /// Registers this component as the shared instance before any other script can use inst.
        /// </summary>
        private void Awake()
        {
            inst = this;
        }

        /// <summary>
        /// Clears the shared reference when this component is destroyed, so inst tests null
        /// afterwards instead of pointing at a dead object.
        /// </summary>
        private void OnDestroy()
        {
            inst = null;
        }

        /// <summary>
        /// Builds an empty UI child under this transform with the given name and returns a new
        /// component of type T on it. The RectTransform is added first so that the child takes part
        /// in parent-relative anchoring.
        /// </summary>
        public T AddEffect<T>(string name = "") where T : UnityEngine.Component
        {
            GameObject go = new GameObject(name);
            RectTransform rt = go.AddComponent<RectTransform>();
            rt.SetParent(this.transform);
            rt.localPosition = Vector3.zero;
            rt.localScale = Vector3.one;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            // The anchors span the whole parent. With offsetMin at zero and offsetMax at (1,1),
            // the rect fills the parent and reaches one unit past its top-right corner.
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.one;
            return go.AddComponent<T>();
        }

        // 召唤大乌龟特效
        public void Summon(Vector2 fromPos, Vector3 destPos)
        {
            // The fly effect starts at fromPos and moves to destPos in 0.3 s. It then spawns the
            // hit prefab as its own child, so the hit moves with it. It waits 5 s before
            // RemoveSelf ends the sequence.
            GameObject go = Asset.LoadPrefab(this.transform, "effect", "e_zhaohuan_fly");
            go.transform.localPosition = fromPos;
            go.RunAction(GAction.Sequence(GAction.MoveTo(0.3f, destPos),
            GAction.CallFunc(()=>{
                Asset.LoadPrefab(go.transform, "effect", "e_zhaohuan_hit");
            }),
            GAction.DelayTime(5),
            GAction.RemoveSelf()));

            // The sound plays at once, when the call is made, not when the fly effect reaches its
            // target.
            Audio.PlayEffect("skill_summon");
        }

        //发射金币特效
        public void GoldFly(int seatId, int fishResId, Vector2 fishPos, int gold, int weaponId, bool isPropertyChange, bool isRecovery, int boxId)
        {
            // Every field is set before Init so that Init can read them. The fish config for
            // fishResId is looked up several times. Because basicScoreConfig reads
            // scoreMultiples[0], that config needs at least one multiple.
            GameEffectGoldFly goldFly = Asset.LoadPrefab<GameEffectGoldFly>(this.transform, "effect", "gold_fly");
            goldFly.ptFrom = fishPos;
            // The absolute seat id becomes a seat relative to the local view and then that seat's
            // firing position in UI coordinates, so coins head toward the owning cannon.
            goldFly.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldFly.fishValue = (int)Config.GetFish(fishResId).fishValue;
            goldFly.fishType = Config.GetFish(fishResId).fishType;
            goldFly.seatId = seatId;
            goldFly.gold = gold;
            goldFly.goldDelayTime = 0;
            goldFly.isRecovery = isRecovery;
            goldFly.basicScoreConfig = Config.GetFish(fishResId).scoreMultiples[0];
            goldFly.weaponId = weaponId;

            goldFly.Init();

            // The id stays 0 unless the local seat has a property change. In that case a settle
            // box created below receives 0.
            int evtId = 0;
            if (seatId == Game.seatId && isPropertyChange)
            {
                // Only the local player's seat registers a property event, passing 2.5, the gold
                // amount and 101. The returned id is handed to the coin effect after Init has
                // already run.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(2.5f, gold, 101);
                goldFly.evtId = evtId;
            }
            if (boxId > 0 && seatId == Game.seatId)
            {
                // A settle box is attached only for the local seat and a positive boxId. It is
                // parented to the coin effect's game object.
                GameEffectSettleBox.Create(goldFly.gameObject, boxId, evtId);
            }

            // 假装飞一断时间
            if (Game.isSingleMode)
            {
                this.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(2.5f),
                    GAction.CallFunc(()=> {
                    })
                ));
            }

        }

        //发射金币特效
        public void GoldFlyFake(int seatId, int fishResId, Vector2 fishPos, bool isRecovery, bool isRoundGain)
        {
            // Sets up the same flight as GoldFly but uses the gold_fly_fake prefab and passes the
            // fish's score and isRoundGain. It registers no property event and creates no settle
            // box.
            GameEffectGoldFlyFake goldFly = Asset.LoadPrefab<GameEffectGoldFlyFake>(this.transform, "effect", "gold_fly_fake");
            goldFly.ptFrom = fishPos;
            goldFly.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldFly.fishValue = (int)Config.GetFish(fishResId).fishValue;
            goldFly.fishType = Config.GetFish(fishResId).fishType;
            goldFly.fishScore = Config.GetFish(fishResId).score;
            goldFly.seatId = seatId;
            goldFly.goldDelayTime = 0;
            goldFly.isRecovery = isRecovery;
            goldFly.isRoundGain = isRoundGain;

            goldFly.Init();
        }

        public void GoldFlyFakeNoNumber(int seatId, int fishResId, Vector2 fishPos, bool isRecovery, bool isRoundGain)
        {
            // Matches GoldFlyFake field for field but loads the gold_fly_nonumber prefab and its
            // own component type.
            GameEffectGoldFlyFakeNoNumber goldFly = Asset.LoadPrefab<GameEffectGoldFlyFakeNoNumber>(this.transform, "effect", "gold_fly_nonumber");
            goldFly.ptFrom = fishPos;
            goldFly.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldFly.fishValue = (int)Config.GetFish(fishResId).fishValue;
            goldFly.fishType = Config.GetFish(fishResId).fishType;
            goldFly.fishScore = Config.GetFish(fishResId).score;
            goldFly.seatId = seatId;
            goldFly.goldDelayTime = 0;
            goldFly.isRecovery = isRecovery;
            goldFly.isRoundGain = isRoundGain;

            goldFly.Init();
        }

        // 金币动画
        public void GoldPieNodelay(int seatId, Vector2 fishPos, int gold, bool isPropertyChange, bool isRecovery, int boxId)
        {
            // Differs from GoldPie only in forcing runDelayTime to 0. GoldPie keeps whatever
            // runDelayTime the prefab already has.
            GameEffectGoldPie goldPie = Asset.LoadPrefab<GameEffectGoldPie>(this.transform, "effect", "gold_pie");
            goldPie.ptFrom = fishPos;
            goldPie.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldPie.runDelayTime = 0;
            goldPie.goldDelayTime = 0;
            int evtId = 0;
            if (seatId == Game.seatId && isPropertyChange)
            {
                // Pies register with a first argument of 3, where GoldFly passes 2.5.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3, gold, 101);
                goldPie.evtId = evtId;
            }
            if (boxId > 0 && seatId == Game.seatId)
            {
                GameEffectSettleBox.Create(goldPie.gameObject, boxId, evtId);
            }
        }

        // 加金币饼
        public void GoldPie(int seatId, Vector2 fishPos, int gold, bool isPropertyChange, bool isRecovery, int boxId)
        {
            // Coins start at the fish's UI position and end at the owning seat's firing position.
            // The property event and settle box follow the same local-seat rules as GoldFly.
            GameEffectGoldPie goldPie = Asset.LoadPrefab<GameEffectGoldPie>(this.transform, "effect", "gold_pie");
            goldPie.ptFrom = fishPos;
            goldPie.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldPie.goldDelayTime = 0;
            int evtId = 0;
            if (seatId == Game.seatId && isPropertyChange)
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3, gold, 101);
                goldPie.evtId = evtId;
            }

            if (boxId > 0 && seatId == Game.seatId)
            {
                GameEffectSettleBox.Create(goldPie.gameObject, boxId, evtId);
            }
        }

        //加金币转盘
        public void GoldScroll(int seatId, Vector2 fishPos, int fishId, int fishResId, int gold, bool isPropertyChange, bool isRecovery, int boxId)
        {
            // Unlike the pies, the scroll is placed at the seat's firing position, and fishPos and
            // fishId are not read.
            GameEffectGoldScroll goldScroll = Asset.LoadPrefab<GameEffectGoldScroll>(this.transform, "effect", "gold_scroll");
            goldScroll.pt = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldScroll.seatId = seatId;
            goldScroll.gold = gold;
            goldScroll.fishResId = fishResId;
            // While a turntable object exists, the scroll becomes the first sibling. Because UI
            // draws siblings in order, the scroll renders behind everything after it, including
            // the turntable.
            if (goTurntable)
            {
                goldScroll.transform.SetAsFirstSibling();
            }
            int evtId = 0;
            if (seatId == Game.seatId && isPropertyChange)
            {
                // The event id is not given to the scroll component. It reaches only the settle
                // box below.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3, gold, 101);
            }

            if (boxId > 0 && seatId == Game.seatId)
            {
                GameEffectSettleBox.Create(goldScroll.gameObject, boxId, evtId);
            }
        }

        //大转盘
        public void GoldTurntable(int seatId, Vector2 fishPos, int fishId, int fishResId, int gold, int weaponId, bool isPropertyChange, bool isRecovery, int boxId)
        {
            // Fills the turntable with the fish's full scoreMultiples list and stores it in
            // goTurntable for later GoldScroll calls.
            GameEffectTurntable goldTurntable = Asset.LoadPrefab<GameEffectTurntable>(this.transform, "effect", "gold_turntable");
            goldTurntable.pt = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            goldTurntable.seatId = seatId;
            goldTurntable.fishId = fishId;
            goldTurntable.fishResId = fishResId;
            goldTurntable.gold = gold;
            goldTurntable.scoresConfig = Config.GetFish(fishResId).scoreMultiples;
            goldTurntable.weaponId = weaponId;
            goTurntable = goldTurntable.gameObject;
            int evtId = 0;
            if (seatId == Game.seatId && isPropertyChange)
            {
                // In this branch the settle box is created whatever boxId is, unlike the other
                // reward effects, which require boxId > 0. The first argument here is 12.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(12, gold, 101);
                goldTurntable.evtId = evtId;
                GameEffectSettleBox.Create(goldTurntable.gameObject, boxId, evtId);
            }
            if (seatId == Game.seatId)
            {
                // The turntable sound plays only for the local seat, even when isPropertyChange is
                // false.
                Audio.PlayEffect("gold_turntable");
            }
        }

        //飘金币转盘
        public void FloatScroll(int seatId, int fishId, int fishResId, Vector2 fishPos, int gold, int boxId)
        {
            // The fish must still be registered in GameView under fishId, because its game object
            // is read directly and handed to the effect.
            GameEffectFloatTurntable fs = Asset.LoadPrefab<GameEffectFloatTurntable>(this.transform, "effect", "gold_float_number");
            fs.ptFrom = fishPos;
            fs.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            fs.scoresConfig = Config.GetFish(fishResId).scoreMultiples;
            var fish = GameView.inst.GetFishByFishId(fishId);
            fs.fishGo = fish.gameObject;
            fs.fishId = fishId;
            fs.seatId = seatId;
            fs.gold = gold;
            if (seatId == Game.seatId)
            {
                // The local seat always registers an event here, with 15 as the first argument,
                // because this method has no property-change flag. The box and event ids are
                // logged as a warning.
                var evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(15, gold, 101);
                Debug.LogWarningFormat("FloatScroll boxId={0} evtId={1}", boxId, evtId);
                GameEffectSettleBox.Create(fs.gameObject, boxId, evtId);
            }
        }

        //飘大转盘
        public void FloatTurntable(int seatId, int fishId, int fishResId, Vector2 fishPos, int gold, int boxId)
        {
            // Identical to FloatScroll except that it loads the gold_float_turntable prefab.
            GameEffectFloatTurntable fs = Asset.LoadPrefab<GameEffectFloatTurntable>(this.transform, "effect", "gold_float_turntable");
            fs.ptFrom = fishPos;
            fs.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            fs.scoresConfig = Config.GetFish(fishResId).scoreMultiples;
            var fish = GameView.inst.GetFishByFishId(fishId);
            fs.fishGo = fish.gameObject;
            fs.fishId = fishId;
            fs.seatId = seatId;
            fs.gold = gold;
            if (seatId == Game.seatId)
            {
                var evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(15, gold, 101);
                Debug.LogWarningFormat("FloatTurntable boxId={0} evtId={1}", boxId, evtId);
                GameEffectSettleBox.Create(fs.gameObject, boxId, evtId);
            }
        }

        //获得大奖特效
        public void BigWin(int gain, int evtId, int boxId)
        {
            GameObject go = GameObject.FindGameObjectWithTag("EffectUpperRoot");
            // The big-win prefab is parented to UI.view rather than to this effect layer.
            GameEffectBigwin blg = Asset.LoadPrefab<GameEffectBigwin>(UI.view, "effect", "gold_bigwin");
            blg.gain = gain;
            blg.evtId = evtId;
            blg.boxId = boxId;
            // A settle box is made only for a positive boxId. Otherwise, in single mode, the
            // property event is triggered at once through EventCenter with the caller's evtId.
            if (boxId > 0)
            {
                GameEffectSettleBox.Create(blg.gameObject, boxId, evtId);
            }
            if (Game.isSingleMode && boxId == 0)
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
            }
        }

        // 加金币数字特效
        public void GoldNum(int seatId, Vector2 fishPos, int gold)
        {
            // Shows the gold number at the fish's position, not at the seat.
            GameEffectGoldNum goldNum = Asset.LoadPrefab<GameEffectGoldNum>(this.transform, "effect", "gold_num");
            goldNum.pt = fishPos;
            goldNum.seatId = seatId;
            goldNum.gold = gold;
        }

        //boss来袭特效
        public void BossComing()
        {
            // The prefab's script runs the whole boss warning, so the returned component needs no
            // further setup.
            GameEffectBossComing goldBossComing = Asset.LoadPrefab<GameEffectBossComing>(this.transform, "effect", "boss_coming");
        }

        //-------------------------------------
        // 鱼身未死的特效（擒拿，急速，快速，静止）
        // 静止动作
        public void DieEffectStopAnim(FishView fishView)
        {
            // Stopping the bone animator freezes the pose. The shadow animator is optional and is
            // only changed when it exists.
            fishView.animatorBone.speed = 0f;
            if (fishView.animatorShadow)
            {
                fishView.animatorShadow.speed = 0f;
            }
        }

        // 快速动作(怎么调都不会有Animator有这么快)
        public void DieEffectFastAnim(FishView fishView)
        {
            // Four times normal playback speed on the bone animator and on the shadow animator,
            // when present.
            fishView.animatorBone.speed = 4f;
            if (fishView.animatorShadow)
            {
                fishView.animatorShadow.speed = 4f;
            }
        }

        // 擒拿动作
        public void DieEffectCatchAnim(FishView fishView)
        {
            // Sets the "state" integer to 1 on both animators. Which clip that selects depends on
            // each animator controller.
            fishView.animatorBone.SetInteger("state", 1);
            if (fishView.animatorShadow)
            {
                fishView.animatorShadow.SetInteger("state", 1);
            }
        }

        //-------------------------------------
        // 鱼图层消耗消失的特效
        // 放大淡出
        public void DieEffectZoomOutFade(FishView fishView)
        {
            // Clones the fish under this transform and keeps its world position, because
            // worldPositionStays is true. The clone grows fourfold with a QuadOut ease while
            // fading to 0 over 0.5 s and is then removed. The original fish is left untouched.
            GameObject fish = GameObject.Instantiate(fishView.gameObject, this.transform, true);
            fish.RunAction(GAction.Sequence(
                GAction.Spawn(
                    GAction.ScaleBy(0.5f, 4, 4, 4).Ease(EaseType.QuadOut),
                    GAction.BlendTo(0.5f, 0)
                ),
                GAction.RemoveSelf()
            ));
        }

        // RotateRandom
        public void DieEffectRandRotate(FishView fishView)
        {
            // Every 0.1 s the fish gets another random rotation. This repeats until the object is
            // destroyed or its actions are stopped.
            fishView.gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(
                GAction.CallFunc(() =>
                {
                    _RotateRandom(fishView.gameObject);
                }),
                GAction.DelayTime(0.1f)
            )));
        }

        private void _RotateRandom(GameObject go)
        {
            // The integer overload of Random.Range excludes the maximum, so each step adds 0 to
            // 359 degrees around z.
            go.transform.localEulerAngles += new Vector3(0, 0,
                UnityEngine.Random.Range(0, 360));
        }

        // 放大1号
        public void DieEffectZoomIn1(FishView fishView)
        {
            // Multiplies the current scale, so repeated calls compound: two calls give 1.2 × 1.2 =
            // 1.44.
            fishView.transform.localScale *= 1.2f;
        }

        // 放大2号
        public void DieEffectZoomIn2(FishView fishView)
        {
            // Also compounds with other zoom calls. For example, ZoomIn1 followed by ZoomIn2 gives
            // 1.2 × 1.8 = 2.16.
            fishView.transform.localScale *= 1.8f;
        }
        // 全身震动，逐渐消失，再销毁
        public void DieEffectShake(FishView fishView)
        {
            // Freezes the animators so that only the shake moves the fish.
            fishView.animatorBone.speed = 0f;
            if (fishView.animatorShadow)
            {
                fishView.animatorShadow.speed = 0f;
            }
            // Shakes for 1 s with strength 0.05, vibrato 25, no randomness, no snapping and no
            // fade-out. The destroy at 1.5 s leaves the fish still for the last 0.5 s.
            fishView.gameObject.transform.DOShakePosition(1, 0.05f, 25, 0, false, false);
            GameObject.Destroy(fishView.gameObject, 1.5f);
        }

        // 滞留后渐出
        public void DieEffectFadeout1(FishView fishView)
        {
            // The fish stays for 1.5 s, fades over 0.5 s and is removed about 2 s after the call.
            fishView.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),
                GAction.BlendTo(0.5f, 0),
                GAction.RemoveSelf()
            ));
        }

        /// <summary>
        /// Same as DieEffectFadeout1 but with a 3.3 s wait, so the fish is removed about 3.8 s
        /// after the call.
        /// </summary>
        public void DieEffectFadeout2(FishView fishView)
        {
            fishView.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3.3f),
                GAction.BlendTo(0.5f, 0),
                GAction.RemoveSelf()
            ));
        }

        // 飞出后渐出 
        public void DieEffectRotateFade(FishView fishView)
        {
            // Adds no rotation of its own. It waits 1.2 s, fades over 0.5 s and removes the fish
            // at about 1.7 s.
            fishView.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.2f),
                GAction.BlendTo(0.5f, 0),
                GAction.RemoveSelf()
            ));
        }

        public void DieEffectRotateFade2(FishView fishView)
        {
            // A full 360° turn over 1.5 s runs in parallel with a 1 s wait and a 0.5 s fade, so
            // removal comes as the turn finishes.
            fishView.gameObject.RunAction(GAction.Spawn(
                GAction.RotateBy(1.5f, 360),
                GAction.Sequence(
                    GAction.DelayTime(1f),
                    GAction.BlendTo(0.5f, 0),
                    GAction.RemoveSelf()
                )
            ));
            // NameToLayer returns -1 when no "Effect" layer is defined. In that case the layers
            // are left as they are, because -1 is not a valid layer value.
            if (LayerMask.NameToLayer("Effect") == -1)
                return;
            // GetComponentsInChildren includes the fish's own transform, so the root and every
            // descendant move to the Effect layer.
            Transform[] transforms = fishView.GetComponentsInChildren<Transform>();
            foreach (Transform trans in transforms)
            {
                trans.gameObject.layer = LayerMask.NameToLayer("Effect");
            }
        }

        //震屏效果
        public void ScreenShake_1()
        {
            // Returns at once while ScreenShakeCustomize is running, so fixed shakes never fight a
            // custom one over Root3D.
            if (isCustomizeShake)
            {
                return;
            }
            // Scales every offset below. At 1 the first jolt is 0.18 units.
            float itemNum = 1f;
            var go = GameObject.Find("Root3D");
            // Resets the position first so each offset is measured from the origin, even if an
            // earlier shake was interrupted.
            go.transform.localPosition = Vector2.zero;
            // 28 moves of 1/30 s each, about 0.93 s in all. Each jolt is followed by a return to
            // the origin, and the offsets shrink from 0.18 to 0.02.
            go.RunAction(GAction.Sequence(
                GAction.MoveTo(1f / 30, new Vector2(-0.18f * itemNum, -0.18f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.18f * itemNum, -0.18f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.16f * itemNum, -0.16f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.14f * itemNum, 0.14f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.12f * itemNum, -0.12f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.12f * itemNum, -0.12f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.1f * itemNum, -0.1f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.1f * itemNum, 0.1f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.08f * itemNum, -0.08f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.06f * itemNum, -0.06f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.04f * itemNum, -0.04f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.04f * itemNum, 0.04f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.02f * itemNum, -0.02f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.02f * itemNum, 0.02f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0))
            ));

            // Runs alongside the movement. The scale rises to 1.07 over about 0.27 s (0.2/0.75)
            // and returns to 1 over 0.4 s (0.3/0.75).
            go.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.2f / 0.75f, 1.07f, 1.07f, 1f),
                GAction.ScaleTo(0.3f / 0.75f, 1f, 1f, 1f)
            ));
            Audio.PlayEffect("explode");
        }

        /// <summary>
        /// 中强度震动
        /// </summary> 
        public void ScreenShake_2()
        {
            // The same custom-shake guard as ScreenShake_1.
            if (isCustomizeShake)
            {
                return;
            }
            // A multiplier of 1.5 makes the first jolt 0.24 × 1.5 = 0.36 units.
            float itemNum = 1.5f;
            var go = GameObject.Find("Root3D");
            go.transform.localPosition = Vector2.zero;
            // 40 moves of 1/30 s each, about 1.33 s in all, decaying from 0.36 to 0.03 units.
            go.RunAction(GAction.Sequence(
                GAction.MoveTo(1f / 30, new Vector2(-0.24f * itemNum, -0.24f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.24f * itemNum, -0.24f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.2f * itemNum, -0.2f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.2f * itemNum, -0.2f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.16f * itemNum, -0.16f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.16f * itemNum, -0.16f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.14f * itemNum, -0.14f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.14f * itemNum, -0.14f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.12f * itemNum, -0.12f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.12f * itemNum, -0.12f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.1f * itemNum, -0.1f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.1f * itemNum, -0.1f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.08f * itemNum, -0.08f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.08f * itemNum, -0.08f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.06f * itemNum, -0.06f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.06f * itemNum, -0.06f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.04f * itemNum, -0.04f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.04f * itemNum, -0.04f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-0.02f * itemNum, -0.02f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(0.02f * itemNum, -0.02f * itemNum)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0))
            ));

            // Zooms to 1.12, holds and returns, each step lasting about 0.33 s (0.25/0.75), for
            // about 1 s in total.
            go.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.25f / 0.75f, 1.12f, 1.12f, 1f),
                GAction.DelayTime(0.25f / 0.75f),
                GAction.ScaleTo(0.25f / 0.75f, 1f, 1f, 1f)
            ));
            Audio.PlayEffect("explode");
        }

        public void ScreenShake_3()
        {
            // Plays exactly the medium shake.
            ScreenShake_2();
        }

        // 摄像机缩放效果
        public void CameraScaleEffect()
        {
            // Zooms Root3D to 1.4 in 0.05 s and back to 1 over 0.6 s. It ignores the custom-shake
            // flag and leaves the position alone.
            GameObject camera = GameObject.Find("Root3D");
            camera.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.05f, 1.4f, 1.4f, 1f),
                GAction.ScaleTo(0.6f, 1.0f, 1.0f, 1f)
            ));
        }

        public void ScreenShakeCustomize(float time, float strength)
        {
            // The number of 4-move cycles at 30 moves per second. A time of 1.2 gives cnt 9: 5
            // full-strength cycles followed by the 4 decaying cycles, 36 moves in about 1.2 s.
            uint cnt = (uint)(time * 30 / 4);
            // 不足4次
            if (cnt < 4)
            {
                // Returns when the time is too short for the 4 decaying cycles, which is below
                // about 0.53 s. This keeps cnt - 4 from wrapping around as an unsigned value.
                return;
            }
            // Set before the sequence starts, so ScreenShake_1 and ScreenShake_2 return early.
            // This method does not check the flag itself.
            isCustomizeShake = true;
            GameObject go = GameObject.Find("Root3D");
            go.transform.localPosition = Vector2.zero;
            go.RunAction(GAction.Sequence(
                GAction.Repeat(GAction.Sequence(
                    GAction.MoveTo(1f / 30, new Vector2(-strength, -strength)),
                    GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                    GAction.MoveTo(1f / 30, new Vector2(strength, strength)),
                    GAction.MoveTo(1f / 30, new Vector2(0, 0))
                ), (UInt32)(cnt - 4)),
                GAction.MoveTo(1f / 30, new Vector2(-strength * 0.8f, strength * 0.8f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(strength * 0.8f, -strength * 0.8f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-strength * 0.6f, strength * 0.6f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(strength * 0.6f, -strength * 0.6f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-strength * 0.4f, strength * 0.4f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(strength * 0.4f, -strength * 0.4f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(-strength * 0.2f, strength * 0.2f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.MoveTo(1f / 30, new Vector2(strength * 0.2f, -strength * 0.2f)),
                GAction.MoveTo(1f / 30, new Vector2(0, 0)),
                GAction.CallFunc(()=>
                    {
                        // Clearing the flag as the last step lets the fixed shakes run again.
                        isCustomizeShake = false;
                    })
            ));
        }

        // 击中鱼的喷金光特效
        public void Star_Particle_Small(Vector2 fishPos, float size = 1f)
        {
            // Scales by a fixed 0.6 of the prefab's scale and removes the object after 1 s,
            // whatever the particle duration.
            GameObject go = Asset.LoadPrefab(this.transform, "effect", "catch_star");
            go.transform.localPosition = fishPos;
            go.transform.localScale *= 0.6f;
            GameObject.Destroy(go, 1.0f);
        }

        public void Star_Particle_Big(Vector2 fishPos, float size = 1f)
        {
            // The scale is 1.5 × size, so the 1.3 used by GoldBigExplode gives 1.95.
            GameObject go = Asset.LoadPrefab(this.transform, "effect", "catch_star");
            go.transform.localPosition = fishPos;
            go.transform.localScale *= 1.5f * size;
            GameObject.Destroy(go, 1.0f);
        }

        public void Smoke_Particle(Vector2 fishPos, float size = 1f)
        {
            // Smoke scales directly by size and is destroyed after 1 s.
            GameObject go = Asset.LoadPrefab(this.transform, "effect", "catch_smoke");
            go.transform.localPosition = fishPos;
            go.transform.localScale *= size;
            GameObject.Destroy(go, 1.0f);
        }

        public void Firework_Particle(Vector2 fishPos, float size = 1f)
        {
            // Loads the fish_boss_catch prefab, scales it by size and removes it after 1 s.
            GameObject go = Asset.LoadPrefab(this.transform, "effect", "fish_boss_catch");
            go.transform.localPosition = fishPos;
            go.transform.localScale *= size;
            GameObject.Destroy(go, 1.0f);
        }

        // 爆炸性的光
        public void Explode_Flash(Vector2 fishPos, float size = 1f)
        {
            // The flash component positions itself from pt, and its scale is multiplied by size.
            GameEffectExplodeFlash explode_flash = Asset.LoadPrefab<GameEffectExplodeFlash>(this.transform, "effect", "explode_flash");
            explode_flash.pt = fishPos;
            explode_flash.transform.localScale *= size;
        }

        // 小金币爆炸效果
        public void Gold_Explode(Vector2 fishPos, float size = 1f)
        {
            // As with the flash, the component reads pt, and size multiplies the prefab's scale.
            GameEffectGoldExplode gold_explode = Asset.LoadPrefab<GameEffectGoldExplode>(this.transform, "effect", "gold_explode");
            gold_explode.pt = fishPos;
            gold_explode.transform.localScale *= size;
        }

        public void Firework_Blue(Vector2 fishPos, float size = 1f)
        {
            // The particle system destroys itself when it stops, so no timer is needed. The
            // matching sound plays at once.
            _InstanceParticleEffectPrefab("firework_blue", fishPos, size);
            Audio.PlayEffect("effect_firework_blue");
        }
        /// <summary>
        /// Unlike the blue firework, size has no default here.
        /// </summary>
        public void Firework_Yellow(Vector2 fishPos, float size)
        {
            _InstanceParticleEffectPrefab("firework_yellow", fishPos, size);
            Audio.PlayEffect("effect_firework_yellow");
        }

        //擒杀boss后金币爆炸效果
        public void GoldBigExplode(FishView fishView, float delayTime = 1f)
        {
            // Returns before doing anything when the fish has no gold nodes, so neither the
            // effects nor the sound play.
            Vector2 fishPos;
            FishGoldExplodeNode[] nodes = fishView.nodes;
            if (nodes == null)
            {
                return;
            }

            // The fish position comes from the single-mode view or the normal view. It is read
            // now, so the delayed burst appears where the fish was at call time.
            if (Game.isSingleMode)
            {
                fishPos = GameViewSingleMode.inst.GetFishPosUI(fishView.fishId);
            }
            else
            {
                fishPos = GameView.inst.GetFishPosUI(fishView.fishId);
            }
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delayTime),
                GAction.CallFunc(() =>
                {
                    // After the delay, the shared effects fire together at 1.3 scale.
                    Star_Particle_Big(fishPos, 1.3f);
                    Smoke_Particle(fishPos, 1.3f);
                    Firework_Particle(fishPos, 1.3f);
                    Explode_Flash(fishPos, 1.3f);
                    Firework_Yellow(fishPos, 1.3f);
                    // A 1.2 s custom shake of strength 0.32, which gives 5 full cycles and 4
                    // decaying ones. It blocks fixed shakes while it runs.
                    this.ScreenShakeCustomize(1.2f, 0.32f);

                    for (int i = 0; i < nodes.Length; i++)
                    {
                        if (nodes[i] == null)
                        {
                            continue;
                        }
                        // Each node's center offset is added to its world position, the sum is
                        // converted to UI coordinates, and a coin burst scaled by the node's size
                        // is placed there. Null nodes are skipped.
                        Vector2 pos = nodes[i].center;
                        Vector2 posFrom = Position.View2UI((Vector2)nodes[i].transform.position + pos);
                        _InstanceParticleEffectPrefab("coin_explo_new_V2", posFrom, nodes[i].size);
                    }
                })
            ));
            // The explosion sound plays immediately, ahead of the delayed visuals.
            Audio.PlayEffect("boss_gold_explode");
        }

        public void GoldEruptionFall()
        {
            // Centered on the UI area using half its width and height. The system destroys itself
            // when it stops.
            ParticleSystem ps = Asset.LoadPrefab<ParticleSystem>(this.transform, "effect", "gold_eruption_fall");
            ps.transform.localPosition = new Vector2(Position.uiWidth * 0.5f, Position.uiHeight * 0.5f);
            var main = ps.main;
            main.stopAction = ParticleSystemStopAction.Destroy;
        }

        // 冻结的特效
        public void FreezeEffect()
        {
            // Each call adds another overlay at this layer's origin and keeps it in freezeGo for
            // UnFreezeEffect.
            GameObject go = Asset.LoadPrefab(this.transform, "effect", "e_ui_bingdong02");
            go.transform.localPosition = Vector3.zero;
            freezeGo.Add(go);
        }

        public void UnFreezeEffect()
        {
            // Destroys every overlay stored in freezeGo.
            if (freezeGo != null)
            {
                foreach (var go in freezeGo)
                {
                    GameObject.Destroy(go);
                }
            }
        }

        // 锁定特效
        public void LockEffect(int seatId)
        {
            // Stores the lock marker in the seat's slot. If loading returns null, the slot stays
            // null and no position is set.
            LockGo[seatId - 1] = Asset.LoadPrefab(this.transform, "effect", "lock_common");
            if (LockGo[seatId - 1] == null)
            {
                return;
            }
            // Markers are placed by the seat's position relative to the local view, at its battery
            // in UI coordinates.
            int bytteryId = Position.GetRelativeSeat(seatId);

            LockGo[seatId - 1].transform.localPosition = Position.GetBatteryPositionUI(bytteryId);
        }

        public void UnLockEffect(int seatId)
        {
            // Empty slots are skipped, so calling this for a seat with no marker does nothing.
            if (LockGo[seatId - 1] != null)
            {
                GameObject.Destroy(LockGo[seatId - 1]);
            }
        }

        // 狂暴锁定特效
        public void FuryEffect(int seatId)
        {
            // Destroys any marker already in this seat's slot before loading, so switching from
            // lock to fury replaces the marker instead of stacking it.
            if (LockGo[seatId - 1] != null)
            {
                GameObject.Destroy(LockGo[seatId - 1]);
            }
            LockGo[seatId - 1] = Asset.LoadPrefab(this.transform, "effect", "lock_violent");
            if (LockGo[seatId - 1] == null)
            {
                return;
            }
            int bytteryId = Position.GetRelativeSeat(seatId);

            LockGo[seatId - 1].transform.localPosition = Position.GetBatteryPositionUI(bytteryId);
        }

        public void UnFuryEffect(int seatId)
        {
            // Shares the slot with the lock marker, so this removes whichever marker that seat
            // has.
            if (LockGo[seatId - 1] != null)
            {
                GameObject.Destroy(LockGo[seatId - 1]);
            }
        }

        //实例粒子效果预制体
        private void _InstanceParticleEffectPrefab(string prefabName, Vector2 pos, float scale)
        {
            // Sets the scale outright instead of multiplying it. The stop action destroys the
            // system when its particles finish.
            ParticleSystem go = Asset.LoadPrefab<ParticleSystem>(this.transform, "effect", prefabName);
            go.transform.localPosition = pos;
            go.transform.localScale = new Vector3(scale, scale, scale);
            var main = go.main;
            main.stopAction = ParticleSystemStopAction.Destroy;
        }

        //海皇玩法扣血特效
        public void BeastLoseHp(Vector2 fishPos, long loseHp, long userId)
        {
            // The component's Play receives the position, the lost HP and the user id and runs the
            // effect itself.
            GameEffectBeastLoseHp beastLoseHp = Asset.LoadPrefab<GameEffectBeastLoseHp>(this.transform, "effect", "beast_lose_hp");
            beastLoseHp.Play(fishPos, loseHp, userId);
        }

        //珍珠飞行特效
        public void PearlFly(Vector2 fishPos, Vector2 targetPos, Action _finish, int flyCount = 1)
        {
            GameEffectDiamondFly goldFly = Asset.LoadPrefab<GameEffectDiamondFly>(this.transform, "effect", "pearl_fly");
            // The start point is jittered by up to 48 units on each axis, so several pearls from
            // one fish don't overlap.
            goldFly.ptFrom = fishPos + new Vector2(UnityEngine.Random.Range(-48f, 48f), UnityEngine.Random.Range(-48f, 48f));
            goldFly.ptTo = targetPos + targetOffset;
            goldFly.count = flyCount;
            // The callback is handed to the effect component, which decides when to invoke it.
            goldFly.finishAction = _finish;
        }
    }
}
