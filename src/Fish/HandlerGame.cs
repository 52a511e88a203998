/*
 * Turns table-level server messages into changes to Game, Me, Weapon and Bag state, then raises
 * EventCenter events for the UI. table_info runs Game.Init, and the handlers that need
 * Game.players return early while it is null. View work is skipped when GameView.inst is null. Own
 * shots follow a loop: the internal bullet-hit event sends CatchVerify, and the server's
 * catch_success or catch_boss reply calls BookCatch to credit this player. Another player's shot
 * only spawns a bullet from the broadcast.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    // 牌桌: 进桌, 玩家进出, 开炮, 捕获, 炮台
    public class HandlerGame
    {
        public static void Register()
        {
            NetCenter.Listen("table_info", OnTableInfo);
            NetCenter.Listen("sit", OnSit);
            NetCenter.Listen("leave", OnLeave);
            NetCenter.Listen("game_fish_sync", OnFishSync);
            NetCenter.Listen("add_group", OnAddGroup);
            NetCenter.Listen("killedFishes", OnKilledFishes);
            // The warning effect plays only while a GameEffect instance exists.
            NetCenter.Listen("boss_warning", obj => { if (GameEffect.inst != null) GameEffect.inst.BossComing(); });
            NetCenter.Listen("gchg", OnGchg);
            NetCenter.Listen("fire_response", OnFireResponse);
            NetCenter.Listen("fire_broadcast", OnFireBroadcast);
            NetCenter.Listen("catch_success", OnCatchSuccess);
            NetCenter.Listen("catch_boss", OnCatchBoss);
            NetCenter.Listen("table_chat", OnTableChat);
            NetCenter.Listen("table_smile", OnTableSmile);
            NetCenter.Listen("bkrpt", OnBankrupt);
            // Two message names share one handler.
            NetCenter.Listen("chgGunCrg", OnChangeGun);
            NetCenter.Listen("game_chgGunCrg", OnChangeGun);
            NetCenter.Listen("gup", OnWeaponUpgrade);
            NetCenter.Listen("wpForge", OnWeaponForge);
            NetCenter.Listen("lvup", OnLevelUp);
            NetCenter.Listen("game_vip_level_up", OnVipLevelUp);
            NetCenter.Listen("lottery_task", OnLotteryTask);
            NetCenter.Listen("game_update_lottery_types", obj => Activity.inst.lotteryType = ((MsgLotteryTypes)obj).lotteryType);
            NetCenter.Listen("miniGame_info", obj => MiniGame.Inst.SetMiniGameInfo((MsgMiniGameInfo)obj));
            NetCenter.Listen("mini_game_start", OnMiniGameStart);
            NetCenter.Listen("miniGame_draw", OnMiniGameDraw);
            NetCenter.Listen("miniGame_spin", OnMiniGameSpin);
            // 子弹打中鱼: 自己的子弹向服务器校验
            EventCenter.Listen("inner_bullet_hit_fish", OnEvtBulletHitFish);
            // 鱼游进屏幕: 特殊鱼的出场特效(GameEffectFish 按鱼种挑选)
            EventCenter.Listen("inner_fish_in_screen", (object[] arr) => EventCenter.Trigger("special_fish_coming", arr));
        }

        static void OnTableInfo(object obj)
        {
            var msg = (MsgTableInfo)obj;
            // The clock is set, then Game.Init runs, and only then is "table_info" raised, so
            // listeners see an initialised game.
            Utils.SetServerTime(msg.nowServerTime, msg.tStartTime);
            Game.Init(msg);
            EventCenter.Trigger("table_info");
        }

        static void OnSit(object obj)
        {
            // A sit that arrives before table_info is dropped.
            if (Game.players == null)
                return;
            var player = Game.players.PlayerEnter((MsgSit)obj);
            EventCenter.Trigger("player_enter", player);
        }

        static void OnLeave(object obj)
        {
            var msg = (MsgLeave)obj;
            // A leave for an unknown user is ignored, so it raises no "player_leave".
            if (Game.players == null || Game.players.Get(msg.userId) == null)
                return;
            Game.players.PlayerLeave(msg);
            EventCenter.Trigger("player_leave", msg.userId, msg.seatId);
            // 自己离桌: 回大厅(大厅的 CheckAutoQuickStart 按 Logic.enterRoomId 进新房间)
            if (msg.userId == Me.userId)
            {
                // Game state is released before the lobby scene loads.
                Game.Release();
                SceneLoading.LoadScene("lobby", "lobby");
            }
        }

        static void OnFishSync(object obj)
        {
            var msg = (MsgFishSync)obj;
            // Model and view are synced separately, because either may be absent.
            if (Game.fishManager != null)
                Game.fishManager.SyncFish(msg);
            if (GameView.inst != null)
                GameView.inst.SyncFish(msg);
        }

        // 新鱼组: 按鱼线加入鱼群
        static void OnAddGroup(object obj)
        {
            // Without a fish manager, new groups are dropped.
            if (Game.fishManager == null)
                return;
            foreach (var group in ((MsgAddGroup)obj).groups)
                Game.fishManager.Cache(group.grpId, group.fStartId, group.enT, null, 0);
        }

        static void OnKilledFishes(object obj)
        {
            // Fishes the server reports as removed die with the path-end reason, not as catches.
            if (GameView.inst == null)
                return;
            foreach (int fishId in ((MsgKilledFishes)obj).fishes)
                GameView.inst.FishDie(fishId, (int)FishDieReason.ReachPathEnd);
        }

        // 换倍率
        static void OnGchg(object obj)
        {
            var msg = (MsgGchg)obj;
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            // A non-zero reason or an unknown seat changes nothing. The trailing false goes to
            // listeners as is.
            if (msg.reason != 0 || player == null)
                return;
            player.curWeapon.Change(msg.gLv);
            EventCenter.Trigger("multiple_changed", msg.seatId, player.curWeapon.multiple, false);
        }

        static void OnFireResponse(object obj)
        {
            var msg = (MsgFireResponse)obj;
            // Only a successful fire with a positive total overwrites gold; zero leaves gold
            // unchanged.
            if (msg.reason == 0 && msg.totalGold > 0)
                Me.SetGold(msg.totalGold);
        }

        // 别人的子弹
        static void OnFireBroadcast(object obj)
        {
            var msg = (MsgFireBroadcast)obj;
            // Broadcasts for this client's own seat, or outside play, are skipped.
            if (!Game.playing || msg.seatId == Game.seatId)
                return;
            var player = Game.players.Get(msg.seatId);
            if (player != null)
                Game.bulletManager.Cache(msg.seatId, msg.bulletId, false, player.curWeapon, 0, Position.Percent2ValueUI(msg.x, msg.y));
        }

        static void OnCatchSuccess(object obj)
        {
            var msg = (MsgCatchSuccess)obj;
            // Only this seat's catches are credited. The event fires for every seat and carries an
            // is-me flag.
            if (msg.seatId == Game.seatId)
                BookCatch(msg.items, msg.boxId);
            EventCenter.Trigger("catch_success", CatchWay.fire, msg.seatId, msg.bulletId, msg.fishId, msg.items, msg.weaponId, msg.seatId == Game.seatId, msg.boxId);
            if (GameView.inst != null)
                GameView.inst.FishDie(msg.fishId, CatchWay.fire, msg.seatId, msg.items, msg.dirx, msg.diry);
        }

        static void OnCatchBoss(object obj)
        {
            var msg = (MsgCatchBoss)obj;
            if (msg.seatId == Game.seatId)
                BookCatch(msg.items, msg.boxId);
            // The bullet id is passed as 0, and the boss round data goes to listeners.
            EventCenter.Trigger("catch_boss", CatchWay.fire, msg.seatId, 0, msg.fId, msg.items, msg.weaponId, msg.rounds, msg.gain, msg.isCarrierBall, msg.awake_round, msg.max_rounds, msg.boxId);
            if (GameView.inst != null)
                GameView.inst.FishDie(msg.fId, CatchWay.fire, msg.seatId, msg.items);
        }

        // 自己捕获所得记入账上: 金币钻石记入 Me, 道具记入背包(HandlerPlayerProperty 每秒按它们同步, 画面上的数量在特效
        // 飞到座位后才加); 宝箱记下, 特效结束时领取(GameEffectSettleBox)
        internal static void BookCatch(List<MsgCommonItem> items, int boxId)
        {
            // Records the box, then builds one change message. Chip, coupon, charm and conch are
            // set to -1, and diamond starts from the current count so catches add onto it. Coins
            // go straight to Me.SetGold one item at a time. For other items the bag count plus the
            // catch is stored; for example, 3 in the bag and 2 caught stores 5.
            GameEffectSettleBox.AddSettleBox(boxId);
            var chg = new MsgChg { userId = Me.userId, ud = new MsgChg.Ud { chip = -1, diamond = Me.HandlerGetDiamond(), coupon = -1, charm = -1, conch = -1 } };
            foreach (var item in items)
                if (item.itemId == ItemId.COIN)
                    Me.SetGold(Me.HandlerGetGold() + item.itemCount);
                else if (item.itemId == ItemId.DIAMOND)
                    chg.ud.diamond += item.itemCount;
                else
                    chg.itm[item.itemId] = (Bag.inst.GetItemInfoById(item.itemId)?.count ?? 0) + item.itemCount;
            // The same change is applied to Me first and then to Bag.
            Me.ChangeData(chg);
            Bag.inst.ChangeData(chg);
        }

        static void OnEvtBulletHitFish(params object[] arr)
        {
            // Single mode and non-playing states send no verification.
            if (Game.isSingleMode || !Game.playing)
                return;
            int seatId = (int)arr[0];
            // Only this seat's bullets are verified.
            if (seatId != Game.seatId)
                return;
            int bulletId = (int)arr[1];
            Vector2 dir = (Vector2)arr[3];
            // The bullet is taken off the fired list before the request. arr[2] goes unchanged as
            // the third CatchVerify argument.
            Game.bulletManager.RemoveFired(seatId, bulletId);
            NetSender.CatchVerify(bulletId, Game.players.me.curWeapon.weaponId, (int)arr[2], dir.x, dir.y);
        }

        static void OnTableChat(object obj)
        {
            EventCenter.Trigger("table_chat", obj);
        }

        static void OnTableSmile(object obj)
        {
            var msg = (MsgTableSmile)obj;
            // Failed smiles raise nothing.
            if (msg.code == 0)
                EventCenter.Trigger("table_smile", msg.seatId, msg.toSeatId, msg.smileId);
        }

        static void OnBankrupt(object obj)
        {
            EventCenter.Trigger("bankrupt", ((MsgBankRupt)obj).seatId);
        }

        static void OnChangeGun(object obj)
        {
            var msg = (MsgChangeGun)obj;
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            // The cannon is recorded only for a seated player, but "weapon_changed" fires for the
            // seat either way.
            if (player != null)
                player.cannonId = msg.crgId;
            // Only this user's change updates Weapon.inst and the equipment view.
            if (msg.userId == Me.userId)
            {
                Weapon.inst.gunCrgId = msg.crgId;
                EventCenter.Trigger("weapon_changed_view", msg.crgId);
            }
            EventCenter.Trigger("weapon_changed", msg.seatId);
        }

        static void OnWeaponUpgrade(object obj)
        {
            var msg = (MsgWeaponUpgrade)obj;
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            if (msg.reason != 0 || player == null)
                return;
            // 升级后的炮: 解锁并换上
            if (msg.seatId == Game.seatId)
                Me.weaponId = msg.gLv;
            // Both the max and current weapon move to the new level, so the upgraded cannon is
            // unlocked and equipped together.
            player.maxWeapon.Change(msg.gLv);
            player.curWeapon.Change(msg.gLv);
            EventCenter.Trigger("multiple_changed", msg.seatId, player.curWeapon.multiple, false);
            // A missing gain reports 0 chips.
            EventCenter.Trigger("weapon_upgrade", msg.seatId, msg.gLv, msg.gain == null ? 0 : msg.gain.chip);
        }

        static void OnWeaponForge(object obj)
        {
            EventCenter.Trigger("weapon_forge", obj);
        }

        static void OnLevelUp(object obj)
        {
            var msg = (MsgLevelUp)obj;
            // Level-ups of other users are ignored.
            if (msg.userId != Me.userId)
                return;
            Me.level = msg.uLv;
            EventCenter.Trigger("lvup_old", msg.uLv, msg.gain.chip, msg.gain.dmd, msg.gain.items);
        }

        // VIP 升级: 自己的 VIP 等级变了, 狂暴按钮按它换图标(桌上各人的 vipLv 由 PlayerInfoDock 记下)
        static void OnVipLevelUp(object obj)
        {
            var result = (JObject)((JObject)obj)["result"];
            // Parsed from raw JSON. Other users' VIP changes are ignored.
            if ((long)result["userId"] != Me.userId)
                return;
            Me.vipLevel = (int)result["vipLevel"];
            EventCenter.Trigger("evt_vip_info_change");
        }

        static void OnLotteryTask(object obj)
        {
            var msg = (MsgLotteryTask)obj;
            // Failed or empty results raise no event, so the event's reason is always 0.
            if (msg.reason != 0 || msg.reward == null)
                return;
            EventCenter.Trigger("lottery_result", msg.reason, msg.reward, msg.userId);
        }

        static void OnMiniGameStart(object obj)
        {
            var msg = (MsgMiniGameStart)obj;
            // MiniGame state is updated before the event, so listeners can read it.
            MiniGame.Inst.MiniGameStart(msg);
            EventCenter.Trigger("start_mini_game", msg.seatId, msg.cardId);
        }

        static void OnMiniGameDraw(object obj)
        {
            var msg = (MsgMiniGameDraw)obj;
            EventCenter.Trigger("mini_game_draw", msg.reason, msg.seatId, msg.loc, msg.win, msg.totalWin, msg.reward);
            // When isEnd is non-zero, the end event follows the draw event for the same message.
            if (msg.isEnd != 0)
                EventCenter.Trigger("mini_game_end", msg.win, msg.seatId);
        }

        static void OnMiniGameSpin(object obj)
        {
            var msg = (MsgMiniGameSpin)obj;
            EventCenter.Trigger("mini_spin_over", msg.reward, msg.win, msg.totalWin);
        }
    }
}
