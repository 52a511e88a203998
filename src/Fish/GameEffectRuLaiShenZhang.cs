/*
 * Plays the multi-round 1409 boss attack. Init takes the fish view from GameView, reparents it
 * here and starts InitEffect, which brings the fish to the centre and hands off to a chain of
 * PlayEffect stages. Each stage either continues or, once round is reached, takes its End variant,
 * which sends the fire request and calls EndEffect. In parallel, the score text on the title panel
 * rolls up through gains in round steps, driven by Update. Burst events for this seat kill the
 * listed fish.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
#region
using System;
using UnityEngine.Events;
using Random = System.Random;
using Timer = Fish.Timer;
#endregion

namespace Fish
{
    public class GameEffectRuLaiShenZhang : MonoBehaviour
    {
        private int seatId;
        private int fishId;
        private int relativeSeat;
        private int gain = 0;
        private int evtId = 0;
        private int fishResId;
        /// <summary>
        /// Number of hits, from Init. It decides which stage ends the chain and how many rolling
        /// steps the score takes, and it indexes the six-slot arrays below.
        /// </summary>
        private int round;
        public GameObject fishObj;
        FishView1409 fishView;
        GameObject titlePanel;
        GameEffectBossPanelRoundGain RollingNumberGo;

        public Animator fishAnimator;
        public Animator effectAnimator;
        bool isRobot;

        Vector2 firePos;
        protected GameObject awakeMaskGo;  // 觉醒蒙版
        protected GameObject saoguang;     // 扫光

        /// <summary>
        /// Hand model loaded by the first stage; its child Animator becomes effectAnimator, which
        /// every later stage drives.
        /// </summary>
        protected GameObject handPrefab;
        #region 齿轮转动相关参数
        private bool isRolling = false;
        /// <summary>
        /// Divisor of the lerp fraction in DealScoreText: a step reaches its target only after 3 s,
        /// so a shorter textRollingTime snaps to the target early.
        /// </summary>
        private float rollingTimer = 3;
        private TextMesh gainText;
        /// <summary>
        /// Score at the end of each step: gains[0] is 0 and gains[round] is the full chip.
        /// </summary>
        private int[] gains = new int[6];
        /// <summary>
        /// Shrink time of the pulse after each step, indexed by rollingStep.
        /// </summary>
        private float[] textScaleTime = new float[6];
        /// <summary>
        /// Seconds each step rolls before snapping to its target.
        /// </summary>
        private float[] textRollingTime = new float[6];
        private GameObject gainTextMask;

        float timer = 0;
        /// <summary>
        /// Power of ten the rolling value is truncated to, so only the four leading digits move
        /// while rolling.
        /// </summary>
        private int tailLenth;
        /// <summary>
        /// Stays 0 until the first StartNumberRolling, so the first step rolls from gains[0] to
        /// gains[1].
        /// </summary>
        private int rollingStep = 0;
        #endregion

        #region life cycle.
        private void OnEnable()
        {
            EventCenter.Listen("rulaishenzhang_burst", OnEventRuLaiShenZhangFire);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("rulaishenzhang_burst", OnEventRuLaiShenZhangFire);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }
        #endregion
        /// <summary>
        /// Takes the seat, fish id, round count, total chip and the event id that EndEffect later
        /// triggers. It returns before any effect starts if the view is not found. fishResId must
        /// be read before InitTitlePanel, which builds the panel name from it.
        /// </summary>
        public void Init(int seatId, int fishId, int rounds, int chip,int evtId)
        {
            this.seatId = seatId;
            this.fishId = fishId;
            this.evtId = evtId;
            gain = chip;
            isRobot = RobotModel.isMyRobot(seatId);
            relativeSeat = Position.GetRelativeSeat(seatId);
            firePos = Position.GetFirePositionUI(relativeSeat);
            firePos.y += relativeSeat > 2 ? -200 : 200;
            round = rounds;
            fishView = (FishView1409)GameView.inst.GetFishByFishId(fishId);
            if(fishView == null)
            {
                return;
            }
            fishObj = fishView.gameObject;

            fishResId = fishView.fishResId;

            if (fishObj == null)
                return;


            InitEffect();
            InitTitlePanel();
            fishAnimator = fishView.animatorBone;

            // Passing true keeps the fish's world position while it becomes a child of this
            // effect.
            fishObj.transform.SetParent(transform, true);
            fishView.animatorBone.enabled = true;
            InitGainNumber();



            Audio.PlayEffect("boss_1409_attack_normal");


        }

        /// <summary>
        /// Splits gain into round equal steps and sets the step timings. Example: gain 100000 and
        /// round 3 give tailLenth 100 and gains 0, 33333, 66666, 99999. gains[round] = gain then
        /// turns the last value into 100000, so integer division never leaves the final step short.
        /// </summary>
        private void InitGainNumber()
        {
            int len = gain.ToString().Length;
            if (len > 4)
            {
                tailLenth = (int)Mathf.Pow(10, len - 4);
            }
            else
            {
                tailLenth = 1;
            }

            gains[0] = 0;

            for (int i = 1; i < 6; i++)
            {
                gains[i] = gain / round * i;
            }

            gains[round] = gain;

            for (int i = 0; i < 6; i++)
            {
                textScaleTime[i] = 0.5f;
            }
            textScaleTime[round] = 1.5f;

             textRollingTime[0] = 0.6f;
            textRollingTime[1] = 0.6f;
            textRollingTime[2] = 1.56f;
            textRollingTime[3] = 1.36f;
            textRollingTime[4] = 1.5f;
            textRollingTime[5] = 3.0f;
            // The final step rolls for 3 s, equal to rollingTimer, so it lerps all the way to gain
            // instead of snapping.
            textRollingTime[round] = 3;
        }

        /// <summary>
        /// Scales the fish to 140 in 0.1 s, eases it to Vector2.zero over 2 s and starts the sweep
        /// and open animations. After 2.8 s, round 2 ends with PlayEffect0102End and any other
        /// round goes to PlayEffect0102.
        /// </summary>
        private void InitEffect()
        {
            fishObj.RunAction(GAction.Sequence(

                GAction.CallFunc(() => {
                }),
                GAction.ScaleTo(0.1f, 140f, 140f, 140f),

                 GAction.Spawn(

                 GAction.MoveTo(2.0f,
                 Vector2.zero).Ease(EaseType.CubicOut)
                 ),

                GAction.CallFunc(() => {
                    fishView.saoguang.SetActive(true);
                    fishView.animatorBone.CrossFade("fankai", 0.3f);
                    // Layer index 1 lets 1409_suofang run on its own animator layer alongside
                    // fankai.
                    fishView.animatorBone.Play("1409_suofang", 1);
                }),

                // 等待
                GAction.DelayTime(2.8f),
                GAction.CallFunc(() =>
                {
                    if (round == 2)
                    {
                        PlayEffect0102End();
                    }
                    else
                    {
                        PlayEffect0102();
                    }
                })
                )
            );
        }

        /// <summary>
        /// arr[0] maps each fish id to gold, arr[1] is the seat and arr[3] the weapon id; events
        /// for other seats are ignored. Each fish is reported through inner_skill_explode_fish with
        /// the boss id, then removed through FishDie.
        /// </summary>
        void OnEventRuLaiShenZhangFire(params object[] arr)
        {
            int seatId, weaponId;
            seatId = (int)arr[1];
            if (seatId != this.seatId)
            {
                return;
            }
            var dictFish = (Dictionary<int, int>)arr[0];

            weaponId = (int)arr[3];
            foreach (var fish in dictFish)
            {

                int fishId = fish.Key;
                int gold = fish.Value;

                if (round == 5)
                {
                    //  渔网作用范围 X = 2 秒。          渔网半径 R = 568 像素 。  
                    Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
  

                    // The delay grows with distance from the centre: a fish 284 units away dies
                    // after 1 s, and one 852 away after 3 s.
                    float time = (2 / 568f) * Vector2.Distance(fishPos, Vector2.zero);
                    gameObject.RunAction(GAction.Sequence(
                        GAction.DelayTime(time), // 渔网到达作用范围时间
                        GAction.CallFunc(() =>
                        {
                            EventCenter.Trigger("inner_skill_explode_fish",
                            (int)WEAPON.BOSSDEFAULT, seatId, 0, fishId, gold, 1.6f, weaponId, false, this.fishId);
                            GameView.inst.FishDie(fishId, (int)WEAPON.BOSSDEFAULT, seatId);
                            
                        })
                    ));
                }
                else
                {
                    EventCenter.Trigger("inner_skill_explode_fish",
                    (int)WEAPON.BOSSDEFAULT, seatId, 0, fishId, gold, 1.6f, weaponId, false, this.fishId);
                    GameView.inst.FishDie(fishId, (int)WEAPON.BOSSDEFAULT, seatId);
                }


                   
            }

        }
        /// <summary>
        /// First hit when the chain continues. It loads the hand model, destroys the fish object,
        /// spawns coin bursts at 0.3 s and 1.4 s and charges at 2.36 s. At 3.46 s it takes
        /// PlayEffect03End if round is 3 or less, otherwise PlayEffect03.
        /// </summary>
        private void PlayEffect0102()
        {
          

            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.CallFunc(() => {
                     handPrefab = Asset.LoadPrefab(transform, "effect", "rlsz_new_moxingdh");
                     // effectAnimator is set only here and in PlayEffect0102End, and every later
                     // stage relies on it.
                     effectAnimator = handPrefab.GetComponentInChildren<Animator>();

                      Asset.LoadPrefab(transform, "effect", "rlsz_new_12");
                     effectAnimator.Play("12xiaoshi");
                     Destroy(fishObj);
                 }),
                 GAction.DelayTime(0.3f),
                 GAction.CallFunc(() => {
                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 5f, 2.5f, false,true);
                 }),
                   GAction.DelayTime(1.1f),
                 GAction.CallFunc(() => {
                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 8f, 2.5f, false,true);
                 }),

                 GAction.DelayTime(0.96f),
                 GAction.CallFunc(() => {
                     effectAnimator.Play("rlsz_xuli");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");

                     Audio.PlayEffect("boss_1409_attack_sp");
                 }),

                 // 等待
                 GAction.DelayTime(1.1f),
                 GAction.CallFunc(() =>
                 {
                     if (round <= 3)
                     {
                         PlayEffect03End();
                     }
                     else
                     {
                         PlayEffect03();
                     }
                 })
                )
            );

            // A parallel sequence starts score rolling 0.7 s into the stage and reveals the mask.
            gameObject.RunAction(GAction.Sequence(
// 等待
GAction.DelayTime(0.7f),
                GAction.CallFunc(() =>
                {
                    StartNumberRolling();
                    if (gainTextMask != null)
                    {
                         gainTextMask.SetActive(true);
                    }
                 
                })
)
);
        }

        /// <summary>
        /// Ending for round 2: plays 12buxiaoshi, spawns one coin burst at 0.3 s, sends the fire
        /// request at 1.4 s and calls EndEffect 2 s later.
        /// </summary>
        private void PlayEffect0102End()
        {
            
            gameObject.RunAction(GAction.Sequence(
                   // 等待
                   GAction.CallFunc(() => {
                       handPrefab = Asset.LoadPrefab(transform, "effect", "rlsz_new_moxingdh");
                       effectAnimator = handPrefab.GetComponentInChildren<Animator>();

                       Asset.LoadPrefab(transform, "effect", "rlsz_new_12");
                       effectAnimator.Play("12buxiaoshi");
                       Destroy(fishObj);
                   }),
                 GAction.DelayTime(0.3f),
                    GAction.CallFunc(() => {
                        GameEffectFakeCoin.Inst().PlayFishPos(seatId, 8f, 2.5f, false, true);
                    }),
                 GAction.DelayTime(1.1f),
                 GAction.CallFunc(() =>
                 {
                     _SendRuLaiShenZhangFire();
                 }),

                 GAction.DelayTime(2.0f),
                 GAction.CallFunc(() => {

                     EndEffect();
                 })
                )
            );

            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.DelayTime(0.7f),
                 GAction.CallFunc(() =>
                 {
                     StartNumberRolling();
                    
                     if (gainTextMask != null)
                     {
                         gainTextMask.SetActive(true);
                     }
                 })
                )
            );
        }

        /// <summary>
        /// Stage for rounds above 3: plays 345buxiaoshi with a coin burst and charges at 0.76 s. At
        /// 1.86 s it takes PlayEffect04End when round is 4, otherwise PlayEffect04.
        /// </summary>
        private void PlayEffect03()
        {
           

            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.CallFunc(() => {
                     effectAnimator.Play("345buxiaoshi");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_3hit");

                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 10f, 2.0f, false, true);
                 }),
            GAction.DelayTime(0.1f),
            GAction.CallFunc(() => {
            }),
            GAction.DelayTime(0.66f),

                 GAction.CallFunc(() => {
                     effectAnimator.Play("rlsz_xuli");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");

                     Audio.PlayEffect("boss_1409_attack_sp");
                 }),

                 // 等待
                 GAction.DelayTime(1.1f),
                 GAction.CallFunc(() =>
                 {
                     if (round == 4)
                     {
                         PlayEffect04End();
                     }
                     else
                     {
                         PlayEffect04();
                     }
                 })
                )
            );
        }

        /// <summary>
        /// Ending for round 3 or less: sends the fire request 0.1 s in and calls EndEffect 2 s
        /// after that.
        /// </summary>
        private void PlayEffect03End()
        {
         

            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.CallFunc(() => {

                     Asset.LoadPrefab(transform, "effect", "rlsz_new_3hit");
                     effectAnimator.Play("345xiaoshi");
                 }),
                 GAction.DelayTime(0.1f),
                 GAction.CallFunc(() =>
                 {
                     _SendRuLaiShenZhangFire();
                 }),

                 GAction.DelayTime(2.0f),
                 GAction.CallFunc(() => {

                     EndEffect();
                 })
                )
            );
        }

        /// <summary>
        /// Like PlayEffect03 with the 45hit and 4xiaoshouzhang effects; it charges at 0.9 s and
        /// always continues to PlayEffect05 1.1 s later.
        /// </summary>
        private void PlayEffect04()
        {
           

            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.CallFunc(() => {
                     effectAnimator.Play("345buxiaoshi");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_4xiaoshouzhang");

                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 10f, 2.0f, false, true);
                 }),
            GAction.DelayTime(0.1f),
            GAction.CallFunc(() => {
            }),
            GAction.DelayTime(0.8f),

                 GAction.CallFunc(() => {
                     effectAnimator.Play("rlsz_xuli");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");

                     Audio.PlayEffect("boss_1409_attack_sp");
                 }),

                 // 等待
                 GAction.DelayTime(1.1f),
                 GAction.CallFunc(() =>
                 {
                     PlayEffect05();
                 })
                )
            );
        }

        private void PlayEffect04End()
        {
         

            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.CallFunc(() => {
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_4xiaoshouzhang");
                     effectAnimator.Play("345xiaoshi");
                 }),
                 GAction.DelayTime(0.1f),
                 GAction.CallFunc(() =>
                 {
                     _SendRuLaiShenZhangFire();
                 }),

                 GAction.DelayTime(2.0f),
                 GAction.CallFunc(() => {

                     EndEffect();
                 })
                )
            );
        }

        /// <summary>
        /// Reached only through PlayEffect04, so only when round is above 4; it uses the same
        /// ending timing as the other End stages.
        /// </summary>
        private void PlayEffect05()
        {
           
            gameObject.RunAction(GAction.Sequence(
                 // 等待
                 GAction.CallFunc(() => {
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
                     Asset.LoadPrefab(transform, "effect", "rlsz_new_10xiaoshouzhang");
                     effectAnimator.Play("345xiaoshi");
                 }),
                 GAction.DelayTime(0.1f),
                 GAction.CallFunc(() =>
                 {
                     _SendRuLaiShenZhangFire();
                 }),

                 GAction.DelayTime(2.0f),
                 GAction.CallFunc(() => {

                     EndEffect();
                 })
                )
            );
        }

        /// <summary>
        /// Called 0.7 s into the first stage, then by _NumberTextRollingEnd after each pulse, so
        /// steps run one after another.
        /// </summary>
        private void StartNumberRolling()
        {
            isRolling = true;
            rollingStep++;
        }

        /// <summary>
        /// Shows the score text and waits 9 s. Then, only on the local player's seat, it fires
        /// event_add_property with evtId and boss_end with the boss ids, and removes the object.
        /// </summary>
        private void EndEffect()
        {
            gainText.gameObject.SetActive(true);
            gameObject.RunAction(GAction.Sequence(
                 GAction.DelayTime(9.0f),
                 GAction.CallFunc(() => {
                     if (seatId == Game.seatId)
                     {
                         EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                        EventCenter.Trigger("boss_end", fishId, fishResId);
                     }

                 }),
                 GAction.RemoveSelf()
             )
         );
        }


        /// <summary>
        /// Only the client owning this seat, directly or through one of its robots, sends the
        /// collected fish ids.
        /// </summary>
        void _SendRuLaiShenZhangFire()
        {
            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }
            
            var allFishId = new List<int>();

            allFishId = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 1f); // 全图
            NetSender.RuLaiShenZhangFire(allFishId, seatId);


        }

        private void OnEventPlayerLeave(params object[] arr)
        {
            var seatId = (int)arr[1];
            if (this.seatId == seatId)
            {
            }
        }


        /// <summary>
        /// Loads panel_&lt;fishResId&gt; at the boss score position and puts every child on the UI
        /// layer. It fades the panel in over 1 s and caches the TextMesh and the mask that the
        /// rolling writes to. A missing prefab returns before anything is cached.
        /// </summary>
        void InitTitlePanel()
        {

            titlePanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishResId);

            if (titlePanel == null)
                return;


            titlePanel.transform.localPosition = Position.GetBossScorePanelPositionUI();

            foreach (Transform trans in titlePanel.GetComponentsInChildren<Transform>())
            {
                trans.gameObject.layer = LayerMask.NameToLayer("UI");
            }


            // Hiding first keeps the panel from showing at full opacity before BlendTo drops it to
            // 0 and Show brings it back.
            titlePanel.SetActive(false);
            titlePanel.RunAction(GAction.Sequence(
                GAction.BlendTo(0, 0),
                GAction.Show(), GAction.BlendTo(1, 1)
                ));

            titlePanel.transform.SetAsFirstSibling();

            gainText = titlePanel.GetComponentInChildren<TextMesh>();

            gainTextMask = titlePanel.transform.Find("mask").gameObject;
            if (gainTextMask == null)
            {
                return;
            }
            gainTextMask.SetActive(false);
        }


        /// <summary>
        /// Waits 1 s, then eases the panel over 2 s to a point 180 units off the seat position
        /// (down for relative seats above 2, up otherwise) and 300 lower in z.
        /// </summary>
        protected void _PanelRecovery()
        {
            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector3 seatPosUI = Position.GetSeatPositionUI(relativeSeat);
            int y = relativeSeat > 2 ? -180 : 180;
            seatPosUI.y += y;

            seatPosUI.z += -300;
            titlePanel.RunAction(GAction.Sequence(GAction.DelayTime(1f), GAction.MoveTo(2f, seatPosUI).Ease(EaseType.CubicOut)));
        }

        protected void DisPlayAwakeEffect()
        {
            if (awakeMaskGo == null)
            {
                return;
            }
            awakeMaskGo.GetComponent<Animation>().Play("boss_awake_mask_disappare");
            Destroy(awakeMaskGo, 1f);
        }

        #region
        private void Update()
        {
            DealScoreText();
        }

        #region 齿轮转动


        /// <summary>
        /// Pulses the score after each step. Scaling by 1.5 then 0.66 (0.99 overall) precedes the
        /// next step; on the last step, 2 then 0.5 is followed by a 1.5 s pause and _PanelRecovery.
        /// </summary>
        public void _NumberTextRollingEnd()
        {
            if (rollingStep < round)
            {
                gainText.gameObject.RunAction(GAction.Sequence(
                    GAction.ScaleBy(0, 1.5f, 1.5f, 1),
                    GAction.ScaleBy(textScaleTime[rollingStep], 0.66f, 0.66f, 1),
                    GAction.CallFunc(() =>
                    {
                        StartNumberRolling();
                    })
                    )
                );


            }
            else
            {
                gainText.gameObject.RunAction(GAction.Sequence(
                    GAction.ScaleBy(0, 2f, 2f, 1),
                    GAction.ScaleBy(textScaleTime[rollingStep], 0.5f, 0.5f, 1),
                    GAction.DelayTime(1.5f),
                    GAction.CallFunc(() =>
                    {
                        _PanelRecovery();
                    }
                    )
                    )
                );
            }

        }
        /// <summary>
        /// Lerps from gains[rollingStep-1] to gains[rollingStep] with fraction timer/3, which
        /// Mathf.Lerp clamps at 1. It snaps to the target once timer reaches the step's
        /// textRollingTime. With gain 100000 and round 3, step 1 stops after 0.6 s at about 6600
        /// (0.2 of 33333, truncated) and then jumps to 33333.
        /// </summary>
        private void DealScoreText()
        {
            if (!isRolling)
            {
                return;
            }


            // 结算时间到时 加分结束 显示分数提示
            if (timer >= textRollingTime[rollingStep])
            {
                gainText.text = Utils.GetGainNumberString(gains[rollingStep]);

                isRolling = false;
                timer = 0;
                _NumberTextRollingEnd();
                return;

            }
            timer += Time.deltaTime;
            float x = (timer / rollingTimer);
            int result = (int)Mathf.Lerp(gains[rollingStep-1], gains[rollingStep], x);

            // Example: 6666 becomes 6600 when tailLenth is 100.
            result = (result / tailLenth) * tailLenth;
            // 更新分数值

            gainText.text = Utils.GetGainNumberString(result);
        }

        #endregion
        #endregion
    }
}
