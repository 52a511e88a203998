/*
 * Renders one row of the arena reward list and handles its button. Indices below
 * matchRewardInfo.lst.Count are reward entries; the rest map into gotoArena as challenge entries.
 * The button either sends a reward claim or, after the entry checks and an optional diamond-fee
 * confirmation, enters the arena room.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
    public class ArenaRewardCell:MonoBehaviour
    {
        public Image bg;
        public TextMeshProUGUI rewardName;
        public TextMeshProUGUI rewardTime;
        public TextMeshProUGUI rewardRank;
        public TextMeshProUGUI reward;
        public Text btnText;
        /// <summary>
        /// Index into whichever list rewardType names; OnClickBtn reads it back.
        /// </summary>
        int  index;
        string rewardType;
        public void SetData(int i)
        {
            if(i< Arena.inst.matchRewardInfo.lst.Count)
            {
                index = i;
                rewardType = "arenaReward";
                SetArenaRewardInfo1(Arena.inst.matchRewardInfo.lst[i]);
            }
            else
            {
                // Example: with 2 reward entries, cell 2 becomes gotoArena[0]. An index past both
                // lists leaves rewardType null, so the button does nothing.
                var p =i-Arena.inst.matchRewardInfo.lst.Count;
                if(p<Arena.inst.matchRewardInfo.gotoArena.Count)
                {
                    rewardType ="gotoArena";
                    
                    index = p;
                    SetArenaRewardInfo2(Arena.inst.matchRewardInfo.gotoArena[p]);
                }
            }
        }

        void SetArenaRewardInfo1(MsgArenaRewardList.Lst data)
        {
            FormatRewardTime(data.stime,data.etime,data.rank);
            rewardName.text = "我是捕鱼王";
            // Rank 1 returns early, so btnText keeps the text it already had.
            if(data.rank == 1)
            {
                rewardRank.text = "1";
                reward.text = "冠军奖";
                return;
            }else
            {
                rewardRank.text = data.rank.ToString();
                if(data.rwx.Count>0)
                {
                    // Each entry overwrites reward.text, so with several entries only the last one
                    // enumerated is shown.
                    foreach(KeyValuePair <string,int> kv in data.rwx )
                    {
                        // The part of the key after the first ':1' (up to any next ':1') is parsed
                        // as the item id. A key without that separator, or with a non-integer
                        // remainder, throws.
                        string[] arr = kv.Key.ToString().Split(new string[]{":1"},StringSplitOptions.None);
                        var item =  Config.GetItem(int.Parse(arr[1]));
                        string cName = Config.Str(item.itemName);
                        reward.text = kv.Value+"个"+cName;
                    }
                }
            }
            btnText.text = "领取奖励";
        }

        void SetArenaRewardInfo2(MsgArenaRewardList.GotoArena data)
        {
            rewardName.text = "我是捕鱼王";
            FormatRewardTime(data.stime,data.etime,0);
            rewardRank.text = "--";
            reward.text = "--";
            btnText.text = "挑战";
        }

        bool GetChallengeState()
        {
            // Only the first room's scene config is checked. With no rooms, the challenge is
            // refused without a message.
            var rooms = Arena.inst.matchList;
            if(rooms.Count>0){
                var sceneConfig = Config.GetScene(rooms[0].sceneName);
                // The weapon id must reach Min_Bet and the gold must reach Min_Gold. Each failure
                // shows its own message and stops the check.
                if(Me.weaponId< sceneConfig.Min_Bet)
                {
                    MessageBox.Inst.Show("报名参加大奖赛，您需要先解锁1000倍炮台哦~");
                    return false;
                }
                if(HandlerPlayerProperty.inst.gold< sceneConfig.Min_Gold)
                {
                    MessageBox.Inst.Show("非常抱歉，您需要持有至少100000金币才能报名参加大奖赛哦~");
                    return false;
                }
                    return true;
            }
            return false;
        }


        public void OnClickBtn()
        {
            if(rewardType == "arenaReward")
            {
                var data = Arena.inst.matchRewardInfo.lst[index];
                NetSender.GetArenaReward(data.stime, data.times,data.instId,data.type);
            }
            else{
                // State 2 skips the entry checks, because || short-circuits before
                // GetChallengeState runs.
                if(Arena.inst.arenaInfo.state == 2 || GetChallengeState())
                {
                    // A positive fee asks for confirmation and enters the room only from the
                    // confirm callback.
                    if(Arena.inst.arenaInfo.fee >0)
                    {
                        MessageBox.Inst.Show(()=>{
                        Logic.EnterRoom(28010, false);
                        },null,"是否花费"+Arena.inst.arenaInfo.fee+"钻石,继续挑战？");
                    }else
                    {
                        Logic.EnterRoom(28010,false);
                    }
                }   
            }
        }
        public DateTime GetDateTime(int timeStamp)
        {
            DateTime dateTimeStart = new DateTime(1970, 1, 1).ToLocalTime();
            // Converts seconds to 100-nanosecond ticks. The long literal keeps the product from
            // overflowing int; for example, 86400 gives one day after the local-time epoch.
            long lTime = timeStamp * 10000000L;
            System.TimeSpan  toNow = new System.TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }


        void FormatRewardTime(int t1,int t2,int rank)
        {
            string startDay ="--";
            string endDay = "--";
            // If either timestamp is zero or below, the row shows "--" and skips date formatting.
            if (t1>0&&t2>0)
            {
                 startDay = t1.ToString();
                 endDay = t2.ToString();
            }
            else
            {
                rewardTime.text = startDay;
                return;
            }
            var sDay = Utils.GetDateTime(int.Parse(startDay));
            
            // Shows the start month/day followed by fixed hours. For rank 1 this is replaced by
            // the end date in the short "d" pattern, which follows the current culture.
            rewardTime.text = sDay.Month+"/"+sDay.Day+" "+"9:00-24:00";
            if(rank==1)
            {
                rewardTime.text = Utils.GetDateTime(int.Parse(endDay)).ToString("d");
            }
        }
    }
}
