/*
 * Drives one skill button in single-player mode. A click is refused while cooling down or when
 * count is 0 or less; otherwise it starts the cooldown and runs StartSkill. Update fills maskImage
 * by the remaining time and, when the timer reaches zero, calls StopCD and then StopSkill, so the
 * skill's effect lasts exactly as long as the cooldown. StartSkill is static and applies freeze or
 * lock by id; StopSkill reverses them for this button's own skillId.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 锁定、冰冻等技能管理类
    public class SkillManagerSingleMode : MonoBehaviour
    {
        /// <summary>
        /// Only these two ids have effects in StartSkill and StopSkill; a button with any other
        /// skillId just runs the cooldown.
        /// </summary>
        const int SkillLock = 5101;
        const int SkillFreezing = 5102;

        public Text num;
        public Image maskImage;

        protected bool bCD = false;
        protected float cdTotal = 5f;
        protected float cdTimer;
        protected int count = 1;// 技能数量

        public int skillId;

        public virtual void OnClick()
        {
            if (bCD)
            {
                MessageTip2.Inst.Show(Config.Str("string_jinengzhengzailengquezhong"), MessageTip2.MessageTypes.skill);
                return;
            }

            if (count <= 0)
            {
                MessageTip2.Inst.Show(Config.Str("string_daojushuliangbuzu"), MessageTip2.MessageTypes.skill);
                return;
            }

            StartCD();
            StartSkill(skillId);
        }

        public virtual void StartCD()
        {
            bCD = true;
            cdTimer = cdTotal;
        }

        /// <summary>
        /// Sets only cdTimer, so the fill still divides by cdTotal: a timer of 2.5 with cdTotal 5
        /// starts the mask at half, and a timer above cdTotal shows full because Lerp clamps.
        /// </summary>
        public virtual void StartCD(int skillId, float timer)
        {
            if(skillId == this.skillId)
            {
                bCD = true;
                cdTimer = timer;
            }
        }

        protected void StopCD()
        {
            maskImage.fillAmount = 0;
            bCD = false;
        }

        /// <summary>
        /// The check runs before the decrement, so StopCD and StopSkill fire on the first frame
        /// after cdTimer has dropped to 0 or below.
        /// </summary>
        void Update()
        {
            if (bCD)
            {
                if (cdTimer > 0)
                {
                    maskImage.fillAmount = Mathf.Lerp(0f, 1f, cdTimer / cdTotal);
                }
                else
                {
                    StopCD();
                    StopSkill();
                }
                cdTimer -= Time.deltaTime;
            }
        }

        public static void StartSkill(int skillId)
        {
            if (skillId == SkillFreezing)
            {
                //冰冻当前时间
                int frozenBgnTime = (int)(Utils.GetServerNowTime() / 1000);
                Game.fishManagerSingleMode.Freeze(frozenBgnTime);
                Game.play.isSkillFrozen = true;
                // An earlier begin time is kept if freeze is already running, so the unfreeze
                // covers the whole frozen span.
                if (Game.play.frozenBgnTime == 0)
                    Game.play.frozenBgnTime = frozenBgnTime;

                if (GameViewSingleMode.inst != null && GameEffect.inst != null)
                {
                    GameViewSingleMode.inst.Freeze();
                    GameEffect.inst.FreezeEffect();
                }
                Audio.PlayEffect("freeze");
            }
            if (skillId == SkillLock)
            {
                if (Game.players != null && Game.play != null)
                {
                    int seatId = Game.seatId;
                    var player = Game.players.Get(seatId);
                    if (player == null) return;

                    // The lock flag is set only when the seat's player is the local user; the
                    // effect and event fire either way.
                    if (player.userId == Me.userId)
                    {
                        Game.play.isSkillLock = true;
                    }
                    if (GameEffect.inst)
                        GameEffect.inst.LockEffect(seatId);
                    // SkillLockSingleMode enables target clicks on this event.
                    EventCenter.Trigger("set_lock_stat", Game.seatId, true, false);

                    Audio.PlayEffect("lock");
                }
            }
        }

        protected virtual void StopSkill()
        {
            if (skillId == SkillFreezing)
            {
                int frozenEndTime = (int)(Utils.GetServerNowTime() / 1000);

                // Passing both times lets fish manager and view account for the full frozen
                // interval.
                Game.fishManagerSingleMode.Unfreeze(Game.play.frozenBgnTime, frozenEndTime);
                if (GameViewSingleMode.inst != null && Game.play != null)
                {
                    GameViewSingleMode.inst.Unfreeze(Game.play.frozenBgnTime, frozenEndTime);

                    GameEffect.inst.UnFreezeEffect();
                    Game.play.isSkillFrozen = false;
                    Game.play.frozenBgnTime = 0;
                }
            }
            if (skillId == SkillLock)
            {
                if (Game.players != null)
                {
                    var player = Game.players.Get(Game.seatId);
                    if (player != null)
                    {
                        if (player.userId == Me.userId)
                        {
                            Game.play.isSkillLock = false;
                        }
                        // Under fury, the locked fish and lock effect are kept so fury keeps
                        // targeting.
                        if (player.isFury == false)
                        {
                            player.lockFishId = 0;
                            if (GameEffect.inst)
                                GameEffect.inst.UnLockEffect(Game.seatId);
                        }
                        // SkillLockSingleMode keeps its click listener and marks if fury is still
                        // active.
                        EventCenter.Trigger("set_lock_stat", Game.seatId, false, false);
                        EventCenter.Trigger("battery_unlock_fish", Game.seatId);
                    }
                }
            }
        }
    }
}
