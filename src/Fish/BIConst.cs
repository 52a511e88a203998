/*
 * Declares a flat table of integer codes for tracked events, grouped by their comments into
 * numeric ranges: 314xxx for the AppsFlyer report and CDN downloads, 150xxx for entering, betting
 * and levelling in slots, 120xxx for scene entry, login and connection stages, shop pop-ups and
 * tabs, lobby clicks, rating prompts, sync checks and frame-rate changes, and 123xxx for the steps
 * of the forced tutorial. Nothing here computes or keeps state; the class only names numbers.
 * Within a range the codes mostly rise with the flow they describe but leave gaps, such as the
 * jump from 123009 to 123110, so they cannot be treated as a dense sequence.
 */
namespace Fish
{
    /// <summary>
    /// Every member is a public const int, so C# copies each value into the code that reads it at
    /// compile time; changing a number here reaches other assemblies only after they are rebuilt.
    /// The class has no instance state and no methods, so members are read as BIEvents.NAME. The
    /// codes are plain integers, so the type system does not stop a value from one range being
    /// passed where a code from another range is expected.
    /// </summary>
    public class BIEvents
    {

        //appsflyer事件
        public const int AF_REPORT = 314314;
        
        // CDN开始下载
        public const int CDN_DOWNLOAD_START = 314001;
        // CDN下载成功
        public const int CDN_DOWNLOAD_SUCCESS = 314002;
        // CDN下载失败
        public const int CDN_DOWNLOAD_FAILED =314003;

        // 进入slots的事件
        public const int ENTER_SLOTS_GAME = 150001;
        // 退出slots的事件
        public const int LEAVE_SLOTS_GAME = 150002;
        // slots 1倍押注
        public const int SLOTS_SPIN_1 = 150003;
        // slots 10倍押注
        public const int SLOTS_SPIN_10 = 150004;
        // slots 30倍押注
        public const int SLOTS_SPIN_30 = 150005;
        // slots 50倍押注
        public const int SLOTS_SPIN_50 = 150006;
        // slots 等级1
        public const int SLOTS_LEVLE_1 = 150007;
        // slots 等级5
        public const int SLOTS_LEVLE_5 = 150008;
        // slots 等级10
        public const int SLOTS_LEVLE_10 = 150009;
        // slots 等级15
        public const int SLOTS_LEVLE_15 = 150010;
        // slots 等级20
        public const int SLOTS_LEVLE_20 = 150011;


        // 进入强更新界面的事件
        public const int ENTER_BOOT_SCENE = 120001;
        // 进入登录界面的事件
        public const int ENTER_LOGIN_SCENE = 120002;
        // 进入大厅的事件
        public const int ENTER_LOBBY_SCENE = 120003;
        // 进入房间的事件
        public const int ENTER_GAME_SCENE = 120004;
        // 开始SDK登陆
        public const int SDK_LOGIN_BEGIN = 120011;
        // SDK登录成功
        public const int SDK_LOGIN_SUCCESS = 120012;
        // SDK登陆失败
        public const int SDK_LOGIN_FAILED = 120013;
        // 开始获取连接信息
        public const int GET_CONN_BEGIN = 120021;
        // 获取连接信息成功
        public const int GET_CONN_SUCCESS = 120022;
        // 获取连接信息失败
        public const int GET_CONN_FAILED = 120023;
        // 开始TCP连接
        public const int TCP_CONN_BEGIN = 120031;
        // TCP连接成功
        public const int TCP_CONN_SUCCESS = 120032;
        // TCP连接失败
        public const int TCP_CONN_FAILED = 120033;
        // 开始发送BindUser
        public const int SEND_BIND_USER = 120041;
        // 收到BindUserAck
        public const int RECV_USER_INFO = 120042;
        // 开始请求房间列表
        public const int RECV_ROOM_LIST = 120043;

        // CDN开始下载大厅资源
        public const int CDN_LOBBY_BEGIN = 120051;
        // CDN下载大厅资源完成
        public const int CDN_LOBBY_END = 120052;
        // CDN开始下载活动资源
        public const int CDN_ACTIVITY_BEGIN = 120053;
        // CDN下载活动资源完成
        public const int CDN_ACTIVITY_END = 120054;
        // CDN开始下载游戏资源
        public const int CDN_GAME_BEGIN = 120055;
        // CDN下载游戏资源完成
        public const int CDN_GAME_END = 120056;

