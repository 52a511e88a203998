/*
 * Keeps a list of periodic callbacks. On each Update(dt) every item adds dt and fires at most once
 * when its interval is reached. An item with a finite repeat count is removed on its last firing,
 * before the callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 定时回调：每 interval 秒调用一次；repeat 为次数，0 或负数为一直重复。由 Global 每帧驱动
    public class Timers
    {
        public static Timers inst = new Timers();

        class Item
        {
            public float interval;
            public int repeat;
            public float elapsed;
            public Action<object> callback;
        }

        List<Item> items = new List<Item>();

        // 同一个回调只保留一个
        public void Add(float interval, int repeat, Action<object> callback)
        {
            // Re-adding a callback replaces the old entry, which also restarts its elapsed time.
            Remove(callback);
            items.Add(new Item { interval = interval, repeat = repeat, callback = callback });
        }

        public void Remove(Action<object> callback)
        {
            items.RemoveAll(t => t.callback == callback);
        }

        internal void Update(float dt)
        {
            // Iterates over a snapshot so callbacks can add or remove timers; the Contains check
            // skips items already removed during this pass.
            foreach (Item t in items.ToArray())
            {
                if (!items.Contains(t))
                    continue;
                t.elapsed += dt;
                if (t.elapsed < t.interval)
                    continue;
                t.elapsed -= t.interval;
                // Example: repeat 3 fires three times, and the item is removed on the third. With
                // 0 or a negative count the condition short-circuits, the count is never
                // decremented and the item repeats indefinitely.
                if (t.repeat > 0 && --t.repeat == 0)
                    items.Remove(t);
                try
                {
                    t.callback(null);
                }
                catch (Exception e)
                {
                    // A throwing callback is logged and the loop goes on with the remaining
                    // timers.
                    Debug.LogException(e);
                }
            }
        }
    }
}
