/*
 * Defines the message and event names used across the client as compile-time string constants, so
 * other code can refer to a message by identifier instead of repeating the literal. Messages holds
 * game, lobby, activity and social message names grouped by feature, and SdkEvents holds names for
 * login, account binding, sharing and identity events. Neither class has state or methods, and
 * every member is a public const string. A const value is copied into each assembly that
 * references it at compile time, so changing a value means rebuilding those callers. Identifiers
 * and values often differ, so the value string is what counts wherever a constant is used.
 */
namespace Fish
{
    /// <summary>
    /// Holds message-name constants only and has no instance members, so every member is read
    /// through the type name. Most values repeat the identifier text, but many do not. Two
    /// identifiers share one value, so a lookup keyed by these strings cannot tell those two apart.
    /// C# string equality is case-sensitive by default, so the casing of each value must be kept
    /// exactly as written.
    /// </summary>
    public class Messages
    {
        // 未分类消息
        public const string bind_user = "bind_user";//用 session 绑定用户 如果报2个错误表明用户被顶替
        /// <summary>
        /// Values in this opening group have no feature prefix and equal their identifiers. Many
        /// later groups instead start their values with game_, user_, friends_ and similar
        /// prefixes.
        /// </summary>
        public const string user_info = "user_info";
        public const string game_data = "game_data";
        public const string room_list = "room_list";

        public const string update_notify = "update_notify";
        public const string chg = "chg";
        public const string quick_start = "quick_start";

        public const string table_info = "table_info";

        /// <summary>
        /// This is the only value in its group with the game_ prefix. The prefix therefore cannot
        /// be inferred from where a constant is declared.
        /// </summary>
        public const string game_fish_sync = "game_fish_sync";
        public const string add_group = "add_group";
        public const string sit = "sit";
        public const string leave = "leave";
        public const string lvup = "lvup";
        /// <summary>
        /// new_lvup is a separate value from lvup, so code comparing against one never matches the
        /// other.
        /// </summary>
        public const string new_lvup = "new_lvup";
        public const string gup = "gup";
        public const string gchg = "gchg";
        /// <summary>
        /// game_chgGunCrg and chgGunCrg differ only by the game_ prefix, so string equality treats
        /// them as two unrelated messages. game_activeGunCrg further down is a third, separate
        /// value.
        /// </summary>
        public const string game_chgGunCrg = "game_chgGunCrg";
        public const string chgGunCrg = "chgGunCrg";

        // 游戏内、游戏进出，子类实现消息通知
        public const string socket_closed = "socket_closed";             // 不是正常logout时的链接关闭
        /// <summary>
        /// Kept as a value separate from socket_closed, so a deliberate logout and a dropped
        /// connection can be told apart by the string alone.
        /// </summary>
        public const string logout = "logout";
        public const string fire_response = "fire_response";             // 开炮回复
        public const string fire_broadcast = "fire_broadcast";           // 开炮广播
        public const string catch_success = "catch_success";             // 子弹捕获成功
        public const string catch_failed = "catch_failed";               // 子弹没捕获，溜走
        /// <summary>
        /// The focus_ and storm_ groups have the same shape: a _use value, a _fish value for each
        /// locked target and a _release value. Only the prefix separates the two skills.
        /// </summary>
        public const string focus_use = "focus_use";                     // 聚焦飞弹使用
        public const string focus_fish = "focus_fish";                   // 聚焦飞弹锁定鱼
        public const string focus_release = "focus_release";             // 聚焦飞弹锁定失效
        public const string storm_use = "storm_use";		             // 风暴技能使用
        public const string storm_fish = "storm_fish";	                 // 风暴技能锁定鱼
        public const string storm_release = "storm_release";             // 风暴技能失效
        /// <summary>
        /// skill_freeze and freeze_release share the word freeze but not a prefix, so a test on the
        /// freeze_ prefix finds only the second.
        /// </summary>
        public const string skill_freeze = "skill_freeze";//技能冷却提示
        public const string freeze_release = "freeze_release";//冷却时间过去

        /// <summary>
        /// magicLamp is camelCase with no separator. Because comparison is case-sensitive, neither
        /// magiclamp nor magic_lamp would match it.
        /// </summary>
        public const string magicLamp = "magicLamp";

        /// <summary>
        /// The laser_ group has four values, with laser_penetrate between shot and release. The
        /// nbomb_ groups below use use, shot and explode instead.
        /// </summary>
        public const string laser_use = "laser_use";                     //激光技能（全屏炮）使用
        public const string laser_shot = "laser_shot";                   //激光技能（全屏炮）射击
        public const string laser_penetrate = "laser_penetrate";//激光技能（全屏炮）穿透
        public const string laser_release = "laser_release";//激光技能（全屏炮）
        public const string nbomb_use = "nbomb_use";                     //核弹技能使用
        public const string nbomb_shot = "nbomb_shot";                   //核弹射击
        public const string nbomb_explode = "nbomb_explode";             //核弹爆炸
        /// <summary>
        /// The supper_nbomb_ values contain nbomb_ but do not start with it. A StartsWith test on
        /// nbomb_ therefore picks up only the three plain bomb values, not these three.
        /// </summary>
        public const string supper_nbomb_use = "supper_nbomb_use";                     //至尊核弹技能使用
        public const string supper_nbomb_shot = "supper_nbomb_shot";                   //至尊核弹射击
        public const string supper_nbomb_explode = "supper_nbomb_explode";             //至尊核弹爆炸
        public const string skill_return = "skill_return";               //技能返回收到消息之后修改按钮状态

        /// <summary>
        /// All eight values share the iceDrg_ prefix with a capital D. The shield and freeze states
        /// each come as a start and end pair between iceDrg_start and iceDrg_end.
        /// </summary>
        public const string iceDrg_start = "iceDrg_start";               // 冰2技能开始
        public const string iceDrg_piton = "iceDrg_piton";               // 冰2钉住鱼
        public const string iceDrg_shot = "iceDrg_shot";                 // 冰2击中鱼
        public const string iceDrg_shlt = "iceDrg_shlt";                 // 冰2护罩产生（冰柱产生）
        public const string iceDrg_shltrmv = "iceDrg_shltrmv";           // 冰2护罩消失      (冰柱移除)
        public const string iceDrg_frozen = "iceDrg_frozen";             // 冰2冰冻
        public const string iceDrg_thaw = "iceDrg_thaw";                 // 冰2解冻
        public const string iceDrg_end = "iceDrg_end";                   // 冰2技能结束

        /// <summary>
        /// These values join a camelCase feature name to a camelCase action with one underscore.
        /// smallNian_smallNianEnd below uses the same style.
        /// </summary>
        public const string dragonKing_bossStart = "dragonKing_bossStart";//龙王Boss
        public const string dragonKing_ballSkillEffect = "dragonKing_ballSkillEffect";//冰球/法球锁定状态修改
        public const string dragonKing_dizzy = "dragonKing_dizzy";//击晕钻头
        public const string dragonKing_dizzyRecover = "dragonKing_dizzyRecover";//钻头苏醒
        public const string dragonKing_bossEnd = "dragonKing_bossEnd";//龙王Boss结束

        public const string smallNian_smallNianEnd = "smallNian_smallNianEnd";//小年兽结束