        // 用户开炮
        public const int GAME_FIRE = 120061;

        // 弹出Shop的事件-大厅
        public const int POP_SHOP_LOBBY = 120071;
        // 弹出Shop的事件-游戏房间
        public const int POP_SHOP_GAME = 120072;
        // 弹出Shop的事件-VIP礼包
        public const int POP_SHOP_VIP = 120073;
        // 弹出Shop的事件-决战鲨鱼商店
        public const int POP_SHOP_HUNT_SHARK = 120074;
        // 弹出Shop的事件-成长礼包界面
        public const int POP_SHOP_GROWTH_GIFT = 120075;
        // 弹出Shop的事件-救济界面
        public const int POP_SHOP_DOLE = 120076;
        // 弹出Shop的事件-破产界面
        public const int POP_SHOP_BANKRUPT = 120077;
        // 弹出Shop的事件-使用钻石购买弹框
        public const int POP_SHOP_USE_DIAMOND = 120078;
        // 弹出Shop的事件-幸运一击
        public const int POP_SHOP_LUCKY_STRIKE = 120079;

        // 打开Shop的时候选择了金币的页签
        public const int SHOP_TAB_GOLD = 120081;
        // 打开Shop的时候选择了钻石的页签
        public const int SHOP_TAB_DIAMOND = 120082;
        // 打开Shop的时候选择了点券的页签
        public const int SHOP_TAB_COUPON = 120083;
        // 打开Shop的时候选择了礼包的页签
        public const int SHOP_TAB_GIFT = 120084;

        // 大厅点击了勋章
        public const int CLICK_LOBBY_UI_MEDAL = 120091;
        // 大厅点击了活动
        public const int CLICK_LOBBY_UI_ACTIVITY = 120092;
        // 大厅点击了背包
        public const int CLICK_LOBBY_UI_BAGGAGE = 120093;
        // 大厅点击了弹药
        public const int CLICK_LOBBY_UI_BATTERY = 120094;

        // 打开了好评弹框
        public const int RATING_POPUP = 120101;
        // 点击了去写好评
        public const int RATING_PRAISE = 120102;
        // 点击了去反馈
        public const int RATING_SUGGEST = 120103;

        // 验证client时间
        public const int SYNC_TIME_DIFF = 120201;
        // 验证client渔列表/处理跳不同鱼阵问题
        public const int SYNC_FISH_DIFF = 120202;

        // 鱼UI分享Boss为宝
        public const int CLICK_BOSS_SHARE = 120203;
        // 点击珊瑚入口
        public const int CLICK_PEARL_ICON = 120211;
        // 点击大富豪入口
        public const int CLICK_MONOPOLY_ICON = 120212;
        // 点击战船入口
        public const int CLICK_WARCRAFT_ICON = 120213;

        //点击更改游戏应用固定帧率上下限
        public const int GRAPHIC_FPS = 120220;

        //强制引导进入引导房间
        public const int FORCE_GUIDE_ENTER_GUIDE_SCENE = 123000;
        //强制引导送鱼
        public const int FORCE_GUIDE_SHOW_GUIDE_GIFT = 123001;
        //强制引导领取送鱼
        public const int FORCE_GUIDE_CLICK_GIFT = 123002;

        //强制引导火力
        public const int FORCE_GUIDE_SHOW_BATTERY_POS = 123003;
        // 强制引导武器
        public const int FORCE_GUIDE_GUIDE_WEAPON = 123004;
        // 强制引导开炮1
        public const int FORCE_GUIDE_SHOW_GUIDE_FIRE = 123005;
        // 强制引导开炮2
        public const int FORCE_GUIDE_GUIDE_FIRE = 123006;
        // 强制引导开火力1
        public const int FORCE_GUIDE_SHOW_UNCLOCK_WEAPON = 123007;
        // 火力解锁结束
        public const int FORCE_GUIDE_UNCLOCK_WEAPON_END = 123008;
        // 火炮自动升级界面
        public const int FORCE_GUIDE_SHOW_WEAPON_UPGRADE = 123009;
        // 点击火炮自动升级
        public const int FORCE_GUIDE_CLICK_WEAPON_UPGRADE = 123110;


