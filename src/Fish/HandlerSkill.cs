/*
 * Turns server pushes about skills and special weapons into client state, effects and events.
 * Register binds each message name to a handler. Each handler casts the message to its type and
 * skips work when a needed manager or seat is missing. It then spawns an effect object under
 * GameEffect.inst, sets flags on Game.play or on the seat's player, kills fish through
 * GameView.inst, and triggers an EventCenter event. Coin wins go into local gold only when the
 * message's seat is Game.seatId. Some handlers depend on an earlier one: freeze release reads the
 * start time saved by freeze, other seats' laser shots reuse the skill id saved at laser use, and
 * lock and fury releases check each other's flags before clearing the locked fish.
 */
using UnityEngine;

namespace Fish
{
    // 技能与特殊武器: 激光, 核弹, 冰冻, 召唤, 狂暴, 地爆, 锤子, 如来神掌, 钻头, 龙盘
    public class HandlerSkill
    {
        /// <summary>
        /// Handlers only see messages received after this call. Several names share one handler:
        /// normal and super bomb shot and explode, and focus_fish and storm_fish. The two bomb-use
        /// lambdas pass the skill id chosen by the message name.
        /// </summary>
        public static void Register()
        {
            NetCenter.Listen("laser_use", OnLaserUse);
            NetCenter.Listen("laser_release", OnLaserEnd);
            NetCenter.Listen("laser_shot", OnLaserShot);
            NetCenter.Listen("laser_penetrate", OnLaserHit);
            NetCenter.Listen("nbomb_use", obj => OnNbombBegin(obj, SkillId.NBOMB));
            NetCenter.Listen("supper_nbomb_use", obj => OnNbombBegin(obj, SkillId.SUPER_NBOMB));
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
            // The location list is passed on as the event payload with no other handling here.
            NetCenter.Listen("sbomb_locs", obj => EventCenter.Trigger("sbomb_loc", ((MsgSbombLoc)obj).locs));
            NetCenter.Listen("sbomb_get", OnSbombGet);
            NetCenter.Listen("sbomb_burst", OnSbombBurst);
            NetCenter.Listen("drammer_get", OnHammerGet);
            NetCenter.Listen("drammer_fire", OnHammerFire);
            NetCenter.Listen("rulaishenzhang_get", OnRuLaiShenZhangGet);
            NetCenter.Listen("rulaishenzhang_fire", OnRuLaiShenZhangFire);
            NetCenter.Listen("drill_get", OnDrillGet);
            NetCenter.Listen("drill_fire", OnDrillFire);
            NetCenter.Listen("drill_hit", OnDrillHit);
            NetCenter.Listen("drill_over", OnDrillOver);
            NetCenter.Listen("drill_explode", OnDrillExplode);
            NetCenter.Listen("dragonplate_get", OnDragonPlate);
        }

        static void OnLaserUse(object obj)
        {
            var msg = (MsgLaserUse)obj;
            // The seat lookup allows for a missing player table. A nonzero reason or an unknown
            // seat ends the handler with no state change.
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            if (msg.reason != 0 || player == null)
                return;
            // 激光炮: 座位上的激光特效等待瞄准(自己座位触摸松开时发射)
            player.laserSkillId = msg.skillId;
            // Only the local seat sets the Game.play laser flag. Other seats just keep the skill
            // id on their player, where OnLaserShot reads it.
            if (msg.seatId == Game.seatId)
                Game.play.isSkillLaser = true;
            if (GameEffect.inst != null)
            {
                // The effect object is named by seat and parented without keeping its world
                // position, so it sits in GameEffect's local space. It is skipped when no effect
                // root exists, but laser_begin still fires.
                var go = new GameObject("laser_" + msg.seatId);
                go.transform.SetParent(GameEffect.inst.transform, false);
                go.AddComponent<GameEffectLaser>().Init(msg.seatId, msg.skillId);
            }
            EventCenter.Trigger("laser_begin", msg.seatId, msg.skillId);
        }

        // 别人的激光发射(自己的在触摸松开时已发射)
        static void OnLaserShot(object obj)
        {
            var msg = (MsgLaserShot)obj;
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            // The local seat is skipped here. The shot point arrives as fractions of the screen
            // and is scaled to UI units; for example, x 0.25 on a UI 1000 wide becomes 250.
            if (msg.seatId != Game.seatId && player != null)
                EventCenter.Trigger("laser_fire", msg.seatId, Position.Percent2ValueUI(msg.x, msg.y), player.laserSkillId);
        }