        /// <summary>
        /// catch_boss shares the catch_ prefix with catch_success and catch_failed above, so a
        /// prefix test on catch_ matches all three.
        /// </summary>
        public const string catch_boss = "catch_boss";		             // boss被捕获
        public const string round_catch_gain = "round_catch_gain";       // 灌江口捕获
        /// <summary>
        /// The identifier says explode, but the value is fire_phoenix_dead. Only the value takes
        /// part in any string comparison.
        /// </summary>
        public const string phoenix_explode = "fire_phoenix_dead";
        /// <summary>
        /// These three use the same suffixes as tide_warning, tide_clear and tide_start below. Only
        /// the prefix separates the two sequences.
        /// </summary>
        public const string boss_warning = "boss_warning";//Bos来袭msg
        public const string boss_clear = "boss_clear";//清空场景中鱼
        public const string boss_start = "boss_start";//开始Boss关
        /// <summary>
        /// killedFishes is camelCase and plural, unlike the snake_case names around it, and must be
        /// matched with that exact casing.
        /// </summary>
        public const string killedFishes = "killedFishes";

        /// <summary>
        /// The drill can end through either drill_over or drill_explode. These are two separate
        /// values, so code waiting for the drill to finish has two strings to compare against.
        /// </summary>
        public const string drill_get = "drill_get";//钻头获得
        public const string drill_fire = "drill_fire";//钻头开炮
        public const string drill_hit = "drill_hit";//钻头撞击
        public const string drill_over = "drill_over";//钻头超时消失
        public const string drill_explode = "drill_explode";//钻头爆炸

        /// <summary>
        /// sbomb_ has get, burst and locs values. drammer_ and rulaishenzhang_ below each pair a
        /// _get value with a _fire value.
        /// </summary>
        public const string sbomb_get = "sbomb_get";//自爆鱼飞弹获得
        public const string sbomb_burst = "sbomb_burst";//自爆鱼飞弹超时爆炸
        public const string sbomb_locs = "sbomb_locs";//自爆鱼锁定

        public const string drammer_get = "drammer_get";//鼓飞弹获得
        public const string drammer_fire = "drammer_fire";//鼓飞弹爆炸

        public const string rulaishenzhang_get = "rulaishenzhang_get";//如来神掌飞弹获得
        public const string rulaishenzhang_fire = "rulaishenzhang_fire";//如来神掌飞弹爆炸

        /// <summary>
        /// tide_clear is distinct from boss_clear even though both clear the scene, so clearing for
        /// a tide and clearing for a boss are separate messages.
        /// </summary>
        public const string tide_warning = "tide_warning";//鱼潮来袭msg
        public const string tide_clear = "tide_clear";//清空场景中鱼
        public const string tide_start = "tide_start";//开始鱼潮

        public const string specialFish = "specialFish";//特殊鱼波

        public const string dragonplate_get = "dragonplate_get";//龙皇盘获得

        //我的模块
        public const string user_set_sex = "user_setSex";                 // 设置性别
        /// <summary>
        /// The identifiers in this group are snake_case, but each value turns camelCase after
        /// user_. For example, user_set_name maps to user_setName, so the identifier text cannot be
        /// used to rebuild the value.
        /// </summary>
        public const string user_set_name = "user_setName";                 // 设置昵称
        public const string user_set_purl = "user_setPurl";                 // 设置头像
        public const string user_free_set_name = "user_freeSetName";           // 免费改昵称

        //背包模块
        public const string item_list = "item_list";                   // 获取背包物品列表
        /// <summary>
        /// The item_fish_ values match their identifiers. game_present and game_verifyUserId in the
        /// same group use the game_ prefix instead.
        /// </summary>
        public const string item_fish_buy = "item_fish_buy";                // 购买鱼
        public const string item_fish_huanqu = "item_fish_huanqu";                // 替名
        public const string item_fish_recycle = "item_fish_recycle";            // 回收鱼
        public const string game_present = "game_present";         //使用翅膀礼包，预览
        public const string game_verifyUserId = "game_verifyUserId";         // 校验user id

        public const string game_fishTravelCompose = "game_fishTravelCompose";    // 鱼图鉴合成
        public const string game_batteryItemUse = "game_batteryItemUse";        //使用捕鱼炮台道具
        /// <summary>
        /// This is declared among the backpack values but starts with user_. A value's prefix
        /// therefore does not show which group in this class declares it.
        /// </summary>
        public const string user_synthetic_bomb = "user_synthetic_bomb";// 合成飞弹

        /// <summary>
        /// game_user_laser_box is separate from the laser_ skill values above. It starts with game_
        /// and does not begin with laser_.
        /// </summary>
        public const string game_user_laser_box = "game_user_laser_box";    // 激光道具使用
        public const string item_fish_exchange = "item_fish_exchange";    // 兑换鱼
        public const string game_use_shouchong_reset_item = "game_use_shouchong_reset_item";      // 使用首充重置道具

        public const string game_beast_big_reward = "game_beast_big_reward";	//中游大鱼跑马灯
        // 消息模块                                         
        public const string message_list = "message_list";                //获取消息列表
        /// <summary>
        /// message_read and message_receive share the message_ prefix with message_list, so a
        /// prefix test on message_ matches all three.
        /// </summary>
        public const string message_read = "message_read";                //阅读消息
        public const string message_receive = "message_receive";          //领取消息奖励

        //奖券商品
        public const string game_prod_list = "game_prod_list";             // 商品列表

        //渔把商店
        public const string store_fish_order_transaction = "store_fish_order_transaction";   //执行商品支付
        /// <summary>
        /// store_fish_buy and store_fish_order_transaction share store_fish_, so code that tells a
        /// purchase from its payment step must compare the whole value.
        /// </summary>
        public const string store_fish_buy = "store_fish_buy";             // 商品购买

        //本地商品
        public const string prod_delivery = "prod_delivery";                //商品直接发放物品到背包

        //卡片
        public const string card_book_send_extra_card = "card_book_send_extra_card";       //给予额外卡牌

        //新奖池模块
        public const string game_get_gift_store = "game_get_gift_store";//获取宝箱信息接口
        public const string game_gift_store_free_get = "game_gift_store_free_get";//领取打开宝箱内物品
        public const string game_discount_gift_bkrpt = "game_discount_gift_bkrpt";//捕打boss后挖宝石获得
        public const string game_discount_gift_lottery = "game_discount_gift_lottery";//领取打开宝箱内物品

        /// <summary>
        /// Replacing game_ with table_call2_ gives a distinct value for the same action. For
        /// example, game_discount_gift_bkrpt and table_call2_discount_gift_bkrpt never compare
        /// equal, and the same holds for the lottery pair.
        /// </summary>
        public const string table_call2_discount_gift_bkrpt = "table_call2_discount_gift_bkrpt";//捕打boss后挖宝石获得 游戏服不处理
        public const string table_call2_discount_gift_lottery = "table_call2_discount_gift_lottery";//领取打开宝箱内物品 游戏服不处理

        //水晶鱼雷900免费爆率提升
        public const string game_rate_praise = "game_rate_praise";//水晶鱼雷900免费爆率提升

        //元宵幸运翻翻翻
        public const string game_dressWing = "game_dressWing"; //穿戴翅膀

        //会员相关
        public const string game_member_daily_reward = "game_member_daily_reward";//领取VIP每日奖励
        /// <summary>
        /// The two member reward values differ only in daily versus week. The two VIP values that
        /// follow use the user_ prefix instead of game_.
        /// </summary>
        public const string game_member_week_reward = "game_member_week_reward";//领取VIP每周奖励
        public const string user_vip_privilege_tip = "user_vip_privilege_tip";// VIP特权领取提示
        public const string user_get_vip_privilege = "user_get_vip_privilege";//领取VIP特权
        /// <summary>
        /// The value vip_addChipTo is camelCase after the prefix, although the identifier is
        /// snake_case.
        /// </summary>
        public const string vip_add_chip_to = "vip_addChipTo";//帐号划转