        //强制引导锁小金鱼
        // 小金鱼进场
        public const int FORCE_GUIDE_GOLD_FISH_ENTER = 123111;
        //开始强制引导锁小金鱼
        public const int FORCE_GUIDE_GOLD_FISH_START_GUIDE = 123112;
        //强制引导先点击锁小金鱼
        public const int FORCE_GUIDE_GOLD_FISH_CLICK_LOCK = 123113;
        // 强制引导-点击引导按钮
        public const int FORCE_GUIDE_GOLD_FISH_CLICK_GUIDE = 123140;
        //小金鱼自动死亡
        public const int FORCE_GUIDE_GOLD_FISH_DIE = 123114;


        //强制引导锤子
        // 引导锤子来了
        public const int FORCE_GUIDE_HAMMER_ENTER = 123115;
        //强制引导锤子开炮
        public const int FORCE_GUIDE_HIT_HAMMER = 123116;
        // 强制引导冻结锤
        public const int FORCE_GUIDE_SHOW_FREEZE_HAMMER = 123117;
        // 强制引导点击冻结锤
        public const int FORCE_GUIDE_CLICK_FREEZE_HAMMER = 123118;
        //强制引导锁定锤
        public const int FORCE_GUIDE_SHOW_LOCK_HAMMER = 123119;
        // 强制引导点击锁定锤
        public const int FORCE_GUIDE_CLICK_LOCK_HAMMER = 123120;
        // 强制引导击中锤子
        public const int FORCE_GUIDE_CLICK_HAMMER = 123121;
        //强制引导锤子死亡
        public const int FORCE_GUIDE_HAMMER_DIE = 123122;
        // 引导锤子死亡奖励特效
        public const int FORCE_GUIDE_HAMMER_DIE_EFFECT = 123123;
        // 强制引导锤子龙门阵
        public const int FORCE_GUIDE_HAMMER_TURNTABLE = 123124;

        //强制引导龙龟
        //引导龙龟来了
        public const int FORCE_GUIDE_LONGGUI_COMING = 123125;
        // 引导龙龟进场
        public const int FORCE_GUIDE_LONGGUI_ENTER = 123126;
        //强制引导龙龟开炮
        public const int FORCE_GUIDE_HIT_LONGGUI = 123127;
        // 强制引导点击锁定龙龟
        public const int FORCE_GUIDE_CLICK_LOCK_AFTER_LONGGUI = 123128;
        // 强制引导击中龙龟
        public const int FORCE_GUIDE_CLICK_LONGGUI = 123129;
        //强制引导龙龟死亡
        public const int FORCE_GUIDE_LONGGUI_DIE = 123130;
        //强制引导龙龟演出
        public const int FORCE_GUIDE_LONGGUI_ROUND1 = 123131;
        /// <summary>
        /// The rest of the LONGGUI show rounds follow round one (123131) one code apart, so round n
        /// is 123130 + n; round 2 gives 123132 and round 5 gives 123135.
        /// </summary>
        public const int FORCE_GUIDE_LONGGUI_ROUND2 = 123132;
        public const int FORCE_GUIDE_LONGGUI_ROUND3 = 123133;
        public const int FORCE_GUIDE_LONGGUI_ROUND4 = 123134;
        public const int FORCE_GUIDE_LONGGUI_ROUND5 = 123135;
        /// <summary>
        /// The big-win step takes the next code after round five, so it sits just past the round
        /// block 123131 to 123135.
        /// </summary>
        public const int FORCE_GUIDE_LONGGUI_BIGWIN = 123136;

        //强制引导二次引导
        public const int FORCE_GUIDE_SHOW_GUIDE_EFFECT = 123137;
        /// <summary>
        /// Shown-finish and clicked-finish follow the guide-effect code 123137 in order, so the
        /// second-pass tutorial spans 123137 to 123139 before the skip-button codes begin.
        /// </summary>
        public const int FORCE_GUIDE_SHOW_GUIDE_FINISH = 123138;
        /// <summary>
        /// Kept as a separate code from the shown-finish one, so that showing the finish step and
        /// clicking it are recorded as different events.
        /// </summary>
        public const int FORCE_GUIDE_CLICK_GUIDE_FINISH = 123139;
        //强制引导结束
        public const int FORCE_GUIDE_CLICK_GUIDE_SKIPBTN = 123140;
        /// <summary>
        /// Follows the skip-button click code; at 123141 it is the highest value in the 123xxx
        /// tutorial range.
        /// </summary>
        public const int FORCE_GUIDE_CLICK_SKIPBTN_END = 123141;
    }

}
