using UnityEngine;

namespace Fish
{
    // 技能与特殊武器: 激光, 核弹, 冰冻, 召唤, 狂暴, 地爆, 锤子, 如来神掌, 钻头, 龙盘
    public class HandlerSkill
    {
        public static void Register()
        {
            NetCenter.Listen("laser_use", OnLaserUse);
            NetCenter.Listen("laser_release", OnLaserEnd);
            NetCenter.Listen("nbomb_use", OnNbombBegin);
            NetCenter.Listen("supper_nbomb_use", OnNbombBegin);
            NetCenter.Listen("nbomb_shot", OnNbombFire);
            NetCenter.Listen("supper_nbomb_shot", OnNbombFire);
            NetCenter.Listen("nbomb_explode", OnNbombExplode);
            NetCenter.Listen("supper_nbomb_explode", OnNbombExplode);
            NetCenter.Listen("skill_freeze", OnFreeze);
            NetCenter.Listen("freeze_release", OnFreezeRelease);
            NetCenter.Listen("magicLamp", OnSummon);
            NetCenter.Listen("focus_use", OnLockUse);
            NetCenter.Listen("focus_fish", OnLockFish);
            NetCenter.Listen("storm_fish", OnLockFish);
            NetCenter.Listen("focus_release", OnLockRelease);
            NetCenter.Listen("storm_use", OnFuryUse);
            NetCenter.Listen("storm_release", OnFuryRelease);
            NetCenter.Listen("sbomb_locs", obj => EventCenter.Trigger("sbomb_loc", ((MsgSbombLoc)obj).locs));
            NetCenter.Listen("sbomb_burst", OnSbombBurst);
            NetCenter.Listen("drammer_fire", OnHammerFire);
            NetCenter.Listen("rulaishenzhang_fire", OnRuLaiShenZhangFire);
            NetCenter.Listen("drill_over", OnDrillOver);
            NetCenter.Listen("drill_explode", OnDrillExplode);
            NetCenter.Listen("dragonplate_get", OnDragonPlate);
        }

        static void OnLaserUse(object obj)
        {
            var msg = (MsgLaserUse)obj;
            if (msg.reason == 0)
                EventCenter.Trigger("laser_begin", msg.seatId, msg.skillId);
        }

        static void OnLaserEnd(object obj)
        {
            var msg = (MsgLaserEnd)obj;
            EventCenter.Trigger("laser_end", msg.seatId, msg.win);
        }

        static void OnNbombBegin(object obj)
        {
            var msg = (MsgNbombBegin)obj;
            if (msg.reason == 0)
                EventCenter.Trigger("nbomb_begin", msg.seatId, msg.reason, msg.str, msg.isUseDiamond);
        }

        static void OnNbombFire(object obj)
        {
            var msg = (MsgNbombFire)obj;
            EventCenter.Trigger("nbomb_fire", msg.seatId, new Vector2(msg.x, msg.y), msg.win, msg.items);
        }

        static void OnNbombExplode(object obj)
        {
            var msg = (MsgNbombExplode)obj;
            EventCenter.Trigger("nbomb_explode", msg.seatId, msg.win, msg.items);
        }

        // 冰冻: 鱼线时间停在 frozenTime, 解冻时鱼线顺延冻住的时长
        static void OnFreeze(object obj)
        {
            var msg = (MsgFreeze)obj;
            if (msg.reason != 0)
            {
                if (msg.seatId == Game.seatId)
                    MessageTip2.Inst.Show(Config.Str(msg.str), MessageTip2.MessageTypes.skill);
                return;
            }
            if (Game.fishManager != null)
                Game.fishManager.Freeze(msg.frozenTime);
            if (Game.play != null)
            {
                Game.play.isSkillFrozen = true;
                Game.play.frozenBgnTime = msg.frozenTime;
            }
            if (GameView.inst != null)
                GameView.inst.Freeze();
            if (GameEffect.inst != null)
                GameEffect.inst.FreezeEffect();
            EventCenter.Trigger("evt_freeze", msg.seatId, msg.frozenTime, msg.isUseDiamond);
        }

        static void OnFreezeRelease(object obj)
        {
            var msg = (MsgFreezeRelease)obj;
            if (Game.play == null || !Game.play.isSkillFrozen)
                return;
            double bgn = Game.play.frozenBgnTime;
            if (Game.fishManager != null)
                Game.fishManager.Unfreeze(bgn, msg.releaseTime);
            if (GameView.inst != null)
                GameView.inst.Unfreeze(bgn, msg.releaseTime);
            if (GameEffect.inst != null)
                GameEffect.inst.UnFreezeEffect();
            Game.play.isSkillFrozen = false;
            Game.play.frozenBgnTime = 0;
            EventCenter.Trigger("evt_unfreeze");
        }

