/*
 * Gates room changes and shooting for the local player. Both enter methods require a connected
 * NetMonitor and check the target room's weapon and gold minimums. From outside a room they load
 * the game scene directly; from inside one they store the target in enterRoomId and ask the server
 * to leave. CanFire runs its checks before each shot and can offer SetMaxWeapon, which sends the
 * highest weapon the player can currently afford.
 */
using System;
using UnityEngine;

namespace Fish {
    public class Logic {
        /// <summary>
        /// Target of the pending transition, written by both enter methods; LeaveGame takes no room
        /// argument, so this static is the only place the target is kept here.
        /// </summary>
        public static int enterRoomId;

        /// <summary>
        /// Any failed check shows a two-second tip and returns without touching enterRoomId; roomId
        /// 0 skips the room requirements entirely.
        /// </summary>
        public static void EnterRoom(int roomId = 0, bool forceEnter = false) {
            //-- 检查连接状态
            if (!NetMonitor.Inst.CheckState()) { return; }

            //-- 计算转场条件
            if (roomId > 0) {
                var roomInfo = RoomList.inst.GetRoomInfo(roomId);
                // Weapon ids are compared numerically with the room minimum, but the tip shows
                // that minimum weapon's multiple rather than its id.
                if (Me.weaponId < roomInfo.minWeapon) {
                    var cfg = Config.GetWeapon(roomInfo.minWeapon);
                    var strTips = String.Format(Config.Str("string_fangjiantiaozhuan2"), cfg.multiple);
                    MessageTip.Inst.Show(strTips, 2);
                    return;
                }

                if (HandlerPlayerProperty.inst.gold < roomInfo.minGold) {
                    var strTips = String.Format(Config.Str("string_fangjiantiaozhuan1"), roomInfo.minGold);
                    MessageTip.Inst.Show(strTips, 2);
                    return;
                }
            }

            //-- 在房间中
            if (Game.roomId > 0) {
                // forceEnter bypasses the lobby and same-room checks below, so even roomId 0 or
                // the current room triggers a leave.
                if (forceEnter) {
                    enterRoomId = roomId;
                    NetSender.LeaveGame();
                    return;
                }

                //-- 退到大厅
                if (roomId == 0) {
                    MessageTip.Inst.Show(Config.Str("string_jinzhutiaozhuan6"), 2);
                    return;
                }

                //-- 已经在目标房间中
                if (Game.roomId/10000 == roomId) {
                    // Reached when the current id, integer-divided by 10000, equals the target,
                    // e.g. Game.roomId 30012 / 10000 = 3 matches roomId 3.
                    MessageTip.Inst.Show(Config.Str("string_jinzhutiaozhuan5"), 2);
                    return;
                }

                //-- 需要换房间
                enterRoomId = roomId;
                NetSender.LeaveGame();
                return;
            }

            //-- 直接开始 
            enterRoomId = roomId;
            // Outside a room no leave is needed, so the scene loads at once with enterRoomId
            // already set.
            SceneLoading.LoadScene("game", SceneGame.SCENE_GAME);
        }

        /// <summary>
        /// The bankrupt check comes before the gold check, so a bankrupt player sees the gift shop
        /// instead of a silent refusal.
        /// </summary>
        public static bool CanFire() {
            //-- 比赛场不够子弹
            if (Arena.inArena && Arena.leftBullet == 0) { return false; }

            var player = Game.players.me;

            //-- 破产礼包
            if (Benefit.isBankrupt) {
                Shop.ShowWindow("gift", true);
                BI.Inst.ReportBi(120077);
                return false;
            }

            //-- 不够子弹
            var curCostGold = player.curWeapon.costGold;
            if (HandlerPlayerProperty.inst.gold < curCostGold) {
                return false;
            }
            
            //-- 低倍率提示切回
            var curWeapon = player.curWeapon;
            var maxWeapon = player.maxWeapon;
            // Confirming the dialog calls SetMaxWeapon; the shot is refused either way.
            if (curWeapon.weaponId > maxWeapon.weaponId) {
                MessageBox.Inst.Show(SetMaxWeapon, Config.Str("string_wuqibeilvweijiesuo"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Searches downward from the unlocked maximum for the first weapon whose cost is positive
        /// and not above current gold, e.g. gold 50 with costs 100, 80, 40 for ids 5, 4, 3 selects
        /// id 3. Zero gold can afford no positive cost, so the search is skipped.
        /// </summary>
        static void SetMaxWeapon() {
            if (HandlerPlayerProperty.inst.gold == 0) { return; }
            var weaponId = Game.players.me.maxWeapon.weaponId;
            while (true)
            {
                var costGold = Config.GetWeaponCost(weaponId);
                if (costGold > 0 && costGold <= HandlerPlayerProperty.inst.gold) {
                    break;
                }
                weaponId -= 1;
            }
            NetSender.ChangeMultiple(weaponId);
        }

        /// <summary>
        /// Same flow as EnterRoom, except both leave paths also set RoomList.inst.autoQuickStart;
        /// the direct scene load does not.
        /// </summary>
        public static void EnterGameRoom(int roomId = 0, bool forceEnter = false) {
            //-- 检查连接状态
            if (!NetMonitor.Inst.CheckState()) { return; }

            //-- 计算转场条件
            if (roomId > 0) {
                var roomInfo = RoomList.inst.GetRoomInfo(roomId);
                if (Me.weaponId < roomInfo.minWeapon) {
                    var cfg = Config.GetWeapon(roomInfo.minWeapon);
                    var strTips = String.Format(Config.Str("string_fangjiantiaozhuan2"), cfg.multiple);
                    MessageTip.Inst.Show(strTips, 2);
                    return;
                }

                if (HandlerPlayerProperty.inst.gold < roomInfo.minGold) {
                    var strTips = String.Format(Config.Str("string_fangjiantiaozhuan1"), roomInfo.minGold);
                    MessageTip.Inst.Show(strTips, 2);
                    return;
                }
            }

            //-- 在房间中
            if (Game.roomId > 0) {
                if (forceEnter) {
                    enterRoomId = roomId;
                    RoomList.inst.autoQuickStart = true;
                    NetSender.LeaveGame();
                    return;
                }

                //-- 退到大厅
                if (roomId == 0) {
                    MessageTip.Inst.Show(Config.Str("string_jinzhutiaozhuan6"), 2);
                    return;
                }

                //-- 已经在目标房间中
                if (Game.roomId/10000 == roomId) {
                    MessageTip.Inst.Show(Config.Str("string_jinzhutiaozhuan5"), 2);
                    return;
                }

                //-- 需要换房间
                enterRoomId = roomId;
                RoomList.inst.autoQuickStart = true;
                NetSender.LeaveGame();
                return;
            }

            //-- 直接开始 
            enterRoomId = roomId;
            SceneLoading.LoadScene("game", SceneGame.SCENE_GAME);
        }
    }
}
