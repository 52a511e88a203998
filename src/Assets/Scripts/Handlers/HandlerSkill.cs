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

        static void OnFreeze(object obj)
        {
            var msg = (MsgFreeze)obj;
            if (msg.reason != 0)
                return;
            if (GameView.inst != null)
                GameView.inst.Freeze();
            EventCenter.Trigger("evt_freeze", msg.seatId, msg.isUseDiamond);
        }

        static void OnFreezeRelease(object obj)
        {
            var msg = (MsgFreezeRelease)obj;
            if (GameView.inst != null)
                GameView.inst.Unfreeze(msg.releaseTime, msg.releaseTime);
            EventCenter.Trigger("evt_unfreeze");
        }

        static void OnSummon(object obj)
        {
            var msg = (MsgSummon)obj;
            if (msg.reason == 0)
                EventCenter.Trigger("skill_summon", msg.seatId, msg.groupId, msg.isUseDiamond);
        }

        static void OnFuryUse(object obj)
        {
            var msg = (MsgLockUse)obj;
            if (msg.reason == 0)
                EventCenter.Trigger("set_fury_stat", msg.seatId, true, !msg.isUseDiamond);
        }

        static void OnFuryRelease(object obj)
        {
            EventCenter.Trigger("set_fury_stat", ((MsgLockRelease)obj).seatId, false, false);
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
