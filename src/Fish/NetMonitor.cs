/*
 * Tracks the game-server connection as a scene-persistent singleton and drives recovery.
 * networkState goes to connecting in Connect or StartReconnect, and to connected on a
 * connect-finish or connect-success event. Closed, failed and error events drop it to default once
 * per outage and hand off to CheckNetwork, which asks the platform SDK before the reconnect
 * dialog. Update times the gap since the last received heartbeat while SendHeartBeat pings every
 * five seconds, and Close is the only place that stops that coroutine.
 */
using DG.Tweening;
using UnityEngine;
using System;

namespace Fish {

    public class NetMonitor : MonoBehaviour {

        //-- 网络状态常量
        public static int NETWORK_STATE_DEFAULT = 0;
        public static int NETWORK_STATE_CONNECTING = 1;
        public static int NETWORK_STATE_CONNECTED = 2;

        public int networkState = NETWORK_STATE_DEFAULT;

        /// <summary>
        /// Set by Awake or created on a fresh GameObject by Inst on first access.
        /// </summary>
        private static NetMonitor inst;

        public static string serverHost;
        public static int serverPort;

        private float lastHeartbeatTime;
        private float nextTipsTime;

        private Coroutine heartbeat;
        public static NetMonitor Inst {
            get {
                if (inst == null) {
                    GameObject go = new GameObject("NetMonitor");
                    inst = go.AddComponent<NetMonitor>();
                }
                return inst;
            }
        }

