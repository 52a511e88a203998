/*
 * Tutorial button for the freeze skill in single mode. OnClick, when allowed, starts a cooldown
 * and calls StartSkill, which freezes the fish manager and every live fish and sets Game.play
 * frozen. Update counts the cooldown down while shading maskImage; at zero it calls StopSkill to
 * unfreeze and then forbids the button. The cooldown fields are static, so every instance shares
 * them, and the button starts forbidden until AllowUse runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GuideSingleModeFreeze : MonoBehaviour
    {
        public Text num;
        public Image maskImage;
        /// <summary>
        /// Static, so the cooldown is shared by every instance and can be started through the
        /// static StartCD.
        /// </summary>
        protected static bool bCD;
        protected static float cdTimer;
        public int skillId;
        protected float cdTotal = 5;
        /// <summary>
        /// OnClick refuses with a message when this is 0 or below.
        /// </summary>
        protected int count = 1;
        public bool isForbid = true;

        /// <summary>
        /// Set in OnEnable to the most recently enabled instance.
        /// </summary>
        public static GuideSingleModeFreeze inst;

        private void OnEnable()
        {
            inst = this;
        }

        public void OnClick()
        {
            if (isForbid)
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

        public void StartCD()
        {
            bCD = true;
            cdTimer = cdTotal;
        }

        /// <summary>
        /// Starts a cooldown without an instance. Update still divides by the instance's cdTotal of
        /// 5, so with a 10-second timer the mask stays clamped at full for the first 5 seconds.
        /// </summary>
        public static void StartCD(float timer)
        {
            bCD = true;
            cdTimer = timer;
        }
        
        protected void StopCD()
        {
            this.maskImage.fillAmount = 0;
            bCD = false;
        }

        public void ForbidUse()
        {
            this.maskImage.fillAmount = 1;
            isForbid = true;
            Debug.Log("Freeze.ForbidUse");
        }

        public void AllowUse()
        {
            this.maskImage.fillAmount = 0;
            isForbid = false;
        }

        /// <summary>
        /// The mask fill falls from 1 toward 0 with the timer: 2.5 seconds left of 5 gives 0.5.
        /// Once the timer runs out, the skill stops and the button is forbidden until AllowUse
        /// runs.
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
                    StopSkill();
                    ForbidUse();
                }
                cdTimer -= Time.deltaTime;
            }
        }
        /// <summary>
        /// Freezes at the current server time in whole seconds, and keeps an earlier frozenBgnTime
        /// if one is set. The view and the effect are frozen only when both instances exist.
        /// </summary>
        public static void StartSkill()
        {
            if (Game.players != null && Game.play != null)
            {
                int serverNowTime = (int)(Utils.GetServerNowTime() / 1000L);
                Game.fishManagerSingleMode.Freeze(serverNowTime);
                Game.play.isSkillFrozen = true;
                if (Game.play.frozenBgnTime == 0.0)
                {
                    Game.play.frozenBgnTime = (double)serverNowTime;
                }
                if (GameViewSingleMode.inst != null && GameEffect.inst != null)
                {
                    GameViewSingleMode.inst.Freeze();
                    GameEffect.inst.FreezeEffect();
                }
                Audio.PlayEffect("freeze", false, null);
            }
        }
        /// <summary>
        /// Unfreezes the manager, then the view, from the stored start up to now. The frozen state
        /// is cleared only when the view instance and Game.play exist.
        /// </summary>
        public void StopSkill()
        {
            if (Game.players != null)
            {
                int serverNowTime = (int)(Utils.GetServerNowTime() / 1000L);
                Game.fishManagerSingleMode.Unfreeze(Game.play.frozenBgnTime, serverNowTime);
                if (GameViewSingleMode.inst != null && Game.play != null)
                {
                    GameViewSingleMode.inst.Unfreeze(Game.play.frozenBgnTime, serverNowTime);
                    GameEffect.inst.UnFreezeEffect();
                    Game.play.isSkillFrozen = false;
                    Game.play.frozenBgnTime = 0.0;
                }
            }
        }
    }
}
