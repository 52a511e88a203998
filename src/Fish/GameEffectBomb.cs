/*
 * Runs a multi-stage bomb-fish effect: it takes over a fish view, explodes it at one or more
 * screen quadrants in turn, and ends with a payout turntable. Init reparents the fish under this
 * object and schedules the first SbombBurst after a 3-second warning circle. Each SbombBurst reads
 * the next entry of burstPosList through burstIndex and sends a damage message after
 * explodeDelayTime. A non-zero entry flies the fish onward through _Blowup or _BlowupBulletTime,
 * which call SbombBurst again; a 0 entry ends the chain. The owning client or its robot builds the
 * list and sends it, while other clients receive it through "sbomb_loc".
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectBomb : MonoBehaviour
    {
        private int seatId;
        private int relativeSeat;
        private int evtId;
        private int fishResId;
        private int skillId;
        private int burstIndex;
        private int fishId;
        private GameObject sbomb_go;
        private GameObject warningCircle_go;
        private GameEffectCounter counterGo;
        private Animator wholeAnimator;
        private Animator sbombAnimator;
        private Animator crabAnimator;
        private Vector2 ptFrom;
        private int gain;
        private GameObject titlePanel;
        private GameObject turntableGo;
        private Animator titlePanelAni;
        private bool isRobot;
        
        /// <summary>
        /// Quadrant indices 1 to 4 as read by _getPosByIndex, ending in 0, which means explode in
        /// place and finish; burstIndex is the read cursor into it.
        /// </summary>
        private List<int> burstPosList = new List<int>();
        
        /// <summary>
        /// Seconds between the explosion visual and the damage message that goes with it.
        /// </summary>
        private float explodeDelayTime = 0.25f;
        
        /// <summary>
        /// Seconds for one full orbit of the counter in CalaCounterPos; timer, angle, counterPos
        /// and radius hold that orbit's state.
        /// </summary>
        private float countRotateTime = 1.1f;
        private float timer = 0f;
        private float angle;
        private Vector2 counterPos;
        private float radius = 0.1f;
        
        private void OnEnable()
        {
            // Subscriptions are paired with OnDisable so a disabled or destroyed effect stops
            // reacting to bursts, incoming position lists and players leaving.
            EventCenter.Listen("sbomb_burst", OnEventSbombBurst);
            EventCenter.Listen("sbomb_loc", OnEventSbombLoc);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("sbomb_burst", OnEventSbombBurst);
            EventCenter.Ignore("sbomb_loc", OnEventSbombLoc);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        public void Init(int seatId, Vector2 fishPos, int burstTimes, int fishID, int fishResId)
        {
            this.seatId = seatId;
            this.fishResId = fishResId;
            fishId = fishID;

            ptFrom = fishPos;

            // Only the local player's seat or one of its own robots generates the burst sequence;
            // other clients wait for OnEventSbombLoc to supply it.
            isRobot = RobotModel.isMyRobot(seatId);
            //随机爆炸位置序列
            if (seatId == Game.seatId || isRobot)
            {
                RandomBurstPosition(burstTimes);
            }

            var fishView = (FishView1402) GameView.inst.GetFishByFishId(fishID);
            // The position list has already been generated and sent by this point, but without a
            // matching fish view the effect removes itself and nothing is shown.
            if (!fishView)
            {
                Destroy(gameObject);
                return;
            }

            wholeAnimator = fishView.animatorDie;
            crabAnimator = fishView.animatorBone;
            sbombAnimator = fishView.sbombEffectAni;
            wholeAnimator.enabled = true;
            sbomb_go = fishView.gameObject;
            // Reparenting the fish view moves its lifetime under this effect, so SbombBurst can
            // destroy it and RemoveSelf takes the rest with it.
            sbomb_go.transform.SetParent(transform);
            sbomb_go.transform.localPosition = new Vector3(fishPos.x, fishPos.y, 90000);

            counterGo = Asset.LoadPrefab<GameEffectCounter>(transform, "effect", "effect_counter");
            counterGo.transform.SetParent(sbomb_go.transform);
            counterGo.transform.localPosition = Vector3.zero;

            relativeSeat = Position.GetRelativeSeat(seatId);

            _SetLayer(sbomb_go, "Effect");

            // The warning circle appears at the fish at once, and the first SbombBurst fires 3
            // seconds later.
            sbomb_go.RunAction(GAction.Sequence(
                GAction.CallFunc(() => { _WarningCircle(fishPos); }),
                GAction.DelayTime(3), GAction.CallFunc(SbombBurst) //爆炸
                ));

            _InitTitlePanel();
            
            InitSkillId();
        }

        private void InitSkillId()
        {
            // Any other resource id leaves skillId at its default of 0.
            if (fishResId == 1402)
            {
                skillId = 5116;
            }
            else if (fishResId == 1407)
            {
                skillId = 5119;
            }
        }

        private void OnEventSbombLoc(params object[] arr)
        {
            // Replaces the whole list without resetting burstIndex; arr[0] must be a List<int>.
            burstPosList = (List<int>)arr[0];
        }

        private void OnEventSbombBurst(params object[] arr)
        {
            var seatId = (int) arr[0];
            var burstPos = (int) arr[1];
            gain = (int) arr[2];

            if (seatId != this.seatId)
            {
                return;
            }

            // Only the final burst (position 0) for this seat starts the payout: after 1.5 s the
            // turntable appears, then 6.5 s later this object removes itself, 8 s in all. Only the
            // local player registers the property event whose id _TurntableEffect triggers later.
            if (burstPos == 0)
            {
                if (seatId == Game.seatId)
                {
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(0, gain, 101);
                }

                gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(1.5f),
                        GAction.CallFunc(() => { _TurntableEffect(); }),
                        GAction.DelayTime(6.5f), GAction.RemoveSelf())); //停留几秒后删除
            }
        }


        private void SbombBurst()
        {
            // Stays 0 once the list is used up or was never received, so such a client explodes in
            // place and ends the chain.
            var locIndex = 0; //最后一轮专属
            
            if (burstPosList.Count > burstIndex)
            {
                locIndex = burstPosList[burstIndex++];
            }

            if(warningCircle_go!=null)
            {
                Destroy(warningCircle_go);
            }

            // Captured before the fish is destroyed so the delayed damage message still has the
            // explosion position. Example with [3,1,0]: the first call moves the fish to the upper
            // right, the second to the lower left, and the third explodes there and removes
            // everything after 10.25 s.
            var from = sbomb_go.transform.localPosition;
            if (locIndex == 0)
            {
                //自己当前位置爆炸
                _ExplodeEffect(from);
                Destroy(sbomb_go);

                gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(explodeDelayTime),
                        GAction.CallFunc(() => { _SendSbombBurst(from, locIndex); }),
                        GAction.DelayTime(10), GAction.RemoveSelf())); //停留几秒后删除
            }
            else
            {
                //发送爆炸
                var loc = _getPosByIndex(locIndex);
                //向目标位置移动
                var to = new Vector3(loc.x, loc.y, from.z);
                _ExplodeEffect(from); //爆炸特效放在这里
                
                // The counter is a child of the fish view, so it moves with the fish and is
                // destroyed with it.
                counterGo.NumberAdd();
                counterGo.AddEffect();
                
                gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(explodeDelayTime),
                        GAction.CallFunc(() => { _SendSbombBurst(from, locIndex); })))
                        ;

                // Compares the index with the list's final entry; when they match, the slow-motion
                // flight replaces the normal one.
                if (locIndex == burstPosList[burstPosList.Count - 1])
                {
                    _BlowupBulletTime(from, to);
                    return;
                }

                _Blowup(from, to);
            }
        }

        private void _SendSbombBurst(Vector2 fishPos, int burstPos)
        {
            isRobot = RobotModel.isMyRobot(seatId);
            // Re-checked each time so that only the owner or its own robot sends damage; other
            // clients play only the visuals.
            if (Game.seatId != seatId && !isRobot)
            {
                return;
            }
            //发送伤害协议
            var posView = Position.UI2View(fishPos);
            // The UI-space position is converted to view space before the fishes around it are
            // collected for the damage message.
            NetSender.SbombExplode(GameView.inst.GetFishesInRangeEvenly(posView, 4f, 1.5f), burstPos, skillId, seatId);
        }

        void _Blowup(Vector3 from, Vector3 to)
        {
            if(warningCircle_go!=null)
            {
                Destroy(warningCircle_go);
            }

            // 移动2段，第一段快速向上，第二段慢慢下降
            var midPos = (from + to) / 2; //中点位置

            // Each leg takes 0.8/1.2 ≈ 0.667 s, about 1.33 s of flight in all. The warning circle
            // appears on arrival, and the next burst fires 2.2 s later.
            sbomb_go.RunAction(GAction.Sequence(
                GAction.MoveTo(0.8f / 1.2f, midPos).Ease(EaseType.QuartOut),
                GAction.MoveTo(0.8f / 1.2f, to).Ease(EaseType.SineIn),
                GAction.CallFunc(() => { _WarningCircle(to); }),
                GAction.DelayTime(2.2f),
                GAction.CallFunc(SbombBurst))); //爆炸
                
            // Runs alongside the move and matches its two legs; the scale factors 2.5 and 0.4
            // multiply to 1.
            sbomb_go.RunAction(GAction.Sequence(
                GAction.ScaleBy(0.8f / 1.2f, 2.5f, 2.5f, 2.5f).Ease(EaseType.QuartOut),
                GAction.ScaleBy(0.8f / 1.2f, 0.4f, 0.4f, 0.4f).Ease(EaseType.CubicIn)));

            wholeAnimator.Play("fish_crab_lhzd_Rotate_Animation");
        }

        private void _BlowupBulletTime(Vector3 from, Vector3 to)
        {
            if(warningCircle_go!=null)
            {
                Destroy(warningCircle_go);
            }

            // 子弹时间，1.2倍速--0.1倍速--1倍速
            var midPos = from + (to - from) * 7 / 15;
            midPos.z = 0;
            var pos = from + (to - from) * 8 / 15;
            pos.z = 0;

            // The animator speed steps from 1.2 to 0.1 to 1 in time with the three move legs,
            // which take 1.3 s in all.
            sbomb_go.RunAction(GAction.Sequence(
                GAction.CallFunc(() => { _SetAnimatorSpeed(1.2f); }),

                GAction.MoveTo(0.4f, midPos).Ease(EaseType.SineIn),
                GAction.CallFunc(() => { _SetAnimatorSpeed(0.1f); }),

                GAction.MoveTo(0.5f, pos).Ease(EaseType.SineIn),
                GAction.CallFunc(() => { _SetAnimatorSpeed(1); }),

                GAction.MoveTo(0.4f, to),
                GAction.CallFunc(() => { _WarningCircle(to); }),
                GAction.DelayTime(2.2f),
                GAction.CallFunc(SbombBurst))); //爆炸

            // The 0.5 s pause lines up with the slow middle leg, so the fish keeps its enlarged
            // size through it.
            sbomb_go.RunAction(GAction.Sequence(
                GAction.ScaleBy(0.4f, 2.5f, 2.5f, 2.5f).Ease(EaseType.SineIn),
                GAction.DelayTime(0.5f),
                    GAction.ScaleBy(0.4f, 0.4f, 0.4f, 0.4f).Ease(EaseType.SineIn)));

            wholeAnimator.Play("fish_crab_lhzd_Rotate_Animation");
        }

        /// <summary>
        /// 爆炸特效
        /// </summary>
        private void _ExplodeEffect(Vector2 pos)
        {
            // Placed at the fish's current position rather than the pos argument, so it must run
            // before the fish is destroyed, as SbombBurst does.
            var go = Asset.LoadPrefab(transform, "effect", "fish_explode_custom");
            go.transform.localPosition = sbomb_go.transform.localPosition;
            Destroy(go, 2.6f);
            GameEffect.inst.ScreenShake_2();
        }

        /// <summary>
        /// 警告圈
        /// </summary>
        private void _WarningCircle(Vector2 pos)
        {
            // At most one circle exists at a time; a new one replaces the old.
            if (warningCircle_go)
            {
                Destroy(warningCircle_go);
            }

            warningCircle_go = Asset.LoadPrefab(transform, "effect", "effect_warningcircle");
            warningCircle_go.transform.localPosition = pos;
            // Reparenting after positioning attaches the circle to the fish, so it is destroyed
            // together with the fish.
            warningCircle_go.transform.SetParent(sbomb_go.transform);
        }

        private void _SetLayer(GameObject go, string layerName)
        {
            // NameToLayer returns -1 for an undefined layer name, and in that case nothing
            // changes.
            if (LayerMask.NameToLayer(layerName) == -1)
            {
                return;
            }

            // Walks this effect's own hierarchy, which already includes the reparented fish, so
            // the fish, the counter and their children all get the layer.
            var trans = GetComponentsInChildren<Transform>();
            foreach (var t in trans)
            {
                t.gameObject.layer = LayerMask.NameToLayer(layerName);
            }
        }

        private void _SetAnimatorSpeed(float speed)
        {
            wholeAnimator.speed = speed;
            // All three fish animators share the speed so the body, bone and bomb animations stay
            // in step during slow motion.
            crabAnimator.speed = speed;
            sbombAnimator.speed = speed;
        }

        private void _InitTitlePanel()
        {
            titlePanel = Asset.LoadPrefab(transform, "effect", "bomb_panel");
            if (titlePanel == null)
            {
                return;
            }

            var posUI = Position.GetFirePositionUI(relativeSeat);
            // Relative seats 3 and 4 place the panel 135 units below the fire position and the
            // other seats 135 above; for example, seat 3 gives y − 135.
            var offsetY = relativeSeat > 2 ? -1 : 1;
            posUI.y += offsetY * 135; //调整Y轴位置
            titlePanel.transform.localPosition = posUI;

            titlePanelAni = titlePanel.GetComponentInChildren<Animator>();
        }

        private void _TurntableEffect()
        {
            if (titlePanel)
            {
                Destroy(titlePanel);
            }

            // Only relative seats 1 to 4 get a turntable; any other value only removes the title
            // panel.
            if (relativeSeat < 1 || relativeSeat > 4)
            {
                return;
            }

            turntableGo = Asset.LoadPrefab(transform, "effect", "gold_bomb_turntable");
            if(turntableGo == null)
            {
                return;
            }
            
            var posUI = Position.GetFirePositionUI(relativeSeat);
            var offsetY = relativeSeat > 2 ? -1 : 1;
            posUI.y += offsetY * 135; //调整Y轴位置
            turntableGo.transform.localPosition = posUI;
            
            // Shows the gain stored by OnEventSbombBurst; the object is also registered on
            // GameEffect.inst.goTurntable.
            turntableGo.GetComponentInChildren<Text>().text = Utils.GetGainNumberString(gain);
            GameEffect.inst.goTurntable = turntableGo;

            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("gold_turntable");
                // Fires the property event registered in OnEventSbombBurst, so the gain is applied
                // to the player's property only when the turntable shows.
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                EventCenter.Trigger("boss_end", fishId, fishResId);
            }
        }

        private void OnEventPlayerLeave(params object[] arr)
        {
            // The leaving seat is read from arr[1]; only the panels are removed, and the effect
            // itself keeps running until its own RemoveSelf.
            int leaveSeatId = (int) arr[1];
            if (leaveSeatId != seatId)
            {
                return;
            }

            if (turntableGo)
            {
                Destroy(turntableGo);
            }

            if (titlePanel)
            {
                Destroy(titlePanel);
            }
        }

        private Vector2 _getPosByIndex(int index)
        {
            Vector2 pos;
            // Indices 1 to 4 are quadrant offsets of ±0.25 of the screen; 0 and any other value
            // map to the centre.
            switch (index)
            {
                case 1: //左下
                    pos = Position.Percent2ValueUI(-0.25f, -0.25f);
                    break;

                case 2: //右下
                    pos = Position.Percent2ValueUI(0.25f, -0.25f);
                    break;

                case 3: //右上
                    pos = Position.Percent2ValueUI(0.25f, 0.25f);
                    break;

                case 4: //左上
                    pos = Position.Percent2ValueUI(-0.25f, 0.25f);
                    break;

                default: //中间
                    pos = Position.Percent2ValueUI(0, 0);
                    break;
            }

            return pos;
        }

        //据有随机性  位置有相邻的可能性
        public void RandomBurstPosition(int burstTime)
        {
            var pos = 0;
            // Produces burstTime − 1 distinct quadrants and then a final 0, so burstTime 1 gives
            // just [0]. The loop can only end while an allowed value remains, and it appends to
            // the list, which the restriction checks assume starts empty.
            for (var i = 0; i < burstTime - 1; i++)
            {
                // Random.Range with ints excludes the upper bound, so this yields 1 to 4.
                pos = UnityEngine.Random.Range(1, 5); //1-4随机生成的数
                while (burstPosList.Contains(pos) || RandomBurstPositionRestrcit(pos, i) || FirstBurstPositionRestrcit(i, pos))
                {
                    //避免重复
                    pos = UnityEngine.Random.Range(1, 5);
                }

                burstPosList.Add(pos);
            }

            burstPosList.Add(0); //放置最后一项为0
            NetSender.SbombLocs(burstPosList, skillId, seatId);
        }

        bool RandomBurstPositionRestrcit(int nextLoc, int i)
        {
            if (i == 0)
            {
                return false;
            }

            // Forbids the pairs 2→3, 3→2, 1→4 and 4→1, which are vertical moves along the same
            // side, so each step goes sideways or diagonally.
            var prvLoc = burstPosList[i - 1];
            if (nextLoc == 3 && prvLoc == 2)
            {
                return true;
            }

            if (nextLoc == 1 && prvLoc == 4)
            {
                return true;
            }

            if (nextLoc == 2 && prvLoc == 3)
            {
                return true;
            }

            if (nextLoc == 4 && prvLoc == 1)
            {
                return true;
            }

            return false;
        }

        bool FirstBurstPositionRestrcit(int i, int loc)
        {
            if (i > 0)
            {
                return false;
            }

            //第一波前后左右   有些限制， 炸弹出来后不允许离第一个点太近
            //位置转换百分比  
            var vector2 = Position.Value2PercentUI(ptFrom);

            if (vector2.x > 0)
            {
                if (loc == 2 || loc == 3)
                {
                    return true;
                }
            }
            else
            {
                if (loc == 1 || loc == 4)
                {
                    return true;
                }
            }

            if (vector2.y > 0)
            {
                if (loc == 4 || loc == 3)
                {
                    return true;
                }
            }
            else
            {
                if (loc == 1 || loc == 2)
                {
                    return true;
                }
            }

            return false;
        }

        private void CalaCounterPos()
        {
            if (counterGo == null)
            {
                return;
            }

            timer += Time.deltaTime;
            // timer/countRotateTime runs from 0 to 1 and Lerp clamps it, so the angle sweeps a
            // full circle every 1.1 s. At angle 0 the counter sits at (0, 0.1), directly above the
            // fish centre.
            angle = Mathf.Lerp(0, 2 * Mathf.PI, timer / countRotateTime);
            counterPos.x = radius * Mathf.Sin(angle);
            counterPos.y = radius * Mathf.Cos(angle);
            counterGo.transform.localPosition = counterPos;
            // Resetting after the overrun keeps the orbit repeating; the clamped angle holds at 2π
            // for that last frame.
            if (timer > countRotateTime)
            {
                timer = 0;
            }
        }

        private void Update()
        {
            CalaCounterPos();
        }
    }
}