        static void OnLaserHit(object obj)
        {
            var msg = (MsgLaserHit)obj;
            // Misses, and hits while no view exists, are dropped before any gold changes.
            if (!msg.isCatched || GameView.inst == null)
                return;
            // Each COIN entry in items is added to local gold separately, so coin entries of 50
            // and 30 raise gold by 80. Other item ids are left to the event listeners.
            if (msg.seatId == Game.seatId)
                foreach (var item in msg.items)
                    if (item.itemId == ItemId.COIN)
                        Me.SetGold(Me.HandlerGetGold() + item.itemCount);
            // The event is triggered before FishDie removes the fish, and the zero arguments fill
            // slots this laser path has no value for.
            EventCenter.Trigger("inner_laser_hit_fish", CatchWay.fire, msg.seatId, 0, msg.fId, msg.items, 0, msg.seatId == Game.seatId, 0);
            GameView.inst.FishDie(msg.fId, CatchWay.fire, msg.seatId, msg.items);
        }

        static void OnLaserEnd(object obj)
        {
            var msg = (MsgLaserEnd)obj;
            var player = Game.players == null ? null : Game.players.Get(msg.seatId);
            // Resetting laserSkillId to 0 means a later shot from this seat would carry skill id
            // 0. laser_end fires even when the seat is unknown.
            if (player != null)
                player.laserSkillId = 0;
            EventCenter.Trigger("laser_end", msg.seatId, msg.win);
        }

        // 核弹: 座位上的核弹特效等待触摸落点
        static void OnNbombBegin(object obj, int skillId)
        {
            var msg = (MsgNbombBegin)obj;
            // A refusal shows a tip only on the local seat, using msg.str as a config string key.
            // No effect or event follows.
            if (msg.reason != 0)
            {
                if (msg.seatId == Game.seatId)
                    MessageTip2.Inst.Show(Config.Str(msg.str), MessageTip2.MessageTypes.skill);
                return;
            }
            if (GameEffect.inst != null)
            {
                var go = new GameObject("nbomb_" + msg.seatId);
                go.transform.SetParent(GameEffect.inst.transform, false);
                // skillId comes from the listener lambda, so normal and super bombs share this
                // handler and differ only by this id.
                go.AddComponent<GameEffectNbomb>().Init(msg.seatId, skillId);
            }
            EventCenter.Trigger("nbomb_begin", msg.seatId, skillId, msg.str, msg.isUseDiamond);
        }

        static void OnNbombFire(object obj)
        {
            var msg = (MsgNbombFire)obj;
            // Coordinates are passed on as received, whereas laser and drill shots from other
            // seats are converted from fractions in this class.
            EventCenter.Trigger("nbomb_fire", msg.seatId, new Vector2(msg.x, msg.y), msg.win, msg.items);
        }

        static void OnNbombExplode(object obj)
        {
            var msg = (MsgNbombExplode)obj;
            // Only the local seat's gold takes the win total.
            if (msg.seatId == Game.seatId)
                Me.SetGold(Me.HandlerGetGold() + msg.win);
            // items is keyed by fish id and every key is killed; the values travel only in the
            // event.
            if (GameView.inst != null)
                foreach (var fId in msg.items.Keys)
                    GameView.inst.FishDie(fId, CatchWay.fire, msg.seatId);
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
            // The server's frozenTime goes to the fish manager and is also saved on Game.play,
            // because OnFreezeRelease needs it as the start of the pause.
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
            // A release without an active freeze is ignored, so a duplicate release does nothing.
            if (Game.play == null || !Game.play.isSkillFrozen)
                return;
            // The fish manager and the view receive the same saved start and server release time.
            // The flag and start are cleared afterwards, so the next freeze begins from zero
            // state.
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
            // Refused summons are dropped silently, with no tip.
            if (msg.reason == 0)
                EventCenter.Trigger("skill_summon", msg.seatId, msg.groupId, msg.isUseDiamond);
        }