        //月签到送鱼活动
        public const string month_checkin_fish_update_new = "month_checkin_fish_update_new";//月签到送鱼-月签到更新
        /// <summary>
        /// Both month check-in values end in _new, and dropping that suffix gives a different
        /// string.
        /// </summary>
        public const string month_checkin_fish_checkin_new = "month_checkin_fish_checkin_new";//月签到送鱼-月签到

        //新人系列
        public const string user_newUser3GiftInfo = "user_newUser3GiftInfo"; // 新人三日信息获取
        /// <summary>
        /// user_newUser3GiftInfo and user_newUser3Gift differ only by the Info ending, so a prefix
        /// test on user_newUser3Gift matches both values.
        /// </summary>
        public const string user_newUser3Gift = "user_newUser3Gift"; // 新人三日礼包获取
        public const string user_hallNotice = "user_hallNotice"; // 大厅获取提示
        /// <summary>
        /// The two reward values in this group start with game_, while the two above start with
        /// user_.
        /// </summary>
        public const string game_certificationReward = "game_certificationReward"; // 实名认证
        public const string game_bindPhoneReward = "game_bindPhoneReward"; // 绑定手机

        //wp商店
        public const string wpForge = "wpForge";//首饰提炼
        /// <summary>
        /// crystalResolve has no prefix or underscore, unlike the identifier crystal_resolve.
        /// wpForge above is also a bare value.
        /// </summary>
        public const string crystal_resolve = "crystalResolve";//炼化水晶
        public const string lottery_task = "lottery_task";//任务
        public const string lottery_reward = "lottery_reward";//领取领奖台奖励

        //渔获排行
        public const string fish_ranking = "fish_ranking";     //渔获排行

        //好友模块
        public const string friends_get_allmsg = "friends_get_allmsg";//3.36请求好友信息(登录请求)
        /// <summary>
        /// The friends_ values match their identifiers exactly. user_fishExCode at the end of the
        /// group starts with user_ instead.
        /// </summary>
        public const string friends_notify_newmsg = "friends_notify_newmsg";//3.36收到好友信息(推送)
        public const string friends_send_msg = "friends_send_msg";//3.36发送好友信息
        public const string friends_open = "friends_open";//进入好友页面
        public const string friends_read_friends = "friends_read_friends";//3.36好友-阅读好友
        public const string friends_read_applicants = "friends_read_applicants";//3.36批量阅读申请人
        public const string friends_read_info = "friends_read_info";//3.36阅读消息
        public const string friends_praise = "friends_praise";//3.36好友-点赞好友
        public const string friends_delete = "friends_delete";//3.36好友-删除好友
        public const string friends_agree = "friends_agree";//3.36批量通过好友申请
        public const string friends_disagree = "friends_disagree";//3.36好友-拒绝申请
        /// <summary>
        /// friends_get_info_gifts and friends_read_info both contain info, but they are separate
        /// values and neither is a prefix of the other.
        /// </summary>
        public const string friends_get_info_gifts = "friends_get_info_gifts";//4.60好友-消息中领取奖励
        /// <summary>
        /// friends_decline and friends_disagree are distinct values, as are friends_agree and
        /// friends_apply, so each needs its own comparison.
        /// </summary>
        public const string friends_decline = "friends_decline";//3.36好友-批量拒绝申请
        public const string friends_apply = "friends_apply";//3.36好友-为好友点赞
        public const string friends_read_relation = "friends_read_relation";//3.36读取关系列表
        public const string user_fishExCode = "user_fishExCode";//3.36查询玩家id信息

        /// <summary>
        /// menu_list sits between the friend and activity groups, and no other value in this class
        /// starts with menu_.
        /// </summary>
        public const string menu_list = "menu_list";//菜单列表

        //活动消息
        public const string led_prepareGrabEvlp = "led_prepareGrabEvlp";//通知抢红包
        /// <summary>
        /// Every value in this group starts with led_ except the last, which is exactly led. A
        /// prefix test on led_ skips that one, while led_fortune_king_led both starts and ends with
        /// led.
        /// </summary>
        public const string led_grabingEvlp = "led_grabingEvlp";//抢红包成功
        public const string led_killboss = "led_killboss";//Boss宣告
        public const string led_severRestart = "led_severRestart";//奖池活动,游戏服重启
        public const string led_killPhonefareBoss = "led_killPhonefareBoss";//话费赛Boss宣告
        public const string led_phonefareBossStart = "led_phonefareBossStart";//话费赛Boss开启通知
        public const string led_cmTbMatchAdvNotice = "led_cmTbMatchAdvNotice";//水浒宝箱赛开启宣告
        public const string led_shuihuReward = "led_shuihuReward";//水浒奖励
        public const string led_chineseNewYear = "led_chineseNewYear";//过年倒计时
        public const string led_zhounianLed = "led_zhounianLed";//周年庆倒计时
        public const string led_smallNianComing = "led_smallNianComing";//小年兽来袭
        public const string led_fortune_king_led = "led_fortune_king_led";//聚宝斗金公告
        public const string led = "led";//广播消息

        //活动消息 鱼属性活动消息
        public const string activity_fish_update = "activity_fish_update";//活动-鱼属性活动-通知

        /// <summary>
        /// A prefix test on activity_ matches activity_fish_update and activity_fish_reward. It
        /// does not match new_activity_update, which only contains activity_ in its middle.
        /// </summary>
        public const string new_activity_update = "new_activity_update";

        //弹窗上报 
        public const string game_update_lottery_types = "game_update_lottery_types";
        /// <summary>
        /// module_tip_update and module_tip_report share module_tip_. game_update_lottery_types
        /// above starts with game_ instead.
        /// </summary>
        public const string module_tip_update = "module_tip_update";
        public const string module_tip_report = "module_tip_report";

        //每日任务
        public const string daily_quest_update = "daily_quest_update";
        public const string daily_quest_reward = "daily_quest_reward";

        //成长计划
        public const string game_grow_up_fund_list = "game_grow_up_fund_list";//成长计划详情终端请求
        /// <summary>
        /// The grow_up_fund values and the growth_gift_ values below use different prefixes and
        /// share no string.
        /// </summary>
        public const string game_grow_up_fund_get_reward = "game_grow_up_fund_get_reward";//成长计划奖励领取

        //成长基金
        public const string growth_gift_info = "growth_gift_info";  //成长礼包信息
        /// <summary>
        /// The growth_gift_ values have no game_ prefix, unlike the fund values just above.
        /// </summary>
        public const string growth_gift_buy = "growth_gift_buy";    //成长礼包购买
        public const string growth_gift_get = "growth_gift_get";    //成长礼包奖励领取

        //二周年活动
        public const string game_second_anniversary_lottery_info = "game_second_anniversary_lottery_info";//周年庆活动信息
        /// <summary>
        /// The anniversary values share game_second_anniversary_. They then split into three
        /// lottery_ values and a separate buy_egg ending.
        /// </summary>
        public const string game_second_anniversary_lottery_reward = "game_second_anniversary_lottery_reward";//周年庆任务奖励
        public const string game_second_anniversary_lottery_ranking = "game_second_anniversary_lottery_ranking";//周年庆积分排行
        public const string game_second_anniversary_buy_egg = "game_second_anniversary_buy_egg";//周年庆购买扭蛋

        //鱼属性活动
        public const string activity_fish_reward = "activity_fish_reward";//活动-鱼属性活动-领取

        //免费点券
        public const string game_get_free_coin_info = "game_get_free_coin_info";             // 免费点券-获取信息
        /// <summary>
        /// The free coin info and rewards values differ only in their last word, and rewards is
        /// plural.
        /// </summary>
        public const string game_get_free_coin_rewards = "game_get_free_coin_rewards";//免费点券-领取奖励