        /// <summary>
        /// A duplicate destroys only its own component, not its GameObject, so the first instance
        /// keeps its subscriptions; DontDestroyOnLoad keeps the survivor through the scene loads it
        /// triggers.
        /// </summary>
        void Awake() {
            if (inst != null) {
                Destroy(this);
                Debug.LogWarning("NetworkMonitor singleton error!");
            }
            else {
                inst = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        void OnEnable() {
            EventCenter.Listen("socket_connect_success", OnEvtConnectSuccess);
            EventCenter.Listen("socket_connect_failed", OnEvtConnectFailed);
            EventCenter.Listen("socket_connect_finish", OnSocketConnnectFinish);
            EventCenter.Listen("socket_connect_error", OnSocketConnnectError);
            EventCenter.Listen("socket_recv_heartbeat", OnSocketRecvHeartbeat);
            EventCenter.Listen("login_finish", OnEvtLoginFinish);
            NetCenter.Listen("logout", OnMessageLogout);
            NetCenter.Listen("socket_closed", OnMessageSocketClosed);
        }

        void OnDisable() {
            EventCenter.Ignore("socket_connect_success", OnEvtConnectSuccess);
            EventCenter.Ignore("socket_connect_failed", OnEvtConnectFailed);
            EventCenter.Ignore("socket_connect_error", OnSocketConnnectError);
            EventCenter.Ignore("socket_connect_finish", OnSocketConnnectFinish);
            EventCenter.Ignore("socket_recv_heartbeat", OnSocketRecvHeartbeat);
            EventCenter.Ignore("login_finish", OnEvtLoginFinish);
            NetCenter.Ignore("logout", OnMessageLogout);
            NetCenter.Ignore("socket_closed", OnMessageSocketClosed);
        }

        public bool CheckState() {
            return networkState == NETWORK_STATE_CONNECTED;
        }

        /// <summary>
        /// The CONNECTING guard makes repeated failures show a single dialog. The game is released
        /// and the lobby loaded first, and only the dialog's confirm callback dials again: at once
        /// if the lobby is current, otherwise after one second.
        /// </summary>
        void StartReconnect(string tips) {
            if (networkState != NETWORK_STATE_CONNECTING) {
                networkState = NETWORK_STATE_CONNECTING;

                if (Game.playing || SceneGame.SCENE_GAME.Equals(Global.currentScene)) {
                    Game.Release();
                }
                if (!SceneLobby.SCENE_LOBBY.Equals(Global.currentScene)) {
                    SceneLoading.LoadScene("lobby", SceneLobby.SCENE_LOBBY);
                }

                MessageBox.Inst.ShowWithDestroy(() => {}, tips, () => {
                    // -- 确认
                    if (SceneLobby.SCENE_LOBBY.Equals(Global.currentScene)) {
                        StartCoroutine(Reconnect(0));
                    } else {
                        StartCoroutine(Reconnect(1));
                    }
                });
            }
        }

        /// <summary>
        /// Closing first sets networkState to default, so a later socket-closed event does not
        /// start a reconnect over the logout dialog.
        /// </summary>
        void OnMessageLogout(object args) {
            MsgLogout msg = (MsgLogout)args;
            Debug.LogWarningFormat("OnMsgLogout reason={0}", msg.reason);
            Close();
            NetCenter.Clear();
            Me.ForceLogout();
            MessageBox.Inst.ShowWithDestroy(() => {
                // -- 确定
            }, msg.info, () => {
                // -- 确认
                if (msg.isReload) {
                    // A reload request wipes Lua state, assets and config before the preload
                    // scene; otherwise only the login scene loads.
                    LuaUtils.Reset();
                    Asset.ReleaseAll();
                    Config.Reset();
                    SceneLoading.LoadScene("preload", null);
                } else {
                    SceneLoading.LoadScene("login", null);
                }
            });
        }

        void OnMessageSocketClosed(object args) {
            Debug.LogWarning("OnMessageSocketClosed");
            // Switching to default before CheckNetwork makes duplicate close, fail or error events
            // of the same outage do nothing until a new attempt changes the state.
            if (networkState != NETWORK_STATE_DEFAULT) {
                networkState = NETWORK_STATE_DEFAULT;
                CheckNetwork(Config.Str("网络连接已断开，正在重试"));
            }
        }

        void CheckNetwork(string tips) {
            Debug.LogWarning("xoxoxo CheckNetwork networkState=" + networkState);
            // Status -2 leads to the maintenance dialog and the login scene instead of a
            // reconnect; any other status goes to StartReconnect.
            Framework4Unity.Instance.sdkInterface.checkNetwork((status)=> {
                if (status == -2) {
                    MessageBox.Inst.ShowWithDestroy(() => {
                        // -- 确定
                    }, Config.Str("服务器正在更新维护，请稍后再试"), () => {
                        Close();
                        SceneLoading.LoadScene("login", SceneLobby.SCENE_LOBBY);
                    });
                } else {
                    StartReconnect(tips);
                }
            });
        } 

        /// <summary>
        /// While connected, more than 10 seconds without a heartbeat closes the socket and starts
        /// recovery, and 7 to 10 seconds shows a tip at most every 5 seconds. E.g. last heartbeat
        /// at 100 s: at 108 s the tip shows and the next is allowed at 113 s; at 110.5 s the
        /// connection closes.
        /// </summary>
        void Update() {
            //- 心跳检测
            if (networkState == NETWORK_STATE_CONNECTED) {
                var curTime = Time.time;
                var diff = curTime - lastHeartbeatTime;
                if (diff > 10f) {
                    Inst.Close();
                    networkState = NETWORK_STATE_DEFAULT;
                    CheckNetwork(Config.Str("网络连接已断开,正在玩命重连"));
                } else if (diff > 7f && curTime > nextTipsTime) {
                    nextTipsTime = curTime + 5f;
                    MessageTip.Inst.Show(Config.Str("网络不给力，正在玩命重连"), 2);
                }
                // Identity re-checks run only for unverified or under-18 users; for others
                // nextCheckTime is not advanced, so this test repeats every frame.
                if ((int)curTime >= Global.nextCheckTime) {
                    if (!Global.verified || Me.authenAge < 18) {
                        Framework4Unity.Instance.sdkInterface.CheckUserIdentify(Global.token, true, Global.checkInterval);
                        Global.nextCheckTime = (int)curTime + Global.checkInterval;
                    }
                }
            }
        }

        // -- 连接成功
        void OnSocketConnnectFinish(object[] arr) {
            Debug.LogWarning("NetMonitor OnSocketConnnectFinish networkState=" + NETWORK_STATE_CONNECTED);
            // Without resetting the heartbeat clock here and in OnEvtConnectSuccess, Update would
            // measure from a stale time and drop the fresh connection at once.
            networkState = NETWORK_STATE_CONNECTED;
            lastHeartbeatTime = Time.time; // 重置心跳时间
        }

        void OnEvtConnectSuccess(object[] arr) {
            Debug.LogWarning("NetMonitor OnEvtConnectSuccess networkState=" + NETWORK_STATE_CONNECTED);
            networkState = NETWORK_STATE_CONNECTED;
            lastHeartbeatTime = Time.time; // 重置心跳时间
            BI.Inst.ReportBi(120041);
            // Started only when none is running; Close clears the handle so the next successful
            // connect starts a new one.
            if (heartbeat == null) {
                heartbeat = StartCoroutine(SendHeartBeat());
            }
            if (!GuideManager.inst.IsSkipForceGuide() && Me.exp == 0) {
                SceneLobby.autoPlayedState = false;
            }
        }

        // -- 连接失败
        void OnEvtConnectFailed(object[] arr) {
            Debug.LogWarning("NetMonitor OnEvtConnectFailed networkState=" + NETWORK_STATE_DEFAULT);
            if (networkState != NETWORK_STATE_DEFAULT) {
                networkState = NETWORK_STATE_DEFAULT;
                CheckNetwork(Config.Str("网络连接失败，正在重试"));
            }
        }

        //-- socket 错误
        void OnSocketConnnectError(object[] parms) {
            Debug.LogWarning("OnSocketConnnectError");
            if (networkState != NETWORK_STATE_DEFAULT) {
                networkState = NETWORK_STATE_DEFAULT;
                CheckNetwork(Config.Str("网络连接已断开，正在重试"));
            }
        }

        void OnSocketNotConnected(object[] parms) {
        }

        void OnSocketRecvHeartbeat(object[] parms) {
            lastHeartbeatTime = Time.time; // 重置心跳时间
        }

        //--- 对外调用 ---//
        public void Connect(string host, int port) {
            // Kept in statics so Reconnect can dial the same server later.
            serverHost = host;
            serverPort = port;
            Debug.LogWarning("NetMonitor Connect to " + serverHost + ":" + serverPort);
            Debug.LogWarning("NetMonitor Connect networkState=" + NETWORK_STATE_CONNECTING);
            networkState = NETWORK_STATE_CONNECTING;
            NetCenter.Connect(serverHost, serverPort);
        }

        void OnEvtLoginFinish(object[] arr) {
            Debug.Log("NetMonitor OnEvtLoginFinish");
            // Outside the lobby the game is released before loading it; players with zero exp load
            // the lobby without the SCENE_LOBBY argument.
            if (Global.currentScene != SceneLobby.SCENE_LOBBY) {
                Game.Release();
            }
            if (Me.exp == 0) {
                SceneLoading.LoadScene("lobby", null);
            } else {
                SceneLoading.LoadScene("lobby", SceneLobby.SCENE_LOBBY);
            }
        }

        /// <summary>
        /// Setting default before closing means a resulting socket-closed event finds default and
        /// does not trigger a reconnect.
        /// </summary>
        public void Close() {
            networkState = NETWORK_STATE_DEFAULT;
            NetCenter.Close();
            
            if (heartbeat != null) {
                StopCoroutine(heartbeat);
                heartbeat = null;
            }
        }
        
        //-- 重连协程
        System.Collections.IEnumerator Reconnect(int seconds) {
            // Waits the given seconds, or one frame when zero, then redials the stored host;
            // networkState stays CONNECTING from StartReconnect until a connect event changes it.
            Debug.LogWarning("reconnect after " + seconds + " seconds");
            
            if (seconds > 0) {
                yield return new WaitForSeconds(seconds);
            } else {
                yield return null;
            }

            NetCenter.Connect(serverHost, serverPort);
        }


        /// <summary>
        /// The 5-second interval sits under Update's 7 s tip and 10 s timeout, and the loop runs
        /// until Close stops it.
        /// </summary>
        System.Collections.IEnumerator SendHeartBeat() {
            while (true) {
                yield return new WaitForSeconds(5);
                NetSender.SendFishMsg("heart_beat");
            }
        }
    }
}