        // 锁定/狂暴: 技能开关(自己座位的开关在 Game.play), 服务器定下锁定的鱼后炮台跟随
        static bool SkillRefused(MsgLockUse msg)
        {
            // The tip shows only for the local seat. The return value also refuses when the seat
            // has no player, so the callers below can use Game.players.Get directly.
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
            // lockFishId is set for any seat. Both focus_fish and storm_fish land here, so fury
            // targets use the same field.
            player.lockFishId = msg.fId;
            if (msg.seatId == Game.seatId && GameView.inst != null)
            {
                // Marks are cleared first so only the newest target is marked, and only the local
                // seat shows marks.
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
            // While the seat is in fury, the locked fish, lock effect and unlock event are kept,
            // because storm_fish also writes lockFishId. set_lock_stat false fires in either case.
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
            // SkillRefused has already returned false, which requires a player for this seat.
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
            // The target is cleared unless this is the local seat with lock still on. For other
            // seats it is always cleared, because isSkillLock lives on Game.play only for the
            // local seat.
            if (seatId != Game.seatId || !Game.play.isSkillLock)
            {
                player.lockFishId = 0;
                EventCenter.Trigger("battery_unlock_fish", seatId);
            }
        }

        // 地爆蟹: 鱼原地倒数后爆炸, 自己的座位定下之后的爆炸位置(sbomb_locs)
        static void OnSbombGet(object obj)
        {
            var msg = (MsgSbombGet)obj;
            var fish = GameView.inst == null ? null : GameView.inst.GetFishByFishId(msg.fishId);
            // The crab must still be on screen: its UI position and resource id seed the effect,
            // and burstTimes is passed on as received.
            if (fish == null || GameEffect.inst == null || Game.players.Get(msg.seatId) == null)
                return;
            var go = new GameObject("sbomb_" + msg.seatId);
            go.transform.SetParent(GameEffect.inst.transform, false);
            go.AddComponent<GameEffectBomb>().Init(msg.seatId, GameView.inst.GetFishPosUI(msg.fishId), msg.burstTimes, msg.fishId, fish.fishResId);
        }

        static void OnSbombBurst(object obj)
        {
            var msg = (MsgSbombBurst)obj;
            // Gain goes to local gold, every fish id key in items is killed, and the event also
            // carries loc and weaponId.
            if (msg.seatId == Game.seatId)
                Me.SetGold(Me.HandlerGetGold() + msg.gain);
            if (GameView.inst != null)
                foreach (var fId in msg.items.Keys)
                    GameView.inst.FishDie(fId, CatchWay.fire, msg.seatId);
            EventCenter.Trigger("sbomb_burst", msg.seatId, msg.loc, msg.gain, msg.weaponId, msg.items);
        }

        // 锤子蟹: 鱼飞到屏幕中央, 锤子落下时请求全屏的鱼
        static void OnHammerGet(object obj)
        {
            var msg = (MsgHammerGet)obj;
            var fish = GameView.inst == null ? null : GameView.inst.GetFishByFishId(msg.fishId);
            // Same preconditions as the ground bomb: the fish, the effect root and the seat must
            // all exist.
            if (fish == null || GameEffect.inst == null || Game.players.Get(msg.seatId) == null)
                return;
            var go = new GameObject("hammer_" + msg.seatId);
            go.transform.SetParent(GameEffect.inst.transform, false);
            go.AddComponent<GameEffectHammer>().Init(msg.seatId, msg.fishId, fish.fishResId);
        }

        static void OnHammerFire(object obj)
        {
            var msg = (MsgHammerFire)obj;
            // Gain goes to local gold and each fish id key in items is killed before hammer_burst
            // fires.
            if (msg.seatId == Game.seatId)
                Me.SetGold(Me.HandlerGetGold() + msg.gain);
            if (GameView.inst != null)
                foreach (var fId in msg.items.Keys)
                    GameView.inst.FishDie(fId, CatchWay.fire, msg.seatId);
            EventCenter.Trigger("hammer_burst", msg.seatId, msg.gain, msg.weaponId, msg.items);
        }

        // 如来神掌: 鱼飞到中央出掌, 最后一掌请求全屏的鱼; 奖励在特效结束时加上
        static void OnRuLaiShenZhangGet(object obj)
        {
            var msg = (MsgRuLaiShenZhangStart)obj;
            if (GameEffect.inst == null || GameView.inst.GetFishByFishId(msg.fishId) == null || Game.players.Get(msg.seatId) == null)
                return;
            // For the local seat, a property event is registered with msg.chip as Gold, and its id
            // is handed to the effect. Other seats pass 0.
            int evtId = msg.seatId == Game.seatId ? HandlerPlayerProperty.inst.RegisterPropertyEvent(30, msg.chip, ItemDef.Gold) : 0;
            var go = new GameObject("rulaishenzhang_" + msg.seatId);
            go.transform.SetParent(GameEffect.inst.transform, false);
            go.AddComponent<GameEffectRuLaiShenZhang>().Init(msg.seatId, msg.fishId, msg.rounds, msg.chip, evtId);
        }

        static void OnRuLaiShenZhangFire(object obj)
        {
            var msg = (MsgRuLaiShenZhangFire)obj;
            // This handler adds gain to gold but kills no fish itself; the items go only into the
            // event.
            if (msg.seatId == Game.seatId)
                Me.SetGold(Me.HandlerGetGold() + msg.gain);
            EventCenter.Trigger("rulaishenzhang_burst", msg.items, msg.seatId, msg.gain, msg.weaponId);
        }

        // 钻头蟹: 在鱼的位置生成钻头, 飞到座位后等待发射(鱼已死则为1401蟹)
        static void OnDrillGet(object obj)
        {
            var msg = (MsgDrillGet)obj;
            if (GameEffect.inst == null || Game.players.Get(msg.seatId) == null)
                return;
            var fish = GameView.inst.GetFishByFishId(msg.fishId);
            // isSkillDrill stays set for the local seat until OnDrillExplode clears it.
            if (msg.seatId == Game.seatId)
                Game.play.isSkillDrill = true;
            var go = new GameObject("drill_" + msg.seatId);
            go.transform.SetParent(GameEffect.inst.transform, false);
            // fish may be null here, in which case a fixed resource id replaces fishResId.
            go.AddComponent<GameEffectDrill>().Init(msg.seatId, GameView.inst.GetFishPosUI(msg.fishId), msg.fishId, fish != null ? fish.fishResId : 1401);
        }

        // 别人的钻头发射(自己的在触摸松开时已发射)
        static void OnDrillFire(object obj)
        {
            var msg = (MsgDrillFire)obj;
            // A nonzero reason or the local seat is ignored. The point is converted from screen
            // fractions, as for laser shots.
            if (msg.reason == 0 && msg.seatId != Game.seatId)
                EventCenter.Trigger("drill_fire", msg.seatId, Position.Percent2ValueUI(msg.x, msg.y), msg.drillFishId);
        }

        static void OnDrillHit(object obj)
        {
            var msg = (MsgDrillHit)obj;
            // isCatched is an int here; 0 means no catch, and nothing happens.
            if (msg.isCatched == 0 || GameView.inst == null)
                return;
            if (msg.seatId == Game.seatId)
                Me.SetGold(Me.HandlerGetGold() + msg.gain);
            // Unlike the laser hit, gold rises by the single gain value rather than by summed
            // items, and the event is catch_success with the weapon id filled in.
            EventCenter.Trigger("catch_success", CatchWay.fire, msg.seatId, 0, msg.fishId, msg.items, msg.weaponId, msg.seatId == Game.seatId, 0);
            GameView.inst.FishDie(msg.fishId, CatchWay.fire, msg.seatId, msg.items);
        }

        static void OnDrillOver(object obj)
        {
            var msg = (MsgDrillOver)obj;
            EventCenter.Trigger("drill_over", msg.seatId, msg.drillFishId);
        }

        static void OnDrillExplode(object obj)
        {
            var msg = (MsgDrillExplode)obj;
            // For the local seat, the drill flag set by OnDrillGet is cleared and gain is added in
            // the same step.
            if (msg.seatId == Game.seatId)
            {
                Game.play.isSkillDrill = false;
                Me.SetGold(Me.HandlerGetGold() + msg.gain);
            }
            if (GameView.inst != null)
                foreach (var fId in msg.items.Keys)
                    GameView.inst.FishDie(fId, CatchWay.fire, msg.seatId);
            EventCenter.Trigger("drill_explode", msg.seatId, new Vector2(msg.x, msg.y), msg.items, msg.gain, msg.drillFishId, msg.weaponId);
        }

        static void OnDragonPlate(object obj)
        {
            var msg = (MsgDragonPlate)obj;
            // 龙盘: 死鱼处的盘飞到座位上转动, 停下后加上奖励
            if (GameEffect.inst != null && Game.players.Get(msg.seatId) != null)
            {
                if (msg.seatId == Game.seatId)
                    Me.SetGold(Me.HandlerGetGold() + msg.gain);
                var go = new GameObject("dragonplate_" + msg.seatId);
                go.transform.SetParent(GameEffect.inst.transform, false);
                var plate = go.AddComponent<GameEffectFishDragonPlate>();
                // fishId is set on the component before Init. GetFishPosUI is evaluated for Init
                // before FishDie on the next line removes the fish.
                plate.fishId = msg.fishId;
                plate.Init(msg.seatId, GameView.inst.GetFishPosUI(msg.fishId), msg.fishId, msg.scores, msg.index, msg.gain);
                GameView.inst.FishDie(msg.fishId, CatchWay.fire, msg.seatId);
            }
            EventCenter.Trigger("dragonplate_get", msg.fishId, msg.seatId, msg.index, msg.gain, msg.scores);
        }
    }
}