        //大奖赛
        public const string match_list = "match_list";   //大奖赛-大赛列表
        /// <summary>
        /// match_info is a prefix of match_info_ystd, so a StartsWith test on match_info matches
        /// both. Comparing whole values keeps the two apart.
        /// </summary>
        public const string match_info = "match_info";   //大奖赛-大赛详情
        public const string match_enter = "match_enter"; //大奖赛-报名
        public const string match_famous = "match_famous"; //大奖赛-名人录
        public const string match_reward_list = "match_reward_list"; //大奖赛-奖励
        public const string match_info_ystd = "match_info_ystd"; //大奖赛-昨日冠军
        public const string match_reward = "match_reward"; //大奖赛-领取奖励
        public const string match_end_notify = "match_end_notify"; //大奖赛-结束
        public const string match_result = "match_result"; //大奖赛-冠军结算

        /// <summary>
        /// tlmt_task_ uses ready, start and finish. cmptt_task_ further down uses the same three
        /// and adds a rank value.
        /// </summary>
        public const string tlmt_task_ready = "tlmt_task_ready";//618锦标赛-倒计时
        public const string tlmt_task_start = "tlmt_task_start";//618锦标赛-开始
        public const string tlmt_task_finish = "tlmt_task_finish";//618锦标赛-结束

        //获取游戏配置
        public const string game_config = "game_get_game_config";

        //大年活动
        public const string bigNianInfo = "bigNianInfo";
        /// <summary>
        /// bigNianInfo and game_get_bigNianInfo are two separate values. The first has no prefix,
        /// and neither equals the other.
        /// </summary>
        public const string game_get_bigNianInfo = "game_get_bigNianInfo";

        public const string game_big_nian_rank_info = "game_big_nian_rank_info";

        /// <summary>
        /// The big_nian values start with game_big_nian_, except game_server_big_nian_get_reward,
        /// whose prefix is game_server_.
        /// </summary>
        public const string game_big_nian_co_hp = "game_big_nian_co_hp";
        public const string game_big_nian_lose_hp = "game_big_nian_lose_hp";
        public const string game_big_nian_end = "game_big_nian_end";
        public const string game_server_big_nian_get_reward = "game_server_big_nian_get_reward";
        public const string game_big_nian_dead = "game_big_nian_dead";
        public const string game_big_nian_near_end = "game_big_nian_near_end";

        public const string game_big_nian_ready = "game_big_nian_ready";
        public const string game_big_nian_start = "game_big_nian_start";
        public const string bkrpt = "bkrpt"; // 上报
        //运营活动-加化巨鱼权益
        public const string fish_benefits_useup = "fish_benefits_useup"; // 小管炮权益次数用完
        /// <summary>
        /// This group has five fish_benefits_ values. fish_benefits_timesLeft ends in camelCase,
        /// while the other four are snake_case.
        /// </summary>
        public const string fish_benefits_countdown = "fish_benefits_countdown";//小管炮倒计时
        public const string fish_benefits_get = "fish_benefits_get";//刷新权益
        public const string fish_benefits_yesterday_send = "fish_benefits_yesterday_send";//赠送昨日奖励，
        public const string fish_benefits_timesLeft = "fish_benefits_timesLeft";//剩余次数


        /// <summary>
        /// unionHorn has no prefix, while the union values after it start with fish_union_.
        /// </summary>
        public const string unionHorn = "unionHorn";//联盟号角
        public const string fish_union_applyAccept = "fish_union_applyAccept";                   // 联盟-入盟申请通过
        public const string fish_union_applyRefused = "fish_union_applyRefused";                // 联盟-入盟申请拒绝
        public const string fish_union_verifyPwd = "fish_union_verifyPwd";                   // 联盟-钱庄-密码验证
        public const string fish_union_closeBankPwd = "fish_union_closeBankPwd";                // 联盟-钱庄-关闭钱庄密码
        public const string fish_union_setBankPwd = "fish_union_setBankPwd";                   // 联盟-钱庄-设置密码
        public const string fish_union_reSetBankPwd = "fish_union_reSetBankPwd";                // 联盟-钱庄-重置密码
        public const string fish_union_bankStore = "fish_union_bankStore";                   // 联盟-钱庄-存入
        /// <summary>
        /// Store and consume each have a WithoutPwd variant with its own value. A password-free
        /// deposit or withdrawal is therefore a different message, not a flag on the same one.
        /// </summary>
        public const string fish_union_bankStoreWithoutPwd = "fish_union_bankStoreWithoutPwd";         // 联盟-钱庄-无密码下的存入
        public const string fish_union_bankConsume = "fish_union_bankConsume";                // 联盟-钱庄-取出
        public const string fish_union_bankConsumeWithoutPwd = "fish_union_bankConsumeWithoutPwd";      // 联盟-钱庄-无密码下的取出
        public const string fish_union_bankInfo = "fish_union_bankInfo";                     // 联盟-钱庄-信息
        /// <summary>
        /// This value equals that of fish_union_listUnionRoom below. The two identifiers give the
        /// same string, and no comparison can tell which one was used.
        /// </summary>
        public const string listUnionRoom = "fish_union_listUnionRoom";//联盟场
        public const string fish_union_chat = "fish_union_chat";//陆地联盟场快聊
        public const string fish_union_enterUnionRoom = "fish_union_enterUnionRoom";                   // 联盟-进入联盟场
        public const string fish_union_create = "fish_union_create";                   // 联盟-创建
        /// <summary>
        /// fish_union_setUnionSignature differs from setUnionSignature below, which has no prefix,
        /// so the two strings never compare equal.
        /// </summary>
        public const string fish_union_setUnionSignature = "fish_union_setUnionSignature";            // 联盟-修改说明
        public const string fish_union_apply = "fish_union_apply";                   // 联盟-申请加入
        public const string fish_union_search = "fish_union_search";                   // 联盟-搜索加入
        public const string setUnionSignature = "setUnionSignature";                 // 联盟-设置个性签名
        public const string fish_union_unionCanApply = "fish_union_unionCanApply";              // 联盟-设置是否可申请加入
        public const string fish_union_listUnionRoom = "fish_union_listUnionRoom";              // 联盟-获取联盟场
        public const string fish_union_unionTransfer = "fish_union_unionTransfer";              // 联盟-转让
        public const string fish_union_quit = "fish_union_quit";                   // 联盟-退出
        public const string fish_union_dismiss = "fish_union_dismiss";                 // 联盟-解散联盟
        /// <summary>
        /// fish_union_unionDismissed is separate from fish_union_dismiss. Likewise,
        /// fish_union_unionApplyAccepted below is separate from fish_union_applyAccept.
        /// </summary>
        public const string fish_union_unionDismissed = "fish_union_unionDismissed";              // 联盟-联盟被解散
        public const string fish_union_unionInfo = "fish_union_unionInfo";                 // 联盟-信息
        public const string fish_union_game_data = "fish_union_game_data";   // 联盟数据
        public const string fish_union_list = "fish_union_list";                   // 联盟-当前vip级别列表
        public const string fish_union_unionApplyAccepted = "fish_union_unionApplyAccepted";        // 联盟-申请通过
        
        /// <summary>
        /// fish_union_applyList starts like fish_union_apply. A prefix test on fish_union_apply
        /// therefore also matches applyAccept, applyRefused and applyList.
        /// </summary>
        public const string fish_union_applyList = "fish_union_applyList";              // 联盟-请求申请列表

        //鱼在粽情全民榜-粽子活动相关
        public const string game_duanwu_active_reward = "game_duanwu_active_reward";
        /// <summary>
        /// The duanwu values share game_duanwu_. The zongzi and super box purchases both start with
        /// game_duanwu_buy_.
        /// </summary>
        public const string game_duanwu_buy_zongzi = "game_duanwu_buy_zongzi";
        public const string game_duanwu_active_info = "game_duanwu_active_info";
        public const string game_duanwu_super_reward_list = "game_duanwu_super_reward_list";
        public const string game_duanwu_lottery = "game_duanwu_lottery";

