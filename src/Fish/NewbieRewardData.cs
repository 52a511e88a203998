/*
 * A single shared instance holds the newbie-match task state; a few fields (visibility, total
 * reward, last draw, reward type) are static, so they are shared regardless of instance.
 * SetNewbieReward loads the whole state from a server message. SetNewbieRewardLottery advances to
 * the next draw threshold. OnFireResponse deducts each shot's chip cost. Every update that changes
 * visible progress raises a named event through EventCenter so the UI can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class NewbieReward
    {
        //不要删除作用在Excel配置表里
        public static NewbieReward inst = new NewbieReward();

        //--------------------------------------------------
        public static bool isShowNewbieTask = false;

        public static float rewardNum = 0;

        public static float rwd = 0;

        public long startTime;

        public long leftTime;

        public double needCostChip;

        public double needFireNum;

        public string roomId;

        public double costChip;

        public int lotteryNum;

        //本场房间倒计时结束后，是否跳转新手赛结算
        public bool isLastRoom;

        //抽奖总次数
        public int totalLotteryCount;

        //抽奖剩余次数
        public int leftLotteryCount;

        //抽奖是否完成
        public bool isLotteryFinish;

        //进度条里显示的炮弹发数
        public List<double> costChipCongfig;

        //外部直接使用的单位元
        public List<float> rewardConfig;

        //1:元 2:元宝
        public static int rewardType;

        public int huanquCount;//换取的次数，暂时为1

        /// <summary>
        /// When result.isShow is false, only the flag is cleared and every other value keeps its
        /// previous content. Otherwise the remaining cost to the next draw is the configured
        /// threshold for the current draw minus chips already spent, divided by the current weapon
        /// multiple and rounded up. For example, a threshold of 1000, 250 spent and multiple 100
        /// give 750 remaining, and 750 / 100 = 7.5 becomes 8 shots.
        /// </summary>
        public void SetNewbieReward(MsgNewBieRewardInfo result)
        {
            isShowNewbieTask = result.isShow;
            if (isShowNewbieTask)
            {
                rewardNum = result.rewardNum;
                startTime = Utils.Tick;
                leftTime = result.endTime;
                costChip = result.costChip;
                lotteryNum = result.lotteryCount;
                rewardType = result.rewardType;
                huanquCount = result.huanquCount;
                totalLotteryCount = result.totalLotteryCount;
                leftLotteryCount = result.leftLotteryCount;
                costChipCongfig = result.costChipConfig;
                rewardConfig = result.rewardConfig;

                // Keeps the first five characters of the room id string, so the id must be at
                // least five characters long.
                roomId = Game.roomId.ToString().Substring(0, 5);

                isLastRoom = result.isLastRoom;
                var player = Game.players.Get(Game.seatId);

                // With no draws left the remaining cost is zeroed; the lottery counts as finished
                // only if this is the last room.
                if (leftLotteryCount <= 0)
                {
                    needCostChip = 0;
                    needFireNum = 0;
                    if (isLastRoom)
                    {
                        isLotteryFinish = true;
                    }
                    else
                    {
                        isLotteryFinish = false;
                    }
                }
                else
                {
                    // lotteryNum indexes costChipCongfig here, so it must be below the config's
                    // count whenever draws remain.
                    needCostChip = costChipCongfig[lotteryNum] - costChip;
                    needFireNum = Math.Ceiling(needCostChip / player.curWeapon.multiple);
                    // Keeps at least one shot displayed while any chip remains to be spent.
                    if (needFireNum == 0d && needCostChip > 0)
                    {
                        needFireNum = 1;
                    }
                }

                EventCenter.Trigger("newbie_reward_change");
            }
        }

        /// <summary>
        /// Each draw increments lotteryNum and resets costChip to 0, so progress toward the next
        /// threshold starts from zero. The draw amount is added to the running rewardNum and also
        /// kept alone in rwd.
        /// </summary>
        public void SetNewbieRewardLottery(MsgNewBieRewardLottery result)
        {
            lotteryNum++;
            costChip = 0;

            rewardNum += result.rwd;
            rwd = result.rwd;

            var player = Game.players.Get(Game.seatId);

            // Once lotteryNum reaches the config count there is no further threshold, so both
            // remaining values are zeroed instead of indexing past the list.
            if (lotteryNum < costChipCongfig.Count)
            {
                needCostChip = costChipCongfig[lotteryNum] - costChip;
                needFireNum = Math.Ceiling(needCostChip / player.curWeapon.multiple);
                if (needFireNum == 0d && needCostChip > 0)
                {
                    needFireNum = 1d;
                }
            }
            else
            {
                needCostChip = 0;
                needFireNum = 0;
            }

            // Unlike the change event, this event carries the single draw amount as its argument.
            EventCenter.Trigger("newbie_reward_lottery", result.rwd);
        }

        /// <summary>
        /// The message content is not read; a fixed 50 is subtracted locally.
        /// </summary>
        public void SetNewbieRewardHuanqu(MsgNewBieRewardHuanqu result)
        {
            //注意：换取的值服务端会反应回通知刷新
            rewardNum -= 50;
            EventCenter.Trigger("newbie_reward_change");
        }

        /*------------------------------炮台事件--------------------------------*/

        public void OnFireResponse(long chip, int weaponId)
        {
            // Ignored while the task is hidden. Each shot's chip is added to costChip and
            // subtracted from needCostChip, clamped at zero, and the shot count is recomputed with
            // the weapon that fired. For example, 750 remaining minus a 120 shot leaves 630, and
            // 630 / 100 rounds up to 7.
            if (!isShowNewbieTask)
            {
                return;
            }
            costChip += chip;
            needCostChip -= chip;
            needCostChip = Math.Max(needCostChip, 0);
            needFireNum = Math.Ceiling(needCostChip / Config.GetWeapon(weaponId).multiple);
            // The ceiling can only be zero or below when nothing remains, giving 0 shots; any
            // positive remainder is forced to at least 1.
            if (needFireNum <= 0)
            {
                if (needCostChip <= 0)
                {
                    needFireNum = 0;
                }
                else
                {
                    needFireNum = 1;
                }
            }
            EventCenter.Trigger("newbie_reward_change");
        }
        /*------------------------------炮台事件--------------------------------*/

        public void ResetNewbieData()
        {
            // Clears visibility and progress counters but leaves lotteryNum, the lottery counts
            // and both config lists as they were; a later SetNewbieReward with isShow true
            // overwrites them.
            isShowNewbieTask = false;
            rewardNum = 0;
            rwd = 0;
            needCostChip = 0;
            needFireNum = 0;
            costChip = 0;
        }

        /// <summary>
        /// Only "ios" gets its own atlas; "android" and every other platform value share the
        /// default atlas name.
        /// </summary>
        public string GetAtlasPlatform()
        {
            string path = "";
            if (Global.platform == "ios")
            {
                path = "atlas_newbie_reward_ios";
            }
            else if (Global.platform == "android")
            {
                path = "atlas_newbie_reward";
            }
            else
            {
                path = "atlas_newbie_reward";
            }
            return path;
        }

        //获取prefab，按平台加载不同的prefab
        public string GetPrefabPlatform()
        {
            // Returns the same prefab name whatever the platform.
            return "ui_newbie_reward";
        }
    }
}
