/*
 * Tutorial button for the lock skill, with the same cooldown flow as the freeze button. OnClick
 * starts a static, shared cooldown and calls StartSkill; Update shades maskImage until the timer
 * ends, then calls StopSkill and forbids further use. StartSkill turns on lock mode for the local
 * seat and raises set_lock_stat. StopSkill turns lock mode off, drops the lock target unless the
 * player is in fury, and raises set_lock_stat and battery_unlock_fish. Unlike the freeze button it
 * starts allowed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GuideSingleModeLock : MonoBehaviour
    {
        public Text num;
        public Image maskImage;
        /// <summary>
        /// Static and separate from the freeze button's cooldown, shared by every lock button.
        /// </summary>
        protected static bool bCD;
        protected static float cdTimer;
        protected float cdTotal = 5;
        protected int count = 1;
        public int skillId;
        public bool isForbid = false;

        public static GuideSingleModeLock inst;

        private void OnEnable()
        {
            inst = this;
        }

        public void OnClick()
        {
            if (this.isForbid)
            {
                return;
            }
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

            this.StartCD();
            StartSkill();
        }

        public virtual void StartCD()
        {
            bCD = true;
            cdTimer = cdTotal;
        }

        /// <summary>
        /// Starts the shared cooldown without an instance. The mask still scales against the
        /// instance's cdTotal.
        /// </summary>
        public static void StartCD(float timer)
        {
            bCD = true;
            cdTimer = timer;
        }

        public void ForbidUse()
        {
            this.maskImage.fillAmount = 1;
            this.isForbid = true;
        }

        public void AllowUse()
        {
            this.maskImage.fillAmount = 0;
            this.isForbid = false;
        }

        protected void StopCD()
        {
            this.maskImage.fillAmount = 0;
            bCD = false;
        }

        /// <summary>
        /// When the timer passes zero, StopCD, StopSkill and ForbidUse run in that order in the
        /// same frame.
        /// </summary>
        private void Update()
        {
            if (bCD)
            {
                if (cdTimer > 0)
                {
                    this.maskImage.fillAmount = Mathf.Lerp(0, 1, cdTimer / cdTotal);
                }
                else
                {
                    this.StopCD();
                    this.StopSkill();
                    ForbidUse();
                }
                cdTimer -= Time.deltaTime;
            }
        }
        /// <summary>
        /// Returns with no effect if Game.seatId has no player. isSkillLock is set only when that
        /// seat belongs to Me.userId, while the effect, event and sound run either way.
        /// </summary>
        public static void StartSkill()
        {
            if (Game.players != null && Game.play != null)
            {
                int seatId = Game.seatId;
                PlayerInfo playerInfo = Game.players.Get(seatId);
                if (playerInfo == null)
                {
                    return;
                }
                if (playerInfo.userId == Me.userId)
                {
                    Game.play.isSkillLock = true;
                }
                if (GameEffect.inst != null)
                {
                    GameEffect.inst.LockEffect(seatId);
                }
                EventCenter.Trigger("set_lock_stat", new object[]
                {
                    Game.seatId,
                    true,
                    false
                });
                Audio.PlayEffect("lock", false, null);
            }
        }
        protected virtual void StopSkill()
        {
            if (Game.players != null)
            {
                PlayerInfo playerInfo = Game.players.Get(Game.seatId);
                if (playerInfo != null)
                {
                    if (playerInfo.userId == Me.userId)
                    {
                        Game.play.isSkillLock = false;
                    }
                    // In fury, the lock target and lock effect are kept, and only the two events
                    // below fire.
                    if (!playerInfo.isFury)
                    {
                        playerInfo.lockFishId = 0;
                        if (GameEffect.inst)
                        {
                            GameEffect.inst.UnLockEffect(Game.seatId);
                        }
                    }
                    EventCenter.Trigger("set_lock_stat", new object[]
                    {
                        Game.seatId,
                        false,
                        false
                    });
                    EventCenter.Trigger("battery_unlock_fish", new object[]
                    {
                        Game.seatId
                    });
                }
            }
        }
    }
}