        public const string game_duanwu_buy_super_box = "game_duanwu_buy_super_box";

        public const string game_lucky_turntable_lottery = "game_lucky_turntable_lottery";//幸运大转盘

        /// <summary>
        /// cmtb_match_info, cmtbMatch_info and the cmTbMatch_ values below differ in case and
        /// separators. Under case-sensitive comparison, these are three unrelated prefixes.
        /// </summary>
        public const string cmtb_match_info = "cmtb_match_info";//水浒比赛类型

        public const string cmtbMatch_info = "cmtbMatch_info";//获取当前鱼券场比赛类型

        public const string game_activeGunCrg = "game_activeGunCrg";

        // 话费赛-推送
        public const string fish_evlp_prepare = "fish_evlp_prepare";  // 准备抢红包
        /// <summary>
        /// The fish_evlp_ values share no prefix with led_prepareGrabEvlp and led_grabingEvlp
        /// above, so each set needs its own comparisons.
        /// </summary>
        public const string fish_evlp_grab = "fish_evlp_grab";  // 抢红包开始
        public const string fish_evlp_othersGrab = "fish_evlp_othersGrab";  // 其他人抢红包消息

        // 水浒比赛-推送
        public const string cmTbMatch_countDownStart = "cmTbMatch_countDownStart";  // 开启比赛倒计时
        /// <summary>
        /// cmTbMatch_countDownStart and cmTbMatch_countDownEnd share cmTbMatch_countDown, and
        /// cmTbMatch_start is a different value from both.
        /// </summary>
        public const string cmTbMatch_start = "cmTbMatch_start";  // 水浒赛开始
        public const string cmTbMatch_countDownEnd = "cmTbMatch_countDownEnd";  // 比赛结束倒计时
        public const string cmTbMatch_end = "cmTbMatch_end";  // 水浒赛结束
        public const string cmTbMatch_score = "cmTbMatch_score";  // 水浒赛积分
        public const string cmTbMatch_rank = "cmTbMatch_rank";  // 水浒赛排名
        public const string cmTbMatch_reward = "cmTbMatch_reward";  // 水浒赛结算

        //鱼在捕捞季活动
        public const string game_egg_active_reward = "game_egg_active_reward"; //积分奖励列表
        /// <summary>
        /// All seven values begin with game_egg_. Five continue with act_ and two with active_. A
        /// test on game_egg_act_ misses the active_ ones, while a test on game_egg_act without the
        /// trailing underscore catches all seven.
        /// </summary>
        public const string game_egg_act_buy_yubi = "game_egg_act_buy_yubi"; //抽奖
        public const string game_egg_act_get_reward = "game_egg_act_get_reward"; //领取积分奖励
        public const string game_egg_active_info = "game_egg_active_info"; //吞噬派系活动信息
        public const string game_egg_act_score_rank = "game_egg_act_score_rank"; //积分榜奖励列表
        public const string game_egg_act_levelup = "game_egg_act_levelup"; //升级饲料
        public const string game_egg_act_lottery = "game_egg_act_lottery"; //抽大奖


        public const string game_new_year_recharge_reward = "game_new_year_recharge_reward"; //过年活动-新年充值奖励

        /// <summary>
        /// table_chat and table_smile share table_ with table_info and the table_call2_ discount
        /// values, so a table_ prefix test matches all of them.
        /// </summary>
        public const string table_chat = "table_chat";// 聊天
        public const string table_smile = "table_smile";// 表情

        // 新捕鱼玩法
        public const string miniGame_info = "miniGame_info";            // 玩法信息
        /// <summary>
        /// This group mixes miniGame_ and mini_game_ in its values, so mini_game_start shares no
        /// prefix with the other three.
        /// </summary>
        public const string mini_game_start = "mini_game_start";        // 开始
        public const string miniGame_draw = "miniGame_draw";             // 鱼笼转动
        public const string miniGame_spin = "miniGame_spin";            // 锦鲤转动

        // 道具消耗弹窗
        public const string new_user_envelopes_info = "new_user_envelopes_info";       //新人红包信息
        /// <summary>
        /// These two values begin with game_ although their identifiers do not.
        /// new_user_envelopes_info above has no game_ prefix at all.
        /// </summary>
        public const string new_user_fowfmpqft_lottery = "game_new_user_fowfmpqft_lottery";       //蜜桃请求弹窗信息
        public const string new_user_fowfmpqft_huanqu = "game_new_user_fowfmpqft_huanqu";       //蜜桃兑换

        //黄金小猪
        public const string game_gold_pig_start = "game_gold_pig_start"; //黄金小猪 - 开始
        /// <summary>
        /// This group uses both gold_pig and golden_pig, plus the bare goldenPigInfo and
        /// game_co_lottery_pool, so no single prefix covers it.
        /// </summary>
        public const string game_gold_pig_end = "game_gold_pig_end"; //黄金小猪 - 结算
        public const string goldenPigInfo = "goldenPigInfo";
        public const string game_co_lottery_pool = "game_co_lottery_pool";  //共建抽奖-请求进度
        public const string game_golden_pig_kill_reward = "game_golden_pig_kill_reward";
        public const string game_get_golden_pig_lottery_record = "game_get_golden_pig_lottery_record";

        //国服活动
        public const string cmptt_task_ready = "cmptt_task_ready";//国服赛-倒计时
        public const string cmptt_task_finish = "cmptt_task_finish";//国服赛-结束
        public const string cmptt_task_start = "cmptt_task_start";//国服赛-开始
        public const string cmptt_task_rank = "cmptt_task_rank";//国服赛-排行

        //熔炉
        public const string game_getBossSlotRewards = "game_getBossSlotRewards"; // 熔炉-抽7个奖励
        /// <summary>
        /// A test on game_getBossSlot matches the first two values. It does not match
        /// game_getBossMutipleSlotRewards, whose word order differs.
        /// </summary>
        public const string game_getBossSlotLeftTimes = "game_getBossSlotLeftTimes"; // 熔炉-剩余抽奖次数
        public const string game_getBossMutipleSlotRewards = "game_getBossMutipleSlotRewards"; // 熔炉-直接高倍

        //摇钱树活动
        public const string money_tree_total = "game_mt_get_total"; //获取当前活动全服捐赠数量和钓鱼获
        /// <summary>
        /// The identifiers start with money_tree_, while every value starts with game_mt_.
        /// money_tree_huanqu_reward maps to just game_mt_huanqu.
        /// </summary>
        public const string money_tree_pastrank = "game_mt_get_pastrank"; //获取活动排行
        public const string money_tree_donate_chip = "game_mt_donate_money"; // 金币捐赠
        public const string money_tree_donate_material = "game_mt_donate_material"; //材料捐赠
        public const string money_tree_huanqu_list = "game_mt_huanqu_list";  //幻趣商城物品列表
        public const string money_tree_huanqu_reward = "game_mt_huanqu";//兑换幻趣物品
        public const string money_tree_donate_material_free = "game_mt_donate_material_free";//结束-奖池-免费



        //新手任务
        public const string new_user_task_reward = "game_new_user_task_reward"; // 新手任务奖励
        /// <summary>
        /// Both new-user task values carry a game_ prefix that their identifiers leave out.
        /// </summary>
        public const string new_user_task_info = "game_new_user_task_info"; // 新手任务提示信息