        static void OnSummon(object obj)
        {
            var msg = (MsgSummon)obj;
            if (msg.reason == 0)
                EventCenter.Trigger("skill_summon", msg.seatId, msg.groupId, msg.isUseDiamond);
        }

        // 锁定/狂暴: 技能开关(自己座位的开关在 Game.play), 服务器定下锁定的鱼后炮台跟随
        static bool SkillRefused(MsgLockUse msg)
        {
            if (msg.reason != 0 && msg.seatId == Game.seatId)
                MessageTip2.Inst.Show(Config.Str(msg.str), MessageTip2.MessageTypes.skill);
            return msg.reason != 0 || Game.players == null || Game.players.Get(msg.seatId) == null;
        }

        static void OnLockUse(object obj)
        {
            var msg = (MsgLockUse)obj;
            if (SkillRefused(msg))
                return;
            if (msg.seatId == Game.seatId)
                Game.play.isSkillLock = true;
            if (GameEffect.inst != null)
                GameEffect.inst.LockEffect(msg.seatId);
            EventCenter.Trigger("set_lock_stat", msg.seatId, true, msg.isUseDiamond);
        }

        static void OnLockFish(object obj)
        {
            var msg = (MsgLockFish)obj;
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            if (player == null)
                return;
            player.lockFishId = msg.fId;
            if (msg.seatId == Game.seatId && GameView.inst != null)
            {
                GameView.inst.ClearFishLockMark();
                GameView.inst.SetFishLockMark(msg.fId, true);
            }
            EventCenter.Trigger("battery_lock_fish", msg.seatId, msg.fId);
        }

        static void OnLockRelease(object obj)
        {
            int seatId = ((MsgLockRelease)obj).seatId;
            var player = Game.players == null ? null : Game.players.Get(seatId);
            if (player == null)
                return;
            if (seatId == Game.seatId)
                Game.play.isSkillLock = false;
            if (!player.isFury)
            {
                player.lockFishId = 0;
                if (GameEffect.inst != null)
                    GameEffect.inst.UnLockEffect(seatId);
                EventCenter.Trigger("battery_unlock_fish", seatId);
            }
            EventCenter.Trigger("set_lock_stat", seatId, false, false);
        }

        static void OnFuryUse(object obj)
        {
            var msg = (MsgLockUse)obj;
            if (SkillRefused(msg))
                return;
            Game.players.Get(msg.seatId).isFury = true;
            if (msg.seatId == Game.seatId)
                Game.play.isSkillFury = true;
            if (GameEffect.inst != null)
                GameEffect.inst.FuryEffect(msg.seatId);
            EventCenter.Trigger("set_fury_stat", msg.seatId, true, msg.isUseDiamond);
        }

        static void OnFuryRelease(object obj)
        {
            int seatId = ((MsgLockRelease)obj).seatId;
            var player = Game.players == null ? null : Game.players.Get(seatId);
            if (player == null)
                return;
            player.isFury = false;
            if (seatId == Game.seatId)
                Game.play.isSkillFury = false;
            if (GameEffect.inst != null)
                GameEffect.inst.UnFuryEffect(seatId);
            EventCenter.Trigger("set_fury_stat", seatId, false, false);
            if (seatId != Game.seatId || !Game.play.isSkillLock)
            {
                player.lockFishId = 0;
                EventCenter.Trigger("battery_unlock_fish", seatId);
            }
        }

        static void OnSbombBurst(object obj)
        {
            var msg = (MsgSbombBurst)obj;
            EventCenter.Trigger("sbomb_burst", msg.seatId, msg.loc, msg.gain, msg.weaponId, msg.items);
        }

        static void OnHammerFire(object obj)
        {
            var msg = (MsgHammerFire)obj;
            EventCenter.Trigger("hammer_burst", msg.seatId, msg.gain, msg.weaponId, msg.items);
        }

        static void OnRuLaiShenZhangFire(object obj)
        {
            var msg = (MsgRuLaiShenZhangFire)obj;
            EventCenter.Trigger("rulaishenzhang_burst", msg.items, msg.seatId, msg.gain, msg.weaponId);
        }

        static void OnDrillOver(object obj)
        {
            var msg = (MsgDrillOver)obj;
            EventCenter.Trigger("drill_over", msg.seatId, msg.drillFishId);
        }

        static void OnDrillExplode(object obj)
        {
            var msg = (MsgDrillExplode)obj;
            EventCenter.Trigger("drill_explode", msg.seatId, new Vector2(msg.x, msg.y), msg.items, msg.gain, msg.drillFishId, msg.weaponId);
        }

        static void OnDragonPlate(object obj)
        {
            var msg = (MsgDragonPlate)obj;
            EventCenter.Trigger("dragonplate_get", msg.fishId, msg.seatId, msg.index, msg.gain, msg.scores);
        }
    }
}
