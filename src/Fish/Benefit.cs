/*
 * Tracks the player's bankruptcy relief: server messages set the bankrupt flag, its type, the
 * cooldown, chips and remaining claims, and raise UI events. A one-second timer recomputes the
 * cooldown until the subsidy becomes claimable. SetGoldInfoChange clears the bankrupt flag and
 * stops that timer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class Benefit
    {
        public static Benefit inst = new Benefit();

        public static bool isBankrupt = false;
        public static bool isShowFireTip = false;
        /// <summary>
        /// Of these values, only USEUP, RECEIVED and WAITING are assigned in this class.
        /// </summary>
        public enum BankRuptType
        {
            USEUP, RECEIVED,  WAITING, None, Low, BRPT_INVALID
        }
        public static BankRuptType bankRuptType = BankRuptType.USEUP;

        public int startTime;
        public int getAlmsLeftTime;
        public long endTick;
        public bool isCanGetSubsidyNow;
        //剩余领取次数
        public int leftTimes;
        public int sendChips;

        public void SetGoldInfoChange()
        {
            isBankrupt = false;
            Timers.inst.Remove(CountDownTime);
        }

        public void HandleBenefitUseUpMsg(MsgBenefitsUseUp msg)
        {
            isBankrupt = true;
            bankRuptType = BankRuptType.USEUP;
            isShowFireTip = false;
            EventCenter.Trigger("show_alms");
        }

        public void HandleBenefitCountDownMsg(MsgBenefitsCountDown msg)
        {
            // Only the own user's countdown is applied.
            MsgBenefitsCountDown countDownMsg = (MsgBenefitsCountDown)msg;
            if (countDownMsg.userId == Me.userId)
            {
                isBankrupt = true;
                isShowFireTip = false;
                getAlmsLeftTime = countDownMsg.cdLeftTime;
                // The deadline is kept in ticks, e.g. cdLeftTime 30 gives endTick = now + 30000,
                // so CountDownTime can recompute rather than decrement.
                endTick = Utils.Tick + (getAlmsLeftTime * 1000);
                if(getAlmsLeftTime > 0) Timers.inst.Add(1f, 0, CountDownTime);
                sendChips = countDownMsg.gainChips;
                leftTimes = countDownMsg.leftTimes;

                // A cooldown of zero or less means the subsidy can be taken at once (RECEIVED);
                // otherwise WAITING.
                isCanGetSubsidyNow = getAlmsLeftTime <= 0;

                if(isCanGetSubsidyNow)
                {
                    bankRuptType = BankRuptType.RECEIVED;
                }
                else
                {
                    bankRuptType = BankRuptType.WAITING;
                }
                EventCenter.Trigger("show_alms");
            }

        }

        public void HandleBenefitYestodayMsg(MsgBenefitsYesterday msg)
        {
            MsgBenefitsYesterday yestodayMsg = (MsgBenefitsYesterday)msg;
            if (yestodayMsg.userId == Me.userId)
            {
                HandlerPlayerProperty.inst.AddGold(yestodayMsg.chip);
                MessageBox.Inst.Show(Config.Str("string_zuoribuchangjinyilingqu"));
            }

        }
        public void HandleBenefitGetMsg(MsgBenefitsGet msg)
        {
            MsgBenefitsGet getMsg = (MsgBenefitsGet)msg;
            // Reason 0 for the own user is treated as a successful claim.
            if (getMsg.reason == 0 && getMsg.userId == Me.userId)
            {
                isBankrupt = false;
                isCanGetSubsidyNow = false;
                startTime = 0;
                getAlmsLeftTime = -1;
                // Outside a room, the gold is added and a message box offers QuickStart. Inside a
                // room, only the event is raised.
                if (Game.roomId <= 0)
                {
                    MessageBox.Inst.Show(QuickStart,string.Format(Config.Str("string_gongxi"),getMsg.chip));

                    HandlerPlayerProperty.inst.AddGold(getMsg.chip);

                }
                EventCenter.Trigger("get_alms_success", new object[] { getMsg.userId, getMsg.chip });
            }
        }

        public void HandleBenefitTimesLeftMsg(MsgBenefitsLeftTime msg)
        {
            MsgBenefitsLeftTime timesMsg = (MsgBenefitsLeftTime)msg;
            leftTimes = timesMsg.left;
            // No claims left marks the player as bankrupt with relief used up.
            if (leftTimes <= 0)
            {
                isBankrupt = true;
                isShowFireTip = false;
                bankRuptType = BankRuptType.USEUP;
            }
        }

        private void QuickStart()
        {
            Logic.EnterRoom(0, false);
        }

        /// <summary>
        /// Recomputes from endTick, e.g. 12500 ticks left gives 12 through integer division. Once
        /// the value reaches 0, the next tick switches to RECEIVED and removes the timer.
        /// </summary>
        private void CountDownTime(object param)
        {
            if (getAlmsLeftTime > 0)
            {
                getAlmsLeftTime = (int)(endTick - Utils.Tick) / 1000;
            }
            else
            {
                bankRuptType = BankRuptType.RECEIVED;
                isCanGetSubsidyNow = true;
                Timers.inst.Remove(CountDownTime);
            }
        }
    }
}