        //崛起电池  or  燃烧电池
        public const string new_battery_charge_reward = "game_get_new_battery_charge_reward";//领取充值直获奖励
        /// <summary>
        /// All three battery values start with game_, which the identifiers omit.
        /// game_get_battery_spring_charge_reward has no new_ in its middle.
        /// </summary>
        public const string deal_new_battery_level_up = "game_deal_new_battery_level_up";//崛起电池升级
        public const string get_battery_spring_charge_reward = "game_get_battery_spring_charge_reward";//获取多倍奖励

        //招财猫活动
        public const string game_money_cat_act_info = "game_money_cat_act_info";  //招财猫活动信息
        public const string game_money_cat_reward_list = "game_money_cat_reward_list";  //积分奖励领取
        public const string game_money_cat_lottery_list = "game_money_cat_lottery_list";  //招财猫抽奖

        //C-抽奖-BOSS恶魔
        public const string table_call2_mbprmtuse = "game_mbPrmtUse";

        //C-抽奖-翅膀5级开启宝箱
        public const string game_use_wing5_box = "game_use_wing5_box";

        //C-抽奖-开启宝箱
        public const string game_use_wing_box = "game_use_wing_box";

        //卡牌部分
        //卡牌抽奖信息
        public const string card_book_get_card_book_info = "card_book_get_card_book_info";
        //卡牌主界面信息
        public const string card_book_get_main_view_info = "card_book_get_main_view_info";
        //一键领取可领卡信息
        public const string card_book_get_remaining_card_lottery_info = "card_book_get_remaining_card_lottery_info";
        //卡牌抽卡
        public const string card_book_flash_card_lottery = "card_book_flash_card_lottery";
        //卡牌图鉴
        public const string card_book_use_general_card = "card_book_use_general_card";
        //卡牌套卡
        public const string card_book_check_card_group_collected = "card_book_check_card_group_collected";
        //一键领取可领卡
        public const string card_book_remaining_card_lottery = "card_book_remaining_card_lottery";
        //卡册活动获取闪卡收集信息
        public const string card_book_get_flash_card_collect_info = "card_book_get_flash_card_collect_info";
        //卡册活动-闪卡收集奖励
        public const string card_book_get_flash_card_collected_reward = "card_book_get_flash_card_collected_reward";

        //故宫活动 许愿池

        //许愿池信息
        public const string wish_pool_get_info = "card_book_get_conch_lottery_info";
        //许愿池抽
        public const string conch_lottery_handler = "card_book_conch_lottery_handler";

        //许愿池-领取周奖励
        public const string get_conch_lottery_week_reward = "card_book_get_conch_lottery_week_reward";

        //许愿池-转换幸运奖券
        public const string conch_lottery_huanqu_to_wishing_coin = "card_book_conch_lottery_huanqu_to_wishing_coin";

        //许愿币兑换兑换券
        public const string conch_lottery_lucky_medal_huanqu = "card_book_conch_lottery_lucky_medal_huanqu";

        //开启卡牌包
        public const string card_book_open_card_bag = "card_book_open_card_bag";

        //展示卡牌信息-抽到一般卡牌后
        public const string show_general_card_in_lottery_task = "card_book_show_general_card_in_lottery_task";

        //鱼王抽炮系统
        //通知鱼王抽炮任务信息
        public const string game_getGunTaskInfo = "game_getGunTaskInfo";
        //通知抽不抽炮模块
        public const string game_checkStartGunTask = "checkStartGunTask";
        //通知刷新抽炮消息
        public const string game_refreshGunTaskInfo = "game_refreshGunTaskInfo";
        //通知开始本轮抽炮
        public const string game_beginNextGunTask = "game_beginNextGunTask";
        //通知获取最终炮倍
        public const string game_getGunTaskFinalReward = "game_getGunTaskFinalReward";


        //金龙boss
        //金龙-死亡
        public const string golden_dragon_dead = "golden_dragon_dead";

        //摸金探宝活动
        //摸金探宝-登录奖励
        public const string game_treasure_hunter_login_reward = "game_treasure_hunter_login_reward";
        //摸金探宝-榜单信息
        public const string game_treasure_hunter_rank_info = "game_treasure_hunter_rank_info";
        //摸金探宝-黑市刷新
        public const string game_treasure_hunter_black_market_refresh = "game_treasure_hunter_black_market_refresh";
        //摸金探宝-活动预告更新
        public const string game_treasure_hunter_update = "game_treasure_hunter_update";
        //摸金探宝-黑市购买
        public const string game_treasure_hunter_black_market_buy = "game_treasure_hunter_black_market_buy";
        //摸金探宝-跑马灯
        public const string game_treasure_hunter_led = "game_treasure_hunter_led";
        //摸金探宝-挖宝
        public const string game_treasure_hunter_dig = "game_treasure_hunter_dig";

        //群豪乱舞礼包
        public const string game_happy_update = "game_happy_update";//活动-全民欢乐购-更新商品信息
        /// <summary>
        /// aleatory_happy_aleatoryContract_join starts with aleatory_, not game_, and is distinct
        /// from game_happy_aleatoryContract three lines below.
        /// </summary>
        public const string aleatory_happy_aleatoryContract_join = "aleatory_happy_aleatoryContract_join";//群豪乱舞礼包-契约信息
        public const string game_happy_random_rewards = "game_happy_random_rewards";//全民欢乐购-随机奖励
        public const string game_happy_huanqu = "game_happy_huanqu";//全民欢乐购-兑换欢乐集分
        public const string game_happy_aleatoryContract = "game_happy_aleatoryContract";//全民欢乐购-契约
        public const string game_happy_scratch_off = "game_happy_scratch_off";//抢购前刮刮乐
        /// <summary>
        /// game_getHappyScore is camelCase after game_ and does not start with game_happy_, so a
        /// test on that prefix misses it.
        /// </summary>
        public const string game_getHappyScore = "game_getHappyScore";//个人欢乐分榜单

        public const string game_update_wing_info = "game_update_wing_info";

        public const string game_set_wing_state = "game_set_wing_state";

        //成就 相关
        public const string game_soul_flame = "soul_flame"; //x火

        //新年签到
        public const string game_new_year_checkin_info = "game_new_year_checkin_info"; //新年签到信息
        public const string game_new_year_checkin_reward = "game_new_year_checkin_reward"; //领取新年签到奖励
        /// <summary>
        /// From here the group switches from snake_case to camelCase after game_, so
        /// game_enterCNYDefend and the values after it must keep their exact casing.
        /// </summary>
        public const string game_enterCNYDefend = "game_enterCNYDefend"; //进入讨年兽
        public const string game_hitNian = "game_hitNian"; //讨年兽发炮
        public const string game_getFirecracker = "game_getFirecracker"; //获取鞭炮信息
        public const string game_getCNYRank = "game_getCNYRank"; //获取讨年兽击打排行
        public const string game_getCNYSingleDamageRank = "game_getCNYSingleDamageRank"; //获取讨年兽单次击打排行
        public const string game_buyFirecrackerByConch = "game_buyFirecrackerByConch"; //兑换鞭炮
        /// <summary>
        /// golden_feng_huang_dead has no game_ prefix, like golden_dragon_dead declared earlier.
        /// </summary>
        public const string golden_feng_huang_dead = "golden_feng_huang_dead"; //金凤凰死亡

        public const string game_verify_client = "game_verify_client";//校验客户端版本

        //回流活动
        public const string come_back_get_dynamic_data = "come_back_get_dynamic_data";//请求动态信息
        public const string come_back_get_day_reward = "come_back_get_day_reward";//达天领取奖励


