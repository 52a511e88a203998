/*
 * Routes named events to callbacks held in static dictionaries. A listener can register as a
 * full-argument handler, as a single-argument handler wrapped into a full one, or as a CS handler
 * that also receives the event name. Trigger calls the handlers at once on the calling thread.
 * Post only queues the event under a lock, so that Update can dispatch it later on whichever
 * thread calls Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 事件中心：Trigger 立即派发；Post 可在网络线程调用，放进队列，由主线程 Update 派发
    public class EventCenter
    {
        private static Dictionary<string, Action<object[]>> events = new Dictionary<string, Action<object[]>>();
        private static Dictionary<string, Action<string, object[]>> csevents = new Dictionary<string, Action<string, object[]>>();
        private static Dictionary<Action<object>, Action<object[]>> singles = new Dictionary<Action<object>, Action<object[]>>();
        private static Queue<KeyValuePair<string, object[]>> posted = new Queue<KeyValuePair<string, object[]>>();

        public static void Listen(string evt, Action<object[]> cb)
        {
            Action<object[]> old;
            events.TryGetValue(evt, out old);
            // Removing before adding keeps one copy of a callback per event, so listening twice
            // still fires once. When there is no old delegate, null - cb stays null and the result
            // is just cb.
            events[evt] = (old - cb) + cb;
        }

        public static void Ignore(string evt, Action<object[]> cb)
        {
            Action<object[]> old;
            if (events.TryGetValue(evt, out old))
            {
                // Removing the last callback leaves a null value under the key instead of removing
                // the key; Trigger checks for that null.
                events[evt] = old - cb;
            }
        }

        // 只关心第一个参数的监听
        public static void Listen(string evt, Action<object> cb)
        {
            Action<object[]> wrap;
            if (!singles.TryGetValue(cb, out wrap))
            {
                // The wrapper is cached per callback so that Ignore can find the same delegate to
                // remove. It passes args[0], or null when there are no arguments.
                wrap = args => cb(args != null && args.Length > 0 ? args[0] : null);
                singles[cb] = wrap;
            }
            Listen(evt, wrap);
        }

        public static void Ignore(string evt, Action<object> cb)
        {
            Action<object[]> wrap;
            if (singles.TryGetValue(cb, out wrap))
            {
                // A callback never given to the single-argument Listen has no wrapper, so this
                // call does nothing.
                Ignore(evt, wrap);
            }
        }

        public static void ListenCS(string evt, Action<string, object[]> cb)
        {
            Action<string, object[]> old;
            csevents.TryGetValue(evt, out old);
            csevents[evt] = (old - cb) + cb;
        }

        public static void IgnoreCS(string evt, Action<string, object[]> cb)
        {
            Action<string, object[]> old;
            if (csevents.TryGetValue(evt, out old))
            {
                csevents[evt] = old - cb;
            }
        }

        public static void Trigger(string evt, params object[] args)
        {
            Action<object[]> cb;
            if (events.TryGetValue(evt, out cb) && cb != null)
            {
                // Each handler runs in its own try, so one throwing handler is logged and the rest
                // still run.
                foreach (Action<object[]> one in cb.GetInvocationList())
                {
                    try
                    {
                        one(args);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("EventCenter {0} exception: {1}", evt, e);
                    }
                }
            }
            Action<string, object[]> cs;
            if (csevents.TryGetValue(evt, out cs) && cs != null)
            {
                // CS handlers run after the others as one multicast call with no per-handler
                // catch, so an exception there propagates to the caller of Trigger.
                cs(evt, args);
            }
        }

        public static void Post(string evt, params object[] args)
        {
            lock (posted)
            {
                posted.Enqueue(new KeyValuePair<string, object[]>(evt, args));
            }
        }

        // 主线程每帧调用，派发 Post 的事件
        public static void Update()
        {
            // The lock is held only while one item is taken. Handlers therefore run unlocked and
            // may Post more events, which this same loop dispatches before returning.
            while (true)
            {
                KeyValuePair<string, object[]> one;
                lock (posted)
                {
                    if (posted.Count == 0)
                        break;
                    one = posted.Dequeue();
                }
                Trigger(one.Key, one.Value);
            }
        }
    }
}
