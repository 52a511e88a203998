/*
 * Connects a NetSocket to game code. Callers register handlers per command string with Listen or
 * ListenCS, and Connect builds the socket with four callbacks. Send, FireVerify and the catch
 * verifications pass outgoing data on only while the connection is marked ready. Incoming messages
 * arrive on socket threads through OnRecv and wait in a locked queue until Update drains them on
 * its caller's thread, handing each to the handlers registered for its command. Connect results
 * and errors are posted through EventCenter, but a close becomes a queued socket_closed message,
 * so it reaches listeners in order after earlier data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class NetCenter
    {
        /// <summary>
        /// Single shared instance, created when the class is first used; every static member works
        /// on it.
        /// </summary>
        public static NetCenter inst { get { return _inst; } }
        private static NetCenter _inst = new NetCenter();

        private List<DelayAction> delayActions = new List<DelayAction>();

        class DelayAction
        {
            public Action<object> cb;
            public MsgBase msg;

            public DelayAction(Action<object> cb, MsgBase msg)
            {
                this.cb = cb;
                this.msg = msg;
            }
        }
        /// <summary>
        /// Handlers keyed by command: msgs entries receive a MsgBase or the raw JObject, and csmsgs
        /// entries receive the command plus the compact JSON text.
        /// </summary>
        private Dictionary<string, Action<object>> msgs = new Dictionary<string, Action<object>>();
        private Dictionary<string, Action<string, object>> csmsgs = new Dictionary<string, Action<string, object>>();
        /// <summary>
        /// Filled by socket threads and drained by Update, so every access holds a lock on the
        /// queue itself.
        /// </summary>
        private Queue<JObject> queue = new Queue<JObject>();
        private int bossEndTime = 0;

        private NetSocket netSocket = null;
        /// <summary>
        /// True only between a successful handshake in OnConnect and a close, an error or a Close
        /// call; outgoing calls are rejected while it is false.
        /// </summary>
        private bool ready = false;

        /// <summary>
        /// Removing cb before adding it keeps a single copy per command even when the same delegate
        /// is registered repeatedly. A key whose handlers were all ignored holds null, and adding
        /// to null yields cb alone.
        /// </summary>
        public static void Listen(string cmd, Action<object> cb)
        {
            if (!inst.msgs.ContainsKey(cmd))
            {
                inst.msgs[cmd] = cb;
                return;
            }
            inst.msgs[cmd] -= cb;
            inst.msgs[cmd] += cb;
        }

        /// <summary>
        /// The key stays even when its last handler is removed, so the stored value can become
        /// null; Update skips null entries.
        /// </summary>
        public static void Ignore(string cmd, Action<object> cb)
        {
            if (inst.msgs.ContainsKey(cmd))
            {
                inst.msgs[cmd] -= cb;
            }
        }

        public static void ListenCS(string cmd, Action<string, object> cb)
        {
            if (!inst.csmsgs.ContainsKey(cmd))
            {
                inst.csmsgs[cmd] = cb;
                return;
            }
            inst.csmsgs[cmd] -= cb;
            inst.csmsgs[cmd] += cb;
        }

        public static void IgnoreCS(string cmd, Action<string, object> cb)
        {
            if (inst.csmsgs.ContainsKey(cmd))
            {
                inst.csmsgs[cmd] -= cb;
            }
        }

        /// <summary>
        /// Any previous socket is stopped first. The new NetSocket begins connecting on its own
        /// thread as soon as it is constructed, and its results come back through the four
        /// callbacks.
        /// </summary>
        public static void Connect(string server, int port)
        {
            Debug.LogWarning("connect to " + server + ":" + port);
            if (inst.netSocket != null)
            {
                inst.netSocket.Stop();
            }
            inst.netSocket = new NetSocket(server, port, inst.OnConnect, inst.OnRecv, inst.OnError, inst.OnClose);
        }

        /// <summary>
        /// Drops messages that have been received but not yet dispatched by Update.
        /// </summary>
        public static void Clear()
        {
            lock (inst.queue)
            {
                inst.queue.Clear();
            }
        }

        public static void Close()
        {
            if (inst.netSocket != null)
            {
                Debug.LogWarning("Close socket by Close");
                // Cleared before stopping, so sends made from here on report socket_not_connected
                // instead of reaching a stopped socket.
                inst.ready = false;
                inst.netSocket.Stop();
                inst.netSocket = null;
            }
        }

        public static void Send(JObject jobj)
        {
            // Outgoing data is dropped, not buffered, when there is no ready connection; callers
            // learn of it only through the socket_not_connected event.
            if (inst.netSocket == null || inst.ready == false)
            {
                EventCenter.Post("socket_not_connected");
                return;
            }
            string json = jobj.ToString(Formatting.None);
            inst.netSocket.Send(json);
        }

        public static void FireVerify(long userId, long tableId, int seatId, int weaponId, float x, float y, int bulletId)
        {
            if (inst.netSocket == null || inst.ready == false)
            {
                EventCenter.Post("socket_not_connected");
                return;
            }
            inst.netSocket.FireVerify(userId, tableId, seatId, weaponId, x, y, bulletId);
        }

        public static void CatchVerify(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
        {
            if (inst.netSocket == null || inst.ready == false)
            {
                EventCenter.Post("socket_not_connected");
                return;
            }
            inst.netSocket.CatchVerify(userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry);
        }
        public static void CatchVerify2(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
        {
            if (inst.netSocket == null || inst.ready == false)
            {
                EventCenter.Post("socket_not_connected");
                return;
            }
            inst.netSocket.CatchVerify2(userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry);
        }
        /// <summary>
        /// Runs on the socket's receive thread. NetSocket reports success only after the first
        /// header of the connection arrives. ready is set before NetSender.BindUser, so any Send
        /// made from there passes the ready check.
        /// </summary>
        private void OnConnect(bool success)
        {
            Debug.LogWarning("NetCenter.OnConnect");
            if (success)
            {
                ready = true;
                NetSender.BindUser();
                EventCenter.Post("socket_connect_success");
            }
            else
            {
                netSocket = null;
                EventCenter.Post("socket_connect_failed");
            }
        }

        /// <summary>
        /// Called from the receive thread; the message is only queued here, and handlers run later
        /// inside Update.
        /// </summary>
        private void OnRecv(JObject jobj)
        {
            lock (queue)
                queue.Enqueue(jobj);
        }

        /// <summary>
        /// Turns the close into a queued socket_closed message, so listeners see it after every
        /// message received before it, on the thread that calls Update.
        /// </summary>
        private void OnClose()
        {
            ready = false;
            netSocket = null;
            JObject jobj = new JObject();
            jobj.Add("cmd", "socket_closed");
            OnRecv(jobj);
        }

        /// <summary>
        /// Unlike a close, an error is posted straight from the socket thread through EventCenter
        /// rather than through the queue.
        /// </summary>
        private void OnError()
        {
            ready = false;
            netSocket = null;
            EventCenter.Post("socket_connect_error");
        }

        public NetCenter()
        {
        }

        public void Start()
        {
        }

        /// <summary>
        /// Drains the whole queue per call, holding the lock only while dequeuing so socket threads
        /// are not blocked while handlers run. A null entry also ends the loop for this call.
        /// </summary>
        public void Update()
        {
            while (true)
            {
                JObject jobj = null;
                lock (queue)
                {
                    if (queue.Count > 0)
                    {
                        jobj = queue.Dequeue();
                    }
                }
                if (jobj == null)
                    break;
                try
                {
                    string cmd = Utils.GetCmdAction(jobj);
                    Action<object> func;
                    Action<string, object> func_cs;
                    // A handler registered with Listen gets the typed message when MsgBase.Convert
                    // builds one for this command, and the raw JObject otherwise.
                    if (msgs.TryGetValue(cmd, out func) && func != null)
                    {
                        MsgBase msg = MsgBase.Convert(cmd, jobj);
                        if (msg == null)
                        {
                            func(jobj);
                        }
                        else
                        {
                            func(msg);
                        }
                    }
                    // String handlers run as well, so one command can reach both kinds of handler;
                    // they receive the JSON serialized without indentation.
                    if (csmsgs.TryGetValue(cmd, out func_cs) && func_cs != null)
                    {
                        func_cs(cmd, jobj.ToString(Formatting.None));
                    }

                } catch (Exception e) {
                    // An exception from command lookup, conversion or a handler is logged, and the
                    // loop moves on to the next queued message, so one bad message does not stall
                    // the rest.
                    Debug.LogErrorFormat("NetCenter exception: {0}\nstacktrace: {1}", e.ToString(), e.StackTrace);
                }
            }
        }
    }
}
