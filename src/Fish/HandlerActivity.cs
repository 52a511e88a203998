/*
 * Handles the golden pig, fortune boss, shenniu, weapon privilege, monopoly, shark hunt, pirate
 * treasure and pinball messages. Most handlers copy message fields into an activity singleton or
 * static store (GoldenPig, MonopolyData, ActivityHuntShark, GameCorsairData, Ballinko,
 * Handler.inst) and then trigger an EventCenter event, so views read the state after it is stored.
 * Some listeners skip storage and pass the raw message as the event argument. Handlers that check
 * code or reason mostly drop failed replies without a tip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 活动与Boss: 金猪, 财神, 神牛, 大富翁, 弹珠
    public class HandlerActivity
    {
        public static void Register()
        {
            NetCenter.Listen("goldenPigInfo", obj => GoldenPig.inst.OnGoldPigInfo((MsgPigBossInfo)obj));
            NetCenter.Listen("game_gold_pig_start", OnGoldPigStart);
            NetCenter.Listen("game_golden_pig_kill_reward", obj => GoldenPig.inst.OnGoldPigSlot((MsgPigBossKillReward)obj));
            NetCenter.Listen("game_co_lottery_pool", OnGoldPigPool);
            // The lottery record, weapon privilege, monopoly info and monopoly move messages are
            // passed straight to listeners as objects. Nothing is stored.
            NetCenter.Listen("game_get_golden_pig_lottery_record", obj => EventCenter.Trigger("golden_pig_record", obj));
            NetCenter.Listen("fortune_boss_update", OnFortuneBoss);
            NetCenter.Listen("shenniu_boss_update", OnShenniu);
            NetCenter.Listen("game_weapon_privilege", obj => EventCenter.Trigger("weapon_privilege", obj));
            NetCenter.Listen("game_notify_monopoly_info", obj => EventCenter.Trigger("evt_monopoly_info", obj));
            NetCenter.Listen("game_monopoly_map", OnMonopolyMap);
            NetCenter.Listen("game_monopoly_move", obj => EventCenter.Trigger("evt_monopoly_spin_end", obj));
            NetCenter.Listen("game_monopoly_task_notify", OnMonopolyDailyNotify);
            NetCenter.Listen("game_monopoly_task_get", OnMonopolyDailyGet);
            NetCenter.Listen("game_enterCNYDefend", OnHuntShark);
            NetCenter.Listen("game_hitNian", OnHuntSharkHit);
            NetCenter.Listen("game_getFirecracker", OnHuntSharkTorpedo);
            NetCenter.Listen("game_getCNYRank", OnHuntSharkHeroRank);
            NetCenter.Listen("game_getCNYSingleDamageRank", OnHuntSharkHurtRank);
            NetCenter.Listen("game_get_pirate_mission", OnCorsairMap);
            NetCenter.Listen("game_pirate_move", OnCorsairMove);
            NetCenter.Listen("game_attack_pirate", OnCorsairAttack);
            NetCenter.Listen("game_notify_pirate_info", OnCorsairNotifyInfo);
            NetCenter.Listen("game_notify_pirate_daily_reward", OnCorsairDailyNotify);
            NetCenter.Listen("game_get_pirate_daily_reward", OnCorsairDailyGet);
            NetCenter.Listen("game_get_pinball_info", OnBallinkoInfo);
            NetCenter.Listen("game_get_pinball_path", OnBallinkoPath);
            NetCenter.Listen("game_get_pinball_v1_path", OnBallinkoProPath);
            NetCenter.Listen("game_pinball_v1_buy_result", OnBallinkoProBuy);
            // Refreshing the non-free pro game reuses SetBallinkoPro and then asks the view to
            // show it.
            NetCenter.Listen("game_pinball_v1_refresh_nofree_game", obj => { SetBallinkoPro((MsgBallinkoProInfo)obj); EventCenter.Trigger("evt_ballinko_show_nofree"); });
        }

        // 大富翁: 地图(关卡, 指针/奖励/传送格, 终点, 棋子位置)存入 MonopolyData 再通知视图
        static void OnMonopolyMap(object obj)
        {
            var msg = (MsgMonopolyMap)obj;
            // A failed map reply leaves MonopolyData unchanged, but evt_monopoly_map still fires
            // with the message, so listeners see the failure code.
            if (msg.code == 0)
            {
                MonopolyData.missionId = msg.mission_id;
                MonopolyData.pointers = msg.pointers;
                MonopolyData.rewards = msg.rewards;
                MonopolyData.finalPos = msg.fianlIndex;
                MonopolyData.transfers = msg.transfers;
                MonopolyData.chessIndex = msg.pos;
                MonopolyData.spin_num = msg.lottery_count;
                MonopolyData.finalRewards = msg.finalRewards;
                MonopolyData.mission_rewards = msg.missionRewards;
                MonopolyData.addition = msg.addition;
                MonopolyData.activityLeftSecond = msg.activityLeftSeconds;
            }
            EventCenter.Trigger("evt_monopoly_map", msg);
        }

        // 大富翁每日任务: 进度, 奖励, 是否已领; 领取后奖励放进 dailyRewardItem (奖励面板凭它的 evtId 加道具)
        static void OnMonopolyDailyNotify(object obj)
        {
            var msg = (MsgMonopolyNotifyDailyReward)obj;
            // A failed notify is ignored, and no event fires.
            if (msg.code != 0)
                return;
            MonopolyData.dailyRewardTotalCount = msg.totalCount;
            MonopolyData.dailyRewardDayUseCount = msg.dayUseCount;
            MonopolyData.dailyRewardLeftSeconds = msg.leftSeconds;
            MonopolyData.alreadyGet = msg.recvFlag;
            MonopolyData.dailyTaskId = msg.task_id;
            // Only the first item is kept. An empty list leaves the previous dailyRewardItem in
            // place.
            if (msg.items.Count > 0)
                MonopolyData.dailyRewardItem = msg.items[0];
            EventCenter.Trigger("monopoly_notify_daily_reward");
        }

        static void OnMonopolyDailyGet(object obj)
        {
            var msg = (MsgMonopolyGetDailyReward)obj;
            if (msg.code != 0)
                return;
            // On success the claim flag is set locally, and the claimed item, if any, replaces
            // dailyRewardItem.
            MonopolyData.alreadyGet = true;
            if (msg.items.Count > 0)
                MonopolyData.dailyRewardItem = msg.items[0];
            EventCenter.Trigger("monopoly_get_daily_reward");
        }

        // 狩猎大白鲨: 鱼雷(大爆竹)数量和鲨鱼血量; 命中后播放受击并发奖
        static void OnHuntShark(object obj)
        {
            var msg = (MsgNewYearBattle)obj;
            var a = ActivityHuntShark.inst;
            a.torpedo = msg.big_firecrackers;
            a.can_get_bfirecracker = msg.can_get_bfirecracker;
            a.fullHp = msg.nian_full_hp;
            a.currHp = msg.nian_hp;
            // The integer flag counts as received when it is non-zero.
            a.isReceived = msg.isReceived != 0;
            a.vipPrivilege = msg.vipPrivilege;
            a.fishDrop = msg.fishDrop;
            EventCenter.Trigger("update_new_year_data");
        }

        static void OnHuntSharkHit(object obj)
        {
            var msg = (MsgNewYearHitNian)obj;
            // A non-zero reason only triggers evt_activity_unlock. The torpedo count and hp stay
            // unchanged.
            if (msg.reason != 0)
            {
                EventCenter.Trigger("evt_activity_unlock");
                return;
            }
            var a = ActivityHuntShark.inst;
            a.torpedo = msg.big_firecrackers;
            a.fullHp = msg.nian_full_hp;
            a.currHp = msg.nian_hp;
            // Damage is passed negated, so a damage of 500 reaches run_beast_action as -500. The
            // data update event fires after the hit animation event.
            EventCenter.Trigger("run_beast_action", msg.rwx, -msg.damage, msg.artifactAddition);
            EventCenter.Trigger("update_new_year_data");
        }

        // 领取/点券兑换鱼雷的结果: 更新鱼雷数量, 领取窗口提示成功并关闭
        static void OnHuntSharkTorpedo(object obj)
        {
            var msg = (MsgGetFireCracker)obj;
            // A failed reply changes nothing and shows no tip.
            if (msg.reason != 0)
                return;
            ActivityHuntShark.inst.torpedo = msg.big_firecrackers;
            EventCenter.Trigger("update_new_year_data");
            EventCenter.Trigger("get_fire_result");
        }

        // 英雄榜: 我的名次和积分, 榜单, 各名次的奖励依次排开
        static void OnHuntSharkHeroRank(object obj)
        {
            var msg = (MsgSeckillingRank)obj;
            var a = ActivityHuntShark.inst;
            a.myRank = msg.myself.rank;
            a.myScore = msg.myself.score;
            a.heros = msg.rankDatas;
            a.heroItems = new List<MsgSeckillingRank.RankRewardClass>();
            // The per-rank reward lists are flattened in order, so [[a, b], [c]] becomes [a, b,
            // c].
            foreach (var items in msg.rankRewardForClientShow)
                a.heroItems.AddRange(items);
            EventCenter.Trigger("update_ranking_data");
        }

        // 单次伤害榜: 统计日期, 我的最大伤害和名次; 每个名次的奖励和今日/昨日上榜的玩家
        static void OnHuntSharkHurtRank(object obj)
        {
            var res = ((MsgHeroRankData)obj).res;
            var a = ActivityHuntShark.inst;
            // Only the month and day of the server timestamp are kept.
            var date = Utils.GetDateTime(res.nowTs);
            a.month = date.Month;
            a.day = date.Day;
            a.maxHurt = res.ownScore;
            a.rank = res.ownRank;
            // The same reward list is paired once with today's ranked users and once with
            // yesterday's.
            a.hurtItems = HurtItems(res.everydaySuperRewardForClientShow, res.nowRanks);
            a.yesterday = HurtItems(res.everydaySuperRewardForClientShow, res.ysRanks);
            EventCenter.Trigger("activity_cnysingdamagerank");
        }

        /// <summary>
        /// Builds one row per reward slot, ranked i + 1, and fills in the user at the same index
        /// when there is one. With 3 rewards and 1 user, ranks 1 to 3 are produced and only rank 1
        /// has a name and score. The others keep an empty name and the default score. Users beyond
        /// the reward count are dropped.
        /// </summary>
        static List<ActivityHuntShark.HurtItem> HurtItems(List<MsgHeroRankData.ResClass.RewardInfoClass> rewards, List<MsgHeroRankData.ResClass.UserInfoClass> users)
        {
            var list = new List<ActivityHuntShark.HurtItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                var item = new ActivityHuntShark.HurtItem { rank = i + 1, itemIcon = Config.GetItemIcon(rewards[i].name), itemCount = rewards[i].count, userName = "" };
                if (i < users.Count)
                {
                    item.userName = users[i].un;
                    item.score = users[i].score;
                }
                list.Add(item);
            }
            return list;
        }

        // 海盗宝藏: 35 格地图, 船的位置, 各关奖金; 移动给下一格, 方向和奖励
        static void OnCorsairMap(object obj)
        {
            var msg = (MsgCorsairMap)obj;
            var d = GameCorsairData.inst;
            d.mission = msg.mission;
            d.level = msg.level;
            d.pos = msg.pos;
            d.score = msg.score;
            d.totalGain = msg.totalGain;
            d.leftSeconds = msg.leftSeconds;
            d.levelGains = msg.levelGains;
            d.map = msg.nodes;
            d.isOver = msg.isOver;
            d.totalBlood = msg.totalBlood;
            // Remaining blood is derived from the total minus the damage so far. For example, a
            // total of 1000 with 250 hurt gives 750.
            d.leftBlood = msg.totalBlood - msg.hurt;
            d.startTs = msg.startTs;
            d.huntingLeftSeconds = msg.huntingLeftSeconds;
            d.hitTimes = msg.hitTimes;
            d.type = msg.type;
            d.round = msg.round;
            d.pirateRewardItems = msg.pirateItems;
            EventCenter.Trigger("corsair_update_map");
        }

        static void OnCorsairMove(object obj)
        {
            var msg = (MsgCorsairMove)obj;
            if (msg.code != 0)
                return;
            var d = GameCorsairData.inst;
            // The old position is saved before it is overwritten, so the view can move the ship
            // from prePos to the new pos. The fields pos and nextPos hold the same value.
            d.prePos = d.pos;
            d.pos = d.nextPos = msg.nextPos;
            d.moveType = msg.moveType;
            d.dir = new Vector2(msg.dirX, msg.dirY);
            d.rewardItems = msg.items;
            // The hunting fields are refreshed only when the move lands on a pirate. Otherwise
            // they keep their earlier values. In this message the hunting countdown comes from
            // leftSeconds.
            if (msg.isPirate)
            {
                d.isOver = msg.isOver;
                d.totalBlood = msg.totalBlood;
                d.leftBlood = msg.totalBlood - msg.hurt;
                d.startTs = msg.startTs;
                d.huntingLeftSeconds = msg.leftSeconds;
                d.hitTimes = msg.hitTimes;
                d.type = msg.type;
                d.round = msg.round;
                d.pirateRewardItems = msg.pirateItems;
            }
            EventCenter.Trigger("corsair_move");
        }

        // 追猎海盗: 一次炮击后的剩余血量, 攻击类型, 伤害, 是否双倍, 打死的奖励
        static void OnCorsairAttack(object obj)
        {
            var msg = (MsgCorsairHuntingAttack)obj;
            if (msg.code != 0)
                return;
            var d = GameCorsairData.inst;
            // Here the remaining blood is taken directly from the server rather than derived from
            // total and hurt.
            d.leftBlood = msg.leftBlood;
            d.attackType = msg.attackType;
            d.hitValue = msg.hitValue;
            d.isDouble = msg.isDouble;
            d.rewardItems = msg.items;
            EventCenter.Trigger("corsair_hunting_attack");
        }

        // 捕鱼掉落罗盘, 每日上限提示
        static void OnCorsairNotifyInfo(object obj)
        {
            var msg = (MsgCorsairNotifyItem)obj;
            var d = GameCorsairData.inst;
            d.isGetItem = msg.isGetReward;
            d.itemCount = msg.itemCount;
            d.itemTotalCount = msg.itemTotalCount;
            d.isShowTip = msg.isShowTip;
            d.fishId = msg.fishId;
            EventCenter.Trigger("corsair_notify_info");
        }

        // 每日兑换: 进度, 剩余时间, 是否已领, 奖励
        static void OnCorsairDailyNotify(object obj)
        {
            // This handler has no code check, so every notify overwrites the daily fields. The
            // first item replaces dailyRewardItem only when the list is non-empty.
            var msg = (MsgCorsairNotifyDailyReward)obj;
            var d = GameCorsairData.inst;
            d.dailyRewardTotalCount = msg.totalCount;
            d.dailyRewardDayUseCount = msg.dayUseCount;
            d.dailyRewardLeftSeconds = msg.leftSeconds;
            d.alreadyGet = msg.recvFlag;
            if (msg.items.Count > 0)
                d.dailyRewardItem = msg.items[0];
            EventCenter.Trigger("corsair_notify_daily_reward");
        }

        static void OnCorsairDailyGet(object obj)
        {
            var msg = (MsgCorsairGetDailyReward)obj;
            if (msg.code != 0)
                return;
            var d = GameCorsairData.inst;
            d.alreadyGet = true;
            // The claimed items go into rewardItems, the same field the move and attack handlers
            // use, not into dailyRewardItem.
            d.rewardItems = msg.items;
            EventCenter.Trigger("corsair_get_daily_reward");
        }

        // 弹珠: 服务器给球数, 奖池格子, 投球路径; 视图读 Ballinko.inst
        static void OnBallinkoInfo(object obj)
        {
            var msg = (MsgBallinkoInfo)obj;
            var b = Ballinko.inst;
            // Marks the normal mode, so views know which set of fields to read. SetBallinkoPro
            // switches the mode to Pro.
            b.ballinkoType = Ballinko.BallinkoType.Normal;
            b.ballNum = msg.ballNum;
            b.chipNum = msg.chipNum;
            b.buckets = msg.bucketPool;
            b.gameType = msg.gameType;
            b.proPrice = msg.price;
            b.proProductId = msg.product_id;
            // The data is stored even with zero balls, but the show event fires only when at least
            // one ball remains.
            if (msg.ballNum > 0)
                EventCenter.Trigger("evt_ballinko_show", "Normal");
        }

        static void OnBallinkoPath(object obj)
        {
            var msg = (MsgBallinkoReward)obj;
            if (msg.code != 0)
                return;
            var b = Ballinko.inst;
            b.beginBucket = msg.startPos;
            b.endBucket = msg.endPos;
            b.ballNum = msg.ballNum;
            // In this message chipNum is the reward for this drop and totalChip is the new
            // balance.
            b.rewardChip = msg.chipNum;
            b.chipNum = msg.totalChip;
            EventCenter.Trigger("evt_ballinko_start", msg);
        }

        /// <summary>
        /// Copies the whole pro state but triggers no event. Each caller triggers its own event
        /// afterwards.
        /// </summary>
        public static void SetBallinkoPro(MsgBallinkoProInfo msg)
        {
            var b = Ballinko.inst;
            b.ballinkoType = Ballinko.BallinkoType.Pro;
            b.ballNumPro = msg.ballNum;
            b.chipNumPro = msg.chipNum;
            b.bucketsPro = msg.bucketPool;
            b.gameTypePro = msg.gameType;
            b.ballAHit = msg.ballAHit; b.ballBHit = msg.ballBHit; b.ballCHit = msg.ballCHit;
            b.ballAMaxHit = msg.ballAMaxHit; b.ballBMaxHit = msg.ballBMaxHit; b.ballCMaxHit = msg.ballCMaxHit;
            b.rewardA = msg.rewardA; b.rewardB = msg.rewardB; b.rewardC = msg.rewardC;
            b.proPrice = msg.price;
            b.proProductId = msg.product_id;
            b.remain_buy_count = msg.remain_buy_count;
        }

        static void OnBallinkoProPath(object obj)
        {
            var msg = (MsgBallinkoProReward)obj;
            if (msg.code != 0)
                return;
            var b = Ballinko.inst;
            b.beginBucketPro = msg.startPos;
            b.endBucketPro = msg.endPos;
            b.ballNumPro = msg.ballNum;
            b.rewardChipPro = msg.chipNum;
            b.chipNumPro = msg.totalChip;
            b.itemListA = msg.rewardA;
            b.itemListB = msg.rewardB;
            // A flag is true only for a non-null, non-empty reward list.
            b.isRewardA = msg.rewardA != null && msg.rewardA.Count > 0;
            b.isRewardB = msg.rewardB != null && msg.rewardB.Count > 0;
            b.ballCPath = msg.ballCPath;
            b.ballCReward = msg.ballCReward;
            b.ballCStart = msg.ballCStart;
            b.ballCEnd = msg.ballCEnd;
            EventCenter.Trigger("evt_ballinko_start", msg);
        }

        static void OnBallinkoProBuy(object obj)
        {
            var msg = (MsgBallinkoProBuyResult)obj;
            // The buy result has no code check. The remaining ball and purchase counts are
            // overwritten directly.
            Ballinko.inst.ballNumPro = msg.remain_count;
            Ballinko.inst.remain_buy_count = msg.remain_buy_count;
            EventCenter.Trigger("evt_ballinko_buy_result");
        }

        static void OnGoldPigStart(object obj)
        {
            GoldenPig.inst.OnGoldPigStart((MsgPigBossStart)obj);
            // GoldenPig takes the message first, so listeners of game_pig_ready see the updated
            // state.
            EventCenter.Trigger("game_pig_ready");
        }

        static void OnGoldPigPool(object obj)
        {
            GoldenPig.inst.OnGoldPigLotteryPool((MsgGameCoLotteryPool)obj);
            EventCenter.Trigger("pig_lottery_pool");
        }

        static void OnFortuneBoss(object obj)
        {
            var msg = (MsgFortuneBoss)obj;
            // The level and value are kept on Handler.inst. The maxValue is only passed with the
            // event.
            Handler.inst.goldOfWealthLevel = msg.level;
            Handler.inst.goldOfWealthValue = msg.value;
            EventCenter.Trigger("god_of_wealth_up", msg.level, msg.value, msg.maxValue);
        }

        static void OnShenniu(object obj)
        {
            var msg = (MsgShenniu)obj;
            // Only the current value is stored. The maxValue travels with the event.
            Handler.inst.shenniuValue = msg.value;
            EventCenter.Trigger("boss_shenniu_update", msg.value, msg.maxValue);
        }
    }
}