        //聚宝斗金
        public const string fortune_king_get_total_info = "fortune_king_get_total_info";//获取聚宝斗金活动总信息
        public const string fortune_king_get_recent_slot_record = "fortune_king_get_recent_slot_record";//获取聚宝斗金最近拉杆记录
        public const string fortune_king_slot_once = "fortune_king_slot_once";//获取聚宝斗金最近拉杆记录
        public const string fortune_king_fortune_king_interface = "fortune_king_fortune_king_interface";//获取聚宝斗金滚动通知

        //鱼图鉴(-2023.08.29)
        //消息模块
        public const string game_fishTravel = "game_fishTravel";        // 获取鱼在看消息列表
        public const string game_envyOthers = "game_envyOthers";        // 获取他人鱼图鉴信息
        public const string game_fishAlbums = "game_fishAlbums";        // 获取鱼图鉴卡册
        /// <summary>
        /// game_fishTravelTen starts with game_fishTravel. A prefix test on game_fishTravel
        /// therefore matches it, game_fishTravel itself and game_fishTravelCompose from the
        /// backpack group.
        /// </summary>
        public const string game_fishTravelTen = "game_fishTravelTen";        // 获取0点图鉴,给UserServer用
        //消息模块
        public const string game_corsair_hunting = "game_attack_pirate"; // 看的司令模块消息
        /// <summary>
        /// The identifiers here say corsair, but the values say pirate, and the word order changes
        /// too. For example, game_corsair_hunting maps to game_attack_pirate.
        /// </summary>
        public const string game_corsair_map = "game_get_pirate_mission"; // 司令出行信息
        public const string game_corsair_move = "game_pirate_move"; // 司令出行
        public const string game_corsair_notify_daily_reward = "game_notify_pirate_daily_reward"; // 通知领取司令每日凭证奖励
        public const string game_corsair_get_daily_reward = "game_get_pirate_daily_reward"; // 领取司令每日凭证奖励
        /// <summary>
        /// The two notify values start with game_notify_pirate_, so a test on that prefix separates
        /// them from the other four pirate values.
        /// </summary>
        public const string game_corsair_notify_info = "game_notify_pirate_info"; // 更新消息

        //新手特权
        public const string game_pop_tu_cao = "game_pop_tu_cao";        //提交弹窗吐槽
        /// <summary>
        /// game_tu_cao is a suffix of game_pop_tu_cao but not a prefix of it, so a StartsWith test
        /// on game_tu_cao matches only itself of these two.
        /// </summary>
        public const string game_tu_cao = "game_tu_cao";        //提交吐槽

        //BOSS来袭
        public const string fortune_boss_update = "fortune_boss_update";        //不痛开始未击杀的Boss鱼祖到消息

        //神牛滑屏
        public const string shenniu_update = "shenniu_boss_update";        //神牛开启倒计时

        //神器
        public const string game_get_artifact_upgrade_conf = "game_get_artifact_upgrade_conf"; //  获取神器升级配置
        public const string game_get_artifact_info = "game_get_artifact_info"; //   获取神器升级情况
        /// <summary>
        /// The artifact values begin with game_get_artifact_, except game_use_artifact, which uses
        /// a different verb.
        /// </summary>
        public const string game_use_artifact = "game_use_artifact"; //   升级神器属性

        //神炮
        public const string game_get_magicbox_info = "game_get_magicbox_info"; //   获取宝箱情况
        /// <summary>
        /// The info and rewards values share game_get_magicbox_, while game_magicbox_slot has no
        /// get_.
        /// </summary>
        public const string game_get_magicbox_rewards = "game_get_magicbox_rewards"; //   获取宝箱情况
        public const string game_magicbox_slot = "game_magicbox_slot"; //   老虎机
        //春节成就
        public const string game_get_achievement_info = "game_get_achievement_info"; //   获取成就信息
        public const string game_get_achievement_reward = "game_get_achievement_reward"; //   领取成就奖励
        /// <summary>
        /// The identifier ends in unlock, but the value ends in detail, so only
        /// game_get_achievement_detail takes part in string comparison.
        /// </summary>
        public const string game_get_achievement_unlock = "game_get_achievement_detail"; //   解锁真容o
        public const string game_achievement_open = "game_achievement_open"; //   解锁真容o
        //夏活大富翁
        public const string game_weapon_privilege = "game_weapon_privilege"; //   使用权杖
        public const string game_notify_monopoly_info = "game_notify_monopoly_info"; //   大富翁通知回合数更新
        public const string game_monopoly_move = "game_monopoly_move"; //   大富翁移动
        /// <summary>
        /// game_monopoly_move and game_monopoly_map differ only after game_monopoly_m.
        /// game_notify_monopoly_info puts notify before monopoly.
        /// </summary>
        public const string game_monopoly_map = "game_monopoly_map"; //   大富翁移动
        public const string game_monopoly_task_notify = "game_monopoly_task_notify"; //   任务刷新
        public const string game_monopoly_task_get = "game_monopoly_task_get"; //   领取任务
        //红警召唤76炮
        public const string game_flap_your_face = "game_flap_your_face"; //   甩脸
        //小管炮权益修改
        public const string game_peal_present_res_info = "game_peal_present_res_info"; //   请求小管炮信息
        /// <summary>
        /// game_notify_peal_task_info puts notify ahead of peal. A test on game_peal_present_
        /// therefore matches the other five values in this group but not this one.
        /// </summary>
        public const string game_notify_peal_task_info = "game_notify_peal_task_info"; //   通知小管炮任务信息，关卡切换通知
        public const string game_peal_present_reward = "game_peal_present_reward"; //   小管炮任务完成领取奖励（废弃）
        public const string game_peal_present_open_check = "game_peal_present_open_check"; //   小管炮显示检查
        public const string game_peal_present_discount_gift_info = "game_peal_present_discount_gift_info";//   小管炮请求折扣宝箱数据
        public const string game_peal_present_free_discount_rewards = "game_peal_present_free_discount_rewards";//免费领取折扣宝箱礼物
        //炮弹加成权益
        public const string game_get_privilege_add_ratio_info = "game_get_privilege_add_ratio_info";//购买炮弹加成
        //自动打炮权益修改
        public const string game_update_auto_fire_end_ts = "game_update_auto_fire_end_ts";//自动打炮过期时间修改
        //弹力球query接口
        public const string game_get_pinball_info = "game_get_pinball_info";//获取顶针球信息
        /// <summary>
        /// A test on game_get_pinball_ matches the info and path values here as well as both
        /// game_get_pinball_v1_ values. Only whole-value comparison keeps the four apart.
        /// </summary>
        public const string game_get_pinball_path = "game_get_pinball_path";//打弹力球
        public const string game_get_pinball_v1_info = "game_get_pinball_v1_info";
        public const string game_get_pinball_v1_path = "game_get_pinball_v1_path";
        /// <summary>
        /// The last two v1 values start with game_pinball_v1_, without get_, unlike the two above.
        /// </summary>
        public const string game_pinball_v1_buy_result = "game_pinball_v1_buy_result";
        public const string game_pinball_v1_refresh_nofree_game = "game_pinball_v1_refresh_nofree_game";
        //在线礼包
        public const string game_room_user_online_gift_info = "game_room_user_online_gift_info";////请求在线在线礼包信息


        //在线礼包
        public const string new_user_get_online_gift_reward = "new_user_get_online_gift_reward"; //领取在线礼包信息

        // 推送礼包接口
        public const string push_gift_info = "push_gift_info"; //请求推送礼包信息
        /// <summary>
        /// push_gift_info and get_push_gift_reward put get_ in different places, so they share no
        /// prefix.
        /// </summary>
        public const string get_push_gift_reward = "get_push_gift_reward"; //领取推送礼包
        //通用礼包商品接口
        public const string game_u3d_prod_list = "game_u3d_prod_list";//u3d-商品列表
        //进一步引导
        public const string game_commit_user_guide_mission = "game_commit_user_guide_mission";// 进一步引导-完成任务
        //结束所有引导
        public const string game_new_user_guide_finish = "game_new_user_guide_finish";// 结束引导
        //请求服务端是否更新数据随机
        public const string game_user_online_data = "game_user_online_data";// 请求是否更新服务端数据随机
    }

