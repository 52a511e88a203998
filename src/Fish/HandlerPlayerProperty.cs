/*
 * Keeps the local player's currency and item counts, and lets reward gains wait before they are
 * applied. Gains go through RegisterPropertyEvent into evtLists. FixedUpdate applies each entry
 * through AddProperty once its delay runs out or 60 seconds pass, and OnEvtAddProperty applies an
 * entry early by its id. While nothing is pending and the game is not in single mode, FixedUpdate
 * resyncs all values from Me and Bag about once a second. Each refresh or gain fires EventCenter
 * events so listeners can redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class PropertyEvents
    {
        /// <summary>
        /// Event name for applying a pending gain early; the first argument must be the boxed int
        /// id returned by RegisterPropertyEvent.
        /// </summary>
        public static string event_add_property = "event_add_property";
    }

    public class HandlerPlayerProperty : MonoBehaviour
    {
        public class PropertyType : Fish.PropertyType { }
        /// <summary>
        /// Created lazily on first access of inst, on a new GameObject that survives scene loads.
        /// </summary>
        public static HandlerPlayerProperty _inst;
        public static HandlerPlayerProperty inst
        {
            get
            {
                if (_inst == null)
                {
                    var go = new GameObject("HandlerPlayerProperty");
                    _inst = go.AddComponent<HandlerPlayerProperty>();
                    DontDestroyOnLoad(go);
                }
                return _inst;
            }
        }
        /// <summary>
        /// Subscriptions start in Start, so events fired before the instance's first frame are not
        /// handled.
        /// </summary>
        void Start()
        {
            EventCenter.Listen(PropertyEvents.event_add_property, OnEvtAddProperty);
            EventCenter.Listen("player_leave", OnEvtPlayerLeave);
            EventCenter.Listen("item_list_recive", OnEvtItemListReceive);
        }
        //同步抽屉数据,lobby与game
        public void SyncUserData()
        {
            // Pending gains are dropped before the totals are reread, so a queued gain is not
            // added again on top of a total that already includes it.
            ClearEvtList();

            gold = Me.HandlerGetGold();
            diamond = Me.HandlerGetDiamond();
            medal = Me.HandlerGetMedal();
            conch = Me.HandlerGetConch();

            // Item counts come from Bag; an item missing from the bag counts as 0.
            locking = ItemCount(ItemDef.Lock);      //锁定
            freeze = ItemCount(ItemDef.Freezing);   //冰冻
            summon = ItemCount(ItemDef.Summon);     //召唤
            fury = ItemCount(ItemDef.Fury);         //狂暴
            laser1 = ItemCount(ItemDef.Laser1);
            laser2 = ItemCount(ItemDef.Laser2);
            laser3 = ItemCount(ItemDef.Laser3);
            laser4 = ItemCount(ItemDef.Laser4);
            bomb = ItemCount(ItemDef.Bomb);
            superBomb = ItemCount(ItemDef.superBomb);
            compass = ItemCount(ItemDef.Compass);
            monopoly_dice = ItemCount(ItemDef.monopolyDice);

            // Gold and diamond events carry the user id and the new total; this refresh sends no
            // third flag, unlike SetPlayerData.
            EventCenter.Trigger("gold_info_change", Me.userId, gold);
            EventCenter.Trigger("conch_info_chg");
            EventCenter.Trigger("diamond_info_change", Me.userId, diamond);
            EventCenter.Trigger("item_info_chg");
        }
        //用户主动修改数据,比如从login请求过来
        public void SetPlayerData(MsgUserInfo userInfo)
        {
            // Only pending gold and diamond entries are dropped, walking backwards so RemoveAt
            // does not shift entries not yet checked; entries for other ids, Medal included, stay
            // queued and still apply later.
            for (int i = evtLists.Count - 1; i >= 0; i--)
            {
                if (evtLists[i].itemId == ItemDef.Gold
                    || evtLists[i].itemId == ItemDef.Diamond)
                    evtLists.RemoveAt(i);
            }

            gold = userInfo.udata.chip;
            diamond = userInfo.udata.diamond;
            medal = userInfo.udata.coupon;
            conch = userInfo.udata.conch;

            // The extra true argument marks these as direct sets, unlike the unflagged triggers
            // from SyncUserData and AddProperty.
            EventCenter.Trigger("gold_info_change", Me.userId, gold, true);
            EventCenter.Trigger("conch_info_chg");
            EventCenter.Trigger("diamond_info_change", Me.userId, diamond, true);
        }
        /// <summary>
        /// Same as the MsgUserInfo overload, reading the inner UData directly; the conch event
        /// fires last here.
        /// </summary>
        public void SetPlayerData(MsgUserInfo.UData udata)
        {
            for (int i = evtLists.Count - 1; i >= 0; i--)
            {
                if (evtLists[i].itemId == ItemDef.Gold
                    || evtLists[i].itemId == ItemDef.Diamond)
                    evtLists.RemoveAt(i);
            }

            gold = udata.chip;
            diamond = udata.diamond;
            medal = udata.coupon;
            conch = udata.conch;

            EventCenter.Trigger("gold_info_change", Me.userId, gold, true);
            EventCenter.Trigger("diamond_info_change", Me.userId, diamond, true);
            EventCenter.Trigger("conch_info_chg");
        }
        public void OnEvtItemListReceive(params object[] arr)
        {
            // Entries whose id has an item config are dropped because the received bag already
            // holds their new counts; currency entries without item config stay queued.
            for (int i = evtLists.Count - 1; i >= 0; i--)
            {
                if (Config.GetItem(evtLists[i].itemId) != null)
                    evtLists.RemoveAt(i);
            }
            locking = ItemCount(ItemDef.Lock);      //锁定
            freeze = ItemCount(ItemDef.Freezing);   //冰冻
            summon = ItemCount(ItemDef.Summon);     //召唤
            fury = ItemCount(ItemDef.Fury);         //狂暴
            laser1 = ItemCount(ItemDef.Laser1);
            laser2 = ItemCount(ItemDef.Laser2);
            laser3 = ItemCount(ItemDef.Laser3);
            laser4 = ItemCount(ItemDef.Laser4);
            bomb = ItemCount(ItemDef.Bomb);
            superBomb = ItemCount(ItemDef.superBomb);
            compass = ItemCount(ItemDef.Compass);
            monopoly_dice = ItemCount(ItemDef.monopolyDice);
            EventCenter.Trigger("item_info_chg");
        }
        private int ItemCount(int itemId)
        {
            // Returns the bag count, or 0 when the bag has no record of the item.
            var BagItemInfo = Bag.inst.GetItemInfoById(itemId);
            if (BagItemInfo == null)
                return 0;
            else
                return BagItemInfo.count;
        }
        /// <summary>
        /// Pending gains waiting to be applied, in registration order.
        /// </summary>
        public List<Property> evtLists = new List<Property>();

        //最长有效时隔
        private int maxDelTime = 60;

        /// <summary>
        /// One pending gain: duration counts down to the apply time, delta counts up toward
        /// maxDelTime. The constructor maps delay to duration, rewardNum to count and rewardType to
        /// itemId.
        /// </summary>
        public class Property
        {
            public string evt;
            public float duration;
            public int count;
            public int itemId;
            public float delta;
            public int evtId;
            public Property(float delay,int rewardNum, int rewardType, int eventId)
            {
                this.duration = delay;
                this.count = rewardNum;
                this.itemId = rewardType;
                this.evtId = eventId;
            }
        }

        public long gold;
        public long diamond;
        public int medal;      //勋章不参与奖励播报
        public int conch;

        public int locking;     //锁定
        public int freeze;      //冰冻
        public int summon;      //召唤
        public int fury;        //狂暴
        public int laser1;
        public int laser2;
        public int laser3;
        public int laser4;
        public int bomb;
        public int superBomb;
        public int compass;
        public int monopoly_dice;
        /// <summary>
        /// Seconds accumulated while no gain is pending; it drives the once-a-second resync.
        /// </summary>
        public float sysDelta = 0f;
        /// <summary>
        /// With a fixedDeltaTime of 0.02, an entry with duration 1 is applied after 50 steps; one
        /// with duration 100 is applied when delta reaches 60, after 3000 steps.
        /// </summary>
        void FixedUpdate()
        {
            if (evtLists.Count > 0)
            {
                for (int i = 0; i < evtLists.Count; i++)
                {
                    Property p = evtLists[i];
                    p.delta += Time.fixedDeltaTime;
                    p.duration -= Time.fixedDeltaTime;
                    if (p.duration <= 0 || p.delta >= maxDelTime)
                    {
                        AddProperty(p.count, p.itemId);
                        evtLists.Remove(p);
                    }
                }
                // Any pending entry restarts the resync wait, so a resync happens only after the
                // list has been empty for over a second.
                sysDelta = 0f;
            }
            else
            {
                sysDelta += Time.fixedDeltaTime;
                // Single mode never resyncs; the local counts stay authoritative.
                if (Game.isSingleMode)
                    return;
                if (sysDelta > 1f)
                {
                    sysDelta = 0f;
                    SyncUserData();
                    GameEffectSettleBox.GetAllSettleBox();
                }

                // The id counter wraps only when it has passed 500 and no entry is pending, so no
                // queued entry still holds an id that gets reused.
                if (eventId > 500)
                {
                    eventId = 0;
                }
            }
        }

        private int eventId = 0;
        /// <summary>
        /// Returns the new entry's id, starting at 1, which can be sent with event_add_property to
        /// apply the gain early.
        /// </summary>
        public int RegisterPropertyEvent(float duration, int count, int itemId)
        {
            eventId++;
            Property e = new Property(duration, count, itemId, eventId);
            evtLists.Add(e);
            return eventId;
        }

        /// <summary>
        /// Adds count to the field matching propertyType. Gold with count 0 fires no event, diamond
        /// always fires, medal fires none, and ids not listed, conch among them, are ignored.
        /// </summary>
        void AddProperty(int count, int propertyType)
        {
            switch (propertyType)
            {
                case ItemDef.Gold:
                    if (count != 0)
                    {
                        gold += count;
                        EventCenter.Trigger("gold_info_change", Me.userId, gold);
                    }
                    break;
                case ItemDef.Diamond:
                    diamond += count;
                    EventCenter.Trigger("diamond_info_change", Me.userId, diamond);
                    break;
                case ItemDef.Medal:
                    medal += count;
                    break;
                case ItemDef.Laser1:
                    laser1 += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Laser2:
                    laser2 += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Laser3:
                    laser3 += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Laser4:
                    laser4 += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Lock:
                    locking += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Summon:
                    summon += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Freezing:
                    freeze += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Bomb:
                    bomb += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.superBomb:
                    superBomb += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Fury:
                    fury += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.Compass:
                    compass += count;
                    EventCenter.Trigger("item_info_chg");
                    break;
                case ItemDef.monopolyDice:
                    monopoly_dice += count;
                    EventCenter.Trigger("item_info_chg");
                    // Dice changes also fire a separate event beyond the general item refresh.
                    EventCenter.Trigger("evt_monopoly_item_change");
                    break;
                default:
                    break;
            }
        }

        void OnEvtAddProperty(params object[] arr)
        {
            // Applies the matching entry at once instead of waiting for its delay.
            int evtId = (int)arr[0];
            for (int i = 0; i < evtLists.Count; i++)
            {
                Property evt = evtLists[i];
                if (evt.evtId == evtId)
                {
                    AddProperty(evt.count, evt.itemId);
                    evtLists.Remove(evt);
                }
            }
        }

        void OnEvtPlayerLeave(params object[] arr)
        {
            // Only arr[0] is read; when it equals Me.userId, every pending gain is discarded
            // without being applied.
            int seat = (int)arr[0];
            int userId = (int)arr[0];
            if (seat == Me.userId)
            {
                ClearEvtList();
            }
        }
        public void ClearEvtList()
        {
            evtLists.Clear();
        }

        public void AddMedal(int count)
        {
            medal += count;
            EventCenter.Trigger("medal_info_chg");
        }
        /// <summary>
        /// When count exceeds medal, the value is left unchanged, but the event still fires.
        /// </summary>
        public void SubStractMedal(int count)
        {
            if (medal >= count)
                medal -= count;
            EventCenter.Trigger("medal_info_chg");
        }

        public void AddConch(int count)
        {
            conch += count;
            EventCenter.Trigger("conch_info_chg");
        }
        public void SubStractConch(int count)
        {
            // Unlike medal, conch is clamped: conch 3 minus 5 gives 0.
            if (conch >= count)
                conch -= count;
            else
                conch = 0;
            EventCenter.Trigger("conch_info_chg");
        }

        public void AddGold(int count)
        {
            // Gold gains are not immediate; they go through the queue with a 1-second delay.
            RegisterPropertyEvent(1, count, ItemDef.Gold);
        }

        public void AddDiamond(int count)
        {
            RegisterPropertyEvent(1, count, ItemDef.Diamond);
        }

        public void SubtractGold(long count)
        {
            // Subtraction is immediate; when gold is short, such as 50 against 80, nothing changes
            // and no event fires.
            if (gold >= count)
            {
                gold -= count;
                EventCenter.Trigger("gold_info_change", Me.userId, gold);
            }
        }

        public void SubtractDiamond(int count)
        {
            if (diamond >= count)
            {
                diamond -= count;
                EventCenter.Trigger("diamond_info_change", Me.userId, diamond);
            }
        }

        /// <summary>
        /// No lower bound is applied, so counts can go negative; GetItemCount clamps them when
        /// read. The refresh event fires even for an unknown id.
        /// </summary>
        public void SubtractItem(int itemId, int count = 1)
        {
            switch (itemId)
            {
                case ItemDef.Lock:
                    locking -= count;
                    break;
                case ItemDef.Freezing:
                    freeze -= count;
                    break;
                case ItemDef.Summon:
                    summon -= count;
                    break;
                case ItemDef.Laser1:
                    laser1 -= count;
                    break;
                case ItemDef.Laser2:
                    laser2 -= count;
                    break;
                case ItemDef.Laser3:
                    laser3 -= count;
                    break;
                case ItemDef.Laser4:
                    laser4 -= count;
                    break;
                case ItemDef.Bomb:
                    bomb -= count;
                    break;
                case ItemDef.superBomb:
                    superBomb -= count;
                    break;
                case ItemDef.Fury:
                    fury -= count;
                    break;
                case ItemDef.Compass:
                    compass -= count;
                    break;
                case ItemDef.monopolyDice:
                    monopoly_dice -= count;
                    break;
                default:
                    break;
            }
            EventCenter.Trigger("item_info_chg");
        }

        public void AddItem(int itemId, int count = 1)
        {
            switch (itemId)
            {
                case ItemDef.Lock:
                    locking += count;
                    break;
                case ItemDef.Freezing:
                    freeze += count;
                    break;
                case ItemDef.Summon:
                    summon += count;
                    break;
                case ItemDef.Laser1:
                    laser1 += count;
                    break;
                case ItemDef.Laser2:
                    laser2 += count;
                    break;
                case ItemDef.Laser3:
                    laser3 += count;
                    break;
                case ItemDef.Laser4:
                    laser4 += count;
                    break;
                case ItemDef.Bomb:
                    bomb += count;
                    break;
                case ItemDef.superBomb:
                    superBomb += count;
                    break;
                case ItemDef.Fury:
                    fury += count;
                    break;
                case ItemDef.Compass:
                    compass += count;
                    break;
                case ItemDef.monopolyDice:
                    monopoly_dice += count;
                    break;
                default:
                    break;
            }
            EventCenter.Trigger("item_info_chg");
        }

        /// <summary>
        /// Negative stored counts are reported as 0; unknown ids give 0.
        /// </summary>
        public int GetItemCount(int itemId)
        {
            switch (itemId)
            {
                case ItemDef.Lock:
                    return Math.Max(0, locking);
                case ItemDef.Freezing:
                    return Math.Max(0, freeze);
                case ItemDef.Summon:
                    return Math.Max(0, summon);
                case ItemDef.Laser1:
                    return Math.Max(0, laser1);
                case ItemDef.Laser2:
                    return Math.Max(0, laser2);
                case ItemDef.Laser3:
                    return Math.Max(0, laser3);
                case ItemDef.Laser4:
                    return Math.Max(0, laser4);
                case ItemDef.Bomb:
                    return Math.Max(0, bomb);
                case ItemDef.superBomb:
                    return Math.Max(0, superBomb);
                case ItemDef.Fury:
                    return Math.Max(0, fury);
                case ItemDef.Compass:
                    return Math.Max(0, compass);
                case ItemDef.monopolyDice:
                    return Math.Max(0, monopoly_dice);
                default:
                    return 0;
            }
        }
    }
}
