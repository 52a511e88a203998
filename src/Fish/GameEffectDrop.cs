/*
 * Turns catch and drop events into flying reward effects. Each handler reads a positional argument
 * array, finds the fish and its UI position, and sends every reward item, by its id, to a Drop
 * method. That method loads a prefab and aims it at either the seat's fire position or the boss
 * score panel. For the local player's seat only, it also registers a property update and plays a
 * sound. Some ids are not animated but re-raised as other events. Handlers are subscribed only
 * while the component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectDrop : MonoBehaviour
    {
        /// <summary>
        /// Bundles the details of one world-boss drop item so they travel as the single argument of
        /// the "game_drop_boss_bgn" event.
        /// </summary>
        public class CatchSuccessMsg
        {
            public MsgCommonItem item;
            public int fishId;
            public int fishResId;
            public int reason;
            public int seatId;
            public int weaponId;
            public int evtId;
            public bool isRecovery;
            public Vector2 fishPos;
        }

        int bossEndTime;

        /// <summary>
        /// Each listener added here is removed with the same handler in OnDisable, so re-enabling
        /// does not register twice and a disabled component gets no events.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("catch_success", OnEventCatchSuccess);
            // "big_monster_drop" shares the catch handler, so its senders must put values at the
            // same array positions as "catch_success".
            EventCenter.Listen("big_monster_drop", OnEventCatchSuccess);
            EventCenter.Listen("inner_skill_explode_fish", OnEventSkillExplode);
            EventCenter.Listen("inner_laser_hit_fish", OnEventLaserCatch);
            EventCenter.Listen("EVT_DROP_IN_GAME", OnEventDrop);
        }

        void OnDisable()
        {
            EventCenter.Ignore("catch_success", OnEventCatchSuccess);
            EventCenter.Ignore("big_monster_drop", OnEventCatchSuccess);
            EventCenter.Ignore("inner_skill_explode_fish", OnEventSkillExplode);
            EventCenter.Ignore("inner_laser_hit_fish", OnEventLaserCatch);
            EventCenter.Ignore("EVT_DROP_IN_GAME", OnEventDrop);
        }

        /// <summary>
        /// True while Time.time, in seconds since startup, is still below bossEndTime.
        /// </summary>
        private bool IsBossTime()
        {
            return Time.time < bossEndTime;
        }

        /// <summary>
        /// Handles a direct drop with the item list in arr[0] and the fish's UI position in arr[1].
        /// Only the first item of the list is used, and it is always credited to the local seat,
        /// Game.seatId.
        /// </summary>
        private void OnEventDrop(params object[] arr)
        {
            if (arr.Length == 0)
            {
                return;
            }
            int SeatId = Game.seatId;
            var itemlist = (List<MsgCommonItem>)arr[0];
            Vector2 fishPos = (Vector2)arr[1];
            var item = itemlist[0];
            int itemId = item.itemId;

            if (itemId == 1)
            {
                // Gold (id 1) goes straight to GoldPieNodelay instead of through DropGold, so no
                // moneyEffect list is consulted.
                GameEffect.inst.GoldPieNodelay(Game.seatId, fishPos, item.itemCount, true, true, 0);
            }
            else if (itemId == 2)
            {
                // Diamonds from this event always fly to the seat's fire position, since
                // isRecovery is passed as true.
                DropDiamond(Game.seatId, item.itemCount, fishPos, true);
            }
            else
            {
                // Any other id is split into itemCount single flights, each offset from fishPos by
                // a random x in -100..100 and y in -60..30. For example, itemCount 3 gives three
                // separate icons scattered around the fish.
                for (int k = 0; k < item.itemCount; k++)
                {
                    DropItem(SeatId, item.itemId, 1, new Vector2(fishPos.x + UnityEngine.Random.Range(-100f, 100f), fishPos.y + UnityEngine.Random.Range(-60f, 30f)), true);
                }
            }
        }

        /// <summary>
        /// Expects arr as reason, seatId, an unread entry, fishId, item list, weaponId, isRecovery
        /// and an optional boxId. Returns early when the list is null or the fish is not found in
        /// the view for the current mode.
        /// </summary>
        private void OnEventCatchSuccess(params object[] arr)
        {
            var itemlist = (List<MsgCommonItem>)arr[4];
            if (itemlist == null)
            {
                return;
            }
            int fishId = (int)arr[3];
            FishView fish;
            if (Game.isSingleMode)
            {
                fish = GameViewSingleMode.inst.GetFishByFishId(fishId);
            }
            else
            {
                fish = GameView.inst.GetFishByFishId(fishId);
            }
            if (fish == null)
            {
                return;
            }
            int reason = (int)arr[0];
            int seatId = (int)arr[1];
            int weaponId = (int)arr[5];
            bool isRecovery = (bool)arr[6];
            int boxId = 0;
            // boxId is optional, so senders passing only seven values get 0.
            if (arr.Length > 7)
            {
                boxId = (int)arr[7];
            }
            Vector2 fishPos;
            if (Game.isSingleMode)
            {
                fishPos = GameViewSingleMode.inst.GetFishPosUI(fishId);
            }
            else
            {
                fishPos = GameView.inst.GetFishPosUI(fishId);
            }
            // fishInfo is used only in the gold case, for its moneyEffect list.
            var fishInfo = Config.GetFish(fish.fishResId);

            // Items are handled in list order. Every case ends with continue, or with break in the
            // last case, which only leaves the switch, so all items are visited and ids with no
            // case are passed over.
            for (int i = 0, end_i = itemlist.Count; i < end_i; i++)
            {
                var item = itemlist[i];
                int itemId = item.itemId;
                switch (itemId)
                {
                    // These ids are listed only to be skipped, so they never produce an effect
                    // from this handler.
                    case 3:
                        continue;
                    case 6:
                        continue;
                    case 3105:
                        continue;
                    case 3110:
                        continue;
                    case 3115:
                        continue;
                    case 3116:
                        continue;
                    case 3117:
                        continue;
                    case 3118:
                        continue;
                    case 3119:
                        continue;
                    case 3120:
                        continue;
                    case 3121:
                        continue;
                    case 0:
                        //数字
                        DropNum(seatId, fishPos, item.itemCount);
                        continue;
                    case 1:
                        //金币
                        DropGold(seatId, fish.fishResId, fishId, fishPos, fishInfo.moneyEffect, item.itemCount, weaponId, true, isRecovery, boxId);
                        continue;
                    case 2:
                        //钻石
                        DropDiamond(seatId, item.itemCount, fishPos, isRecovery);
                        continue;

                    case 3101:
                    case 3102:
                    case 3103:
                    case 3104:
                    case 3122:
                        //宝箱
                        DropItem(seatId, item.itemId, item.itemCount, fishPos, isRecovery);
                        continue;

                    case 3106:
                    case 3107:
                    case 3108:
                    case 3109:
                        //激光炮
                        if (fish.fishResId == 1510)
                        {
                            continue;
                        }
                        DropLaser(seatId, item.itemId, item.itemCount, fishPos, item.gain, isRecovery);
                        continue;

                    case 3111:
                    case 3112:
                    case 3113:
                    case 3114:
                        //水晶
                        DropCrystal(seatId, item.itemId, item.itemCount, fishPos, isRecovery);
                        continue;

                    // Mini cards, arena score and arena bullets are not animated here; they are
                    // forwarded as events carrying the seat and either the position or the count.
                    case 4:
                        //小卡片
                        EventCenter.Trigger("drop_mini_card", seatId, fishPos, fishId, isRecovery);
                        continue;

                    case 5:
                        //比赛场终极道具
                        EventCenter.Trigger("arena_sync_score", seatId, item.itemCount); //直接修改分数
                        continue;

                    case 7:
                        //比赛场子弹
                        EventCenter.Trigger("arena_sync_bullet", seatId, item.itemCount); //直接修改子弹数
                        continue;

                    case 3578:
                    case 3579:
                    case 3580:
                    case 3581:
                        // World-boss drop ids are packed into a CatchSuccessMsg and forwarded; its
                        // evtId field stays at its default of 0.
                        var msg = new CatchSuccessMsg();
                        msg.fishId = fishId;
                        msg.fishResId = fish.fishResId;
                        msg.seatId = seatId;
                        msg.reason = reason;
                        msg.weaponId = weaponId;
                        msg.isRecovery = isRecovery;
                        msg.fishPos = fishPos;
                        msg.item = item;
                        //世界boss掉落系统消息
                        EventCenter.Trigger("game_drop_boss_bgn", msg);
                        break;
                }
            }
        }

        /// <summary>
        /// Expects arr as reason, seatId, an unread entry, fishId, gold, a float multiple, weaponId
        /// and isRecovery. Looks the fish up in GameView only and ignores fish with resource id
        /// above 1200. Sends the single gold amount through DropGold with isPropertyChange false.
        /// </summary>
        void OnEventSkillExplode(params object[] arr)
        {
            int fishId = (int)arr[3];
            FishView fish = GameView.inst.GetFishByFishId(fishId);
            if (fish == null)
            {
                return;
            }
            if (fish.fishResId > 1200)
            {
                return;
            }
            int reason = (int)arr[0];
            int seatId = (int)arr[1];
            int gold = (int)arr[4];
            float mulriple = (float)arr[5];
            int weaponId = (int)arr[6];
            // Unboxing null into bool would throw, so a null entry falls back to true.
            bool isRecovery = arr[7] != null ? (bool)arr[7] : true;
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);

            var fishInfo = Config.GetFish(fish.fishResId);
            if (fishInfo != null)
            {
                DropGold(seatId, fish.fishResId, fishId, fishPos, fishInfo.moneyEffect, gold, weaponId, false, isRecovery, 0);
            }
        }

        /// <summary>
        /// Uses the same layout as the catch handler up to arr[5], but looks the fish up in
        /// GameView only and skips world-boss ids 3578 to 3581. It passes isRecovery as true to
        /// every drop, so all rewards fly to the seat's fire position.
        /// </summary>
        void OnEventLaserCatch(params object[] arr)
        {
            var itemlist = (List<MsgCommonItem>)arr[4];
            if (itemlist == null)
            {
                return;
            }
            int fishId = (int)arr[3];
            FishView fish = GameView.inst.GetFishByFishId(fishId);
            if (fish == null)
            {
                return;
            }
            int reason = (int)arr[0];
            int seatId = (int)arr[1];
            int weaponId = (int)arr[5];
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
            var fishInfo = Config.GetFish(fish.fishResId);

            for (int i = 0, end_i = itemlist.Count; i < end_i; i++)
            {
                var item = itemlist[i];
                int itemId = item.itemId;
                switch (itemId)
                {
                    case 3578:
                    case 3579:
                    case 3580:
                    case 3581:
                        continue;
                    case 0:
                        //数字
                        DropNum(seatId, fishPos, item.itemCount);
                        continue;
                    case 1:
                        //金币
                        DropGold(seatId, fish.fishResId, fishId, fishPos, fishInfo.moneyEffect, item.itemCount, weaponId, false, true, 0);
                        continue;
                    case 2:
                        //钻石
                        DropDiamond(seatId, item.itemCount, fishPos, true);
                        continue;

                    case 3101:
                    case 3102:
                    case 3103:
                    case 3104:
                        //宝箱
                        DropItem(seatId, item.itemId, item.itemCount, fishPos, true);
                        continue;
                    case 3111:
                    case 3112:
                    case 3113:
                    case 3114:
                        //水晶
                        DropCrystal(seatId, item.itemId, item.itemCount, fishPos, true);
                        continue;

                    case 4:
                        //小卡片
                        EventCenter.Trigger("drop_mini_card", seatId, fishPos, fishId, true);
                        continue;

                    case 5:
                        //比赛场终极道具
                        EventCenter.Trigger("arena_sync_score", seatId, item.itemCount); //直接修改分数
                        continue;

                    case 7:
                        //比赛场子弹
                        EventCenter.Trigger("arena_sync_bullet", seatId, item.itemCount); //直接修改子弹数
                        continue;
                }
            }
        }

        /// <summary>
        /// Plays one gold effect per entry of moneyEffect, in order, each with the same gold
        /// amount. isPropertyChange is kept only for entries not smaller than the last entry and is
        /// forced false for smaller ones. For example, {1, 3} plays GoldFly with false and
        /// GoldScroll with the caller's value, while {3, 1} keeps the caller's value for both.
        /// Entries with no case are skipped.
        /// </summary>
        public void DropGold(int seatId, int fishResId, int fishId, Vector2 fishPos, int[] moneyEffect, int gold, int weaponId, bool isPropertyChange, bool isRecovery, int boxId)
        {
            for (int i = 0, end_i = moneyEffect.Length; i < end_i; i++)
            {
                int state = moneyEffect[i];
                bool propertychange = isPropertyChange;
                // The last element is read only inside the loop, so an empty moneyEffect plays
                // nothing and never indexes position -1.
                if (state < moneyEffect[end_i - 1])
                {
                    propertychange = false;
                }
                switch (state)
                {
                    case 1:
                        //飞金币
                        GameEffect.inst.GoldFly(seatId, fishResId, fishPos, gold, weaponId, propertychange, isRecovery, boxId);
                        continue;
                    case 2:
                        //拱金币
                        GameEffect.inst.GoldPie(seatId, fishPos, gold, propertychange, isRecovery, boxId);
                        continue;
                    case 3:
                        //滚动飞金币
                        GameEffect.inst.GoldScroll(seatId, fishPos, fishId, fishResId, gold, propertychange, isRecovery, boxId);
                        continue;
                    case 4:
                        //老虎机滚动飞金币
                        GameEffect.inst.GoldTurntable(seatId, fishPos, fishId, fishResId, gold, weaponId, propertychange, isRecovery, boxId);
                        continue;
                    case 5:
                        //浮动滚动
                        GameEffect.inst.FloatScroll(seatId, fishId, fishResId, fishPos, gold, boxId);
                        continue;
                    case 6:
                        //老虎机浮动滚动
                        GameEffect.inst.FloatTurntable(seatId, fishId, fishResId, fishPos, gold, boxId);
                        continue;

                }
            }
        }

        //数字
        private void DropNum(int seatId, Vector2 fishPos, int gold)
        {
            GameEffect.inst.GoldNum(seatId, fishPos, gold);
        }

        /// <summary>
        /// Loads a diamond flight starting at fishPos. With isRecovery it targets the fire position
        /// of Position.GetRelativeSeat(seatId); otherwise it targets the boss score panel. For the
        /// local seat only, it registers a property event with 2f, the count and 102, gives that
        /// event id to the effect and plays the drop sound.
        /// </summary>
        private void DropDiamond(int seatId, int count, Vector2 fishPos, bool isRecovery)
        {
            var effect = Asset.LoadPrefab<GameEffectDiamondFly>(transform, "effect", "diamond_fly");
            effect.ptFrom = fishPos;
            effect.ptTo = isRecovery ? Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)) : Position.GetBossScorePanelPositionUI();
            effect.seatId = seatId;
            effect.count = count;
            if (seatId == Game.seatId)
            {
                int evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(2f, count, 102);//注册属性更新事件
                effect.evtId = evtId;
                Audio.PlayEffect("drop_diamond");
            }
        }

        /// <summary>
        /// Targets the same points as DropDiamond, for a generic item. For the local seat it
        /// registers a property event with 3f, the count and the item id, and plays a sound. Item
        /// 3122 also opens the "drop_torpedo" popup of "ui_activity_hunt_shark".
        /// </summary>
        private void DropItem(int seatId, int itemId, int itemCount, Vector2 fishPos, bool isRecovery)
        {
            var effect = Asset.LoadPrefab<GameEffectItemFly>(transform, "effect", "item_fly");
            effect.ptFrom = fishPos;
            effect.ptTo = isRecovery ? Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)) : Position.GetBossScorePanelPositionUI();
            effect.seatId = seatId;
            effect.itemCount = itemCount;
            effect.itemId = itemId;
            if (seatId == Game.seatId)
            {
                if (itemId == 3122)
                {
                    UIPopup.Load("ui_activity_hunt_shark", "drop_torpedo");
                }
                int evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3f, itemCount, itemId);
                Audio.PlayEffect("drop_item");
            }
        }

        /// <summary>
        /// Leaves the flight to GameEffectDropLaser.Play; only the local seat hears the sound.
        /// </summary>
        public void DropLaser(int seatId, int itemId, int itemCount, Vector2 fishPos, int gain, bool isRecovery)
        {
            var effect = Asset.LoadPrefab<GameEffectDropLaser>(transform, "effect", "drop_laser");
            effect.Play(seatId, itemId, itemCount, fishPos, true);
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("drop_crystal");
            }
        }

        /// <summary>
        /// Works like DropItem for crystal ids, using the crystal prefab and sound.
        /// </summary>
        private void DropCrystal(int seatId, int itemId, int itemCount, Vector2 fishPos, bool isRecovery)
        {
            var effect = Asset.LoadPrefab<GameEffectCrystalFly>(transform, "effect", "crystal_fly");
            effect.ptFrom = fishPos;
            effect.ptTo = isRecovery ? Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)) : Position.GetBossScorePanelPositionUI();
            effect.seatId = seatId;
            effect.itemCount = itemCount;
            effect.itemId = itemId;
            if (seatId == Game.seatId)
            {
                int evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(3f, itemCount, itemId);
                Audio.PlayEffect("drop_crystal");
            }
        }
    }
}