    /// <summary>
    /// Holds event-name constants for login, account binding, sharing, identity checks and screen
    /// changes, mostly with MSG_ on the identifier. The values follow no single naming scheme: some
    /// are readable phrases and some are short codes, so each must be copied exactly.
    /// </summary>
    public class SdkEvents
    {
        // regist and login
        public const string MSG_LOGIN_SUCCESS = "login_success_ret";
        /// <summary>
        /// MSG_LOGOUT maps to login_out_ret, so a prefix test on login_ matches it along with the
        /// login success, failure and cancel values.
        /// </summary>
        public const string MSG_LOGIN_FAILED = "login_failed_ret";
        public const string MSG_LOGIN_CANCEL = "login_cancel_ret";
        public const string MSG_BUY_CANCEL = "buy_cancel_ret";
        public const string MSG_LOGOUT = "login_out_ret";
        public const string MSG_LIGHT_LOGIN = "light_login_ret";
        /// <summary>
        /// The two game login type values share get_game_login_type_ and differ only in success or
        /// failed before _ret.
        /// </summary>
        public const string MSG_GET_GAME_LOGIN_TYPE_SUCCESS = "get_game_login_type_success_ret";
        public const string MSG_GET_GAME_LOGIN_TYPE_FAILED = "get_game_login_type_failed_ret";
        public const string MSG_THIRD_EXTEND_SUCCESS = "third_extend_success_ret";
        public const string MSG_THIRD_EXTEND_FAILED = "third_extend_failed_ret";
        public const string MSG_CONSUME_USERID_ERROR_RET = "consume_userid_error_ret";
        /// <summary>
        /// The two values differ only in their final letter after the shared fisin_sendvc_. The
        /// reset, bind and rebind pairs below follow the same pattern.
        /// </summary>
        public const string MSG_V6_SEND_SMSCODE_SUCCESS = "fisin_sendvc_s";
        public const string MSG_V6_SEND_SMSCODE_FAILED = "fisin_sendvc_f";
        // sns login
        public const string MSG_GET_SNS_INFO_SUCCESS = "get_sns_info_succ";
        public const string MSG_GET_SNS_INFO_FAILED = "get_sns_info_fial";
        /// <summary>
        /// The bind values start with bind_sns_id_, a separate prefix from the get_sns_info_ pair
        /// above.
        /// </summary>
        public const string MSG_BIND_SNS_INFO_SUCCESS = "bind_sns_id_succ";
        public const string MSG_BIND_SNS_INFO_FAILED = "bind_sns_id_fail";
        // reset and bind
        public const string MSG_RESET_LOGIN_PASSWORD_SUCESS = "fisin_czmm_s";
        /// <summary>
        /// Each of these three pairs shares a prefix ending in an underscore and differs only in
        /// its last letter. fisin_bd_pho_ and fisin_rebd_pho_ are different prefixes, so a rebind
        /// value never matches a bind test.
        /// </summary>
        public const string MSG_RESET_LOGIN_PASSWORD_FAILED = "fisin_czmm_f";
        public const string MSG_BIND_PHONE_LOGIN_SUCESS = "fisin_bd_pho_s";
        public const string MSG_BIND_PHONE_LOGIN_FAILED = "fisin_bd_pho_f";
        public const string MSG_REBIND_PHONE_LOGIN_SUCESS = "fisin_rebd_pho_s";
        public const string MSG_REBIND_PHONE_LOGIN_FAILED = "fisin_rebd_pho_f";
        // get local account
        public const string MSG_GET_LOCAL_ACCOUNT_LIST = "fisin_showla";
        // share
        public const string MSG_SHARE_SUCCESS_IOS = "fisin_fenxiang_s";
        /// <summary>
        /// Both exit values end in _exit_in_sdk, so a suffix test on that ending matches both.
        /// </summary>
        public const string MSG_USER_CLICK_EXIT_IN_SDK = "user_click_exit_in_sdk";
        public const string MSG_USER_CLICK_TALNOTIA_EXIT_IN_SDK = "user_click_talnotia_exit_in_sdk";
        //nagetive reg
        public const string MSG_NG_SUCCESS = "fisin_ng_s";
        /// <summary>
        /// The three values share fisin_ng_ and differ only in their last letter, one each for
        /// success, failure and cancel.
        /// </summary>
        public const string MSG_NG_FAILED = "fisin_ng_f";
        public const string MSG_NG_CANCELED = "fisin_ng_c";
        /// <summary>
        /// fisin_txdl is a prefix of both the auth value and the failed value, so only whole-value
        /// comparison separates them.
        /// </summary>
        public const string MSG_WX_LOGIN = "fisin_sfdl";
        public const string MSG_WX_LOGIN_AUTH = "fisin_txdlauth";
        public const string MSG_WX_LOGIN_FAILED = "fisin_txdl_failed";
        // login apple
        public const string MSG_APPLE_LOGIN_SUCCESS = "apple_login_success";
        public const string MSG_APPLE_LOGIN_FAILED = "apple_login_failed";

        public const string MSG_UPDATE_SERVER = "update_server";//设置game server 地址

        // shanyan quick login
        public const string MSG_SHANYAN_SHOW_FAILED = "shanyan_show_failed";
        /// <summary>
        /// The show failed and show fast values both continue with show_f after the shared prefix,
        /// so only whole-value comparison tells them apart.
        /// </summary>
        public const string MSG_SHANYAN_LOGIN_CANCEL = "shanyan_login_cancel";
        public const string MSG_SHANYAN_LOGIN_FAILED = "shanyan_login_failed";
        public const string MSG_SHANYAN_LOGIN_TOKEN = "shanyan_login_token";
        public const string MSG_SHANYAN_SHOW_FAST = "shanyan_show_fast";
        public const string MSG_SHANYAN_SHOW_CODE = "shanyan_show_code";
        public const string MSG_SHANYAN_PREGET_COMPLETE = "shanyan_preget_complete";

        /// <summary>
        /// MSG_GET_SHARE_INFO and MSG_GET_SHARE_REWARD both start with get_share_info_, so the
        /// reward value matches a test on that prefix.
        /// </summary>
        public const string MSG_GET_SHARE_INFO = "get_share_info_get";
        public const string MSG_GET_SHARE_REWARD = "get_share_info_share_complete_reward";

        public const string MSG_WECHAT_SHARE_SUCCESS = "weixin_share_success_ret";
        public const string MSG_WECHAT_SHARE_FAILED = "weixin_share_failed_ret";

        /// <summary>
        /// The invite value uses friends_, while the in-table variant uses table_call2_, the same
        /// prefix as table-side discount values in Messages.
        /// </summary>
        public const string MSG_INVITE_FRIENDS = "friends_inviteReward";
        public const string MSG_INVITE_FRIENDS_IN_TABLE = "table_call2_inviteReward";

        /// <summary>
        /// The check and do identity values both end in _useridentify_success.
        /// </summary>
        public const string CHECK_USERIDENTIFY_SUCCESS = "check_useridentify_success";
        public const string DO_USERIDENTIFY_SUCCESS = "do_useridentify_success";

        /// <summary>
        /// native_screen_size_changed has no MSG_ prefix on its identifier, like the two identity
        /// values above.
        /// </summary>
        public const string NATIVE_SCREEN_SIZE_CHANGED = "native_screen_size_changed";

    }
}
