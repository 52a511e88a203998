/*
 * Plays the hammer skill for one seat. Init takes the crab fish from the game view, reparents it
 * here and shows a title panel next to the seat. A timed sequence then loads the lightning effect
 * at 3 s, and at 9.1 s it either sends the fire request or, in single mode, fakes a 3000 result
 * locally. A hammer_burst event for this seat swaps the panel for a turntable showing the gain and
 * removes this object 7 s later. player_leave for the seat destroys both panels.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Events;  // 事件系统
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectHammer : MonoBehaviour
    {
        private int seatId;


        private int relativeSeat;
        /// <summary>
        /// Gain from the latest hammer_burst; the turntable text shows it.
        /// </summary>
        private int gain = 0;
        /// <summary>
        /// Id returned by RegisterPropertyEvent, handed back with event_add_property when the
        /// turntable appears.
        /// </summary>
        private int evtId=0;
        private int fishResId;
        private int skillId;

        public GameObject crab_go;
        GameObject titlePanel;
        GameObject turntableGo;
        Animator titlePanelAni;

        bool isRobot;

        #region life cycle.
        private void OnEnable()
        {
            EventCenter.Listen("hammer_burst", OnEventHammerFire);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("hammer_burst", OnEventHammerFire);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }
        #endregion

        /// <summary>
        /// fishId only locates the crab view, and fishResId only picks skillId. The crab comes from
        /// GameViewSingleMode in single mode and from GameView otherwise; it is then moved to
        /// Vector2.zero over 2 s.
        /// </summary>
        public void Init(int seatId, int fishId, int fishResId)
        {
            this.seatId = seatId;
            this.fishResId = fishResId;
            isRobot = RobotModel.isMyRobot(seatId);

            relativeSeat = Position.GetRelativeSeat(seatId);

            _InitTitlePanel();

          
                if (Game.isSingleMode)
                {
                    crab_go = GameViewSingleMode.inst.GetFishByFishId(fishId).gameObject;
                }
                else
                {
                    crab_go = GameView.inst.GetFishByFishId(fishId).gameObject;
                }


                crab_go.transform.SetParent(transform);
                crab_go.RunAction(GAction.Sequence(
                    GAction.MoveTo(2.0f, // 螃蟹飞的时间
                    Vector2.zero)
                ));

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3.0f),
                GAction.CallFunc (() => {
               _GetHammer();
           }),
                 // 等待
                 GAction.DelayTime (6.1f), // 击中前等待时间
                 GAction.CallFunc(() =>
                 {
                     if (!Game.isSingleMode)
                     {
                         _SendHammerFire();
                     }
                     else
                     {
                         // Single mode calls the burst handler directly with the local seat and a
                         // 3000 gain, so it acts only when this hammer belongs to Game.seatId.
                         OnEventHammerFire(Game.seatId, 3000);
                         GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 1f, true, true);
                     }
                     
                 })
                
                )
            );

            // skillId is first read in _SendHammerFire 9.1 s into the sequence, so setting it
            // after the sequence starts still comes in time.
            InitSkillId();

        }
        /// <summary>
        /// 1403 maps to 5117 and 1408 to 5120; any other fishResId leaves skillId at 0.
        /// </summary>
        private void InitSkillId()
        {
            if (fishResId == 1403)
            {
                skillId = 5117;
            }

            if (fishResId == 1408)
            {
                skillId = 5120;
            }
        }

        // 获得锤子
        void _GetHammer()
        {
           
            GameObject go = Asset.LoadPrefab(transform, "effect", "effect_shandian");
            go.transform.localPosition = Vector2.zero;
            Audio.PlayEffect("boss_1403");
        }

        // 请求开始用锤子
        void _SendHammerFire()
        {
            // Only the client that owns this seat, either directly or through one of its robots,
            // sends the request.
            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }

            var allFishId = new List<int>();
            allFishId = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 6f, 1f); // 全图
            
            
            NetSender.DrammerFire(allFishId, skillId,seatId);

        }

        /// <summary>
        /// arr[0] is the seat and arr[1] the gain. For the local seat the gain is registered with
        /// HandlerPlayerProperty first, and _TurntableEffect later triggers the returned evtId. The
        /// turntable appears 1.5 s after the event, and the object is removed 5.5 s after that.
        /// </summary>
        void OnEventHammerFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            gain = (int)arr[1];
            if (seatId != this.seatId)
            {
                return;
            }
            if (seatId == Game.seatId)
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10f, gain, 101);
            }
            gameObject.RunAction(GAction.Sequence(

               GAction.DelayTime(1.5f),
               GAction.CallFunc(() => {
                   _TurntableEffect();
                   if (Game.isSingleMode)
                   {
                       BI.Inst.ReportBi(123123, GuideManager.inst.guideStepId);
                   }
               }),


               // 等待 一些特效后 删除自已
               GAction.DelayTime(5.5f),
               GAction.RemoveSelf()
               )
           );
        }

        /// <summary>
        /// Replaces the title panel with the turntable at the same spot, 135 units off the fire
        /// position, and writes the formatted gain into it. For the local seat it also triggers
        /// event_add_property with evtId and plays the sound.
        /// </summary>
        void _TurntableEffect()
        {
            if (titlePanel)
            {
                Destroy(titlePanel);
            }
            turntableGo = Asset.LoadPrefab(transform, "effect", "gold_hammer_turntable");
            if (turntableGo == null)
            {
                return;
            }
            Vector2 posUI = Position.GetFirePositionUI(relativeSeat);
            int y = relativeSeat > 2 ? -1 : 1;
            posUI.y += y* 135;

            turntableGo.transform.localPosition = posUI;
            turntableGo.GetComponentInChildren<Text>().text = Utils.GetGainNumberString(gain);

            GameEffect.inst.goTurntable = turntableGo;
            if (seatId == Game.seatId)
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                Audio.PlayEffect("gold_turntable");
            }

            if (Game.isSingleMode)
            {
                // Invoke finds the method by its name string, so renaming OnTurntableOverBIEvent
                // stops this 2 s delayed report.
                Invoke("OnTurntableOverBIEvent", 2f);
            }
        }


        /// <summary>
        /// The seat is arr[1] here, unlike arr[0] in hammer_burst. Only the panels are destroyed;
        /// the running action sequences continue.
        /// </summary>
        void OnEventPlayerLeave(params object[] arr)
        {
            int seatId = (int)arr[1];
            if (seatId != this.seatId)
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

        private void OnTurntableOverBIEvent()
        {

            BI.Inst.ReportBi(123124, GuideManager.inst.guideStepId);
        }


      

        /// <summary>
        /// Uses the same 135-unit offset as the turntable: below the fire position for relative
        /// seats above 2, above it otherwise.
        /// </summary>
        void _InitTitlePanel()
        {

          
            titlePanel = Asset.LoadPrefab(transform, "effect", "hammer_panel");
            if (titlePanel == null)
                return;

            Vector2 posUI = Position.GetFirePositionUI(relativeSeat);
            int y = relativeSeat > 2 ? -1 : 1;
			posUI.y += y* 135;
            titlePanel.transform.localPosition = posUI;
            titlePanelAni = titlePanel.GetComponentInChildren<Animator>();

        }

    }
}
