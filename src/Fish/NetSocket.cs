/*
 * Owns one TCP connection and two background threads. The constructor starts a receive thread that
 * connects, then loops reading a four-character length header followed by that many body bytes.
 * The first header carries the masking seed; after it arrives, the send thread starts and success
 * is reported. Outgoing packets are encoded into pooled NetBuffers under the sendBufferList lock
 * and signalled through sendEvent to the send thread, which writes them in order and returns each
 * buffer to the idle pool. Stop tears down both threads and the socket.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{

    public class NetSocket
    {
        private string server;
        private int port;
        private Action<bool> cbConnect;
        private Action<JObject> cbRecv;
        private Action cbClose;
        private Action cbError;

        /// <summary>
        /// Bytes needed for the current header or body, and bytes of it already received; RecvOnce
        /// resets recvLen to 0 after each complete piece.
        /// </summary>
        private ushort wantLen = 0;
        private ushort recvLen = 0;

        private System.Net.Sockets.Socket socket;
		private Thread recvThread;
        private Thread sendThread;
        private const int CONNECT_TIMEOUT = 5000;

        /// <summary>
        /// Buffers waiting to be sent, oldest first, guarded by a lock on the list itself; sent
        /// buffers move to idleBufferList for reuse.
        /// </summary>
        private List<NetBuffer> sendBufferList = new List<NetBuffer>();
        private Queue<NetBuffer> idleBufferList = new Queue<NetBuffer>();
        /// <summary>
        /// Signalled whenever a packet is queued; the send thread waits on it and signals it again
        /// while more buffers remain.
        /// </summary>
        private AutoResetEvent sendEvent = new AutoResetEvent(false);

        /// <summary>
        /// Each header or body is read into this buffer from index 0; a header can announce at most
        /// 0xffff bytes, which fits.
        /// </summary>
        private byte[] recvBuffer = new byte[65536];
        /// <summary>
        /// True while reading the four-byte header, false while reading the body that header
        /// announced.
        /// </summary>
        private bool recvHeader = true;

        /// <summary>
        /// The callbacks passed here are invoked on this object's own background threads, not on
        /// the constructing thread.
        /// </summary>
        public NetSocket(string server, int port, Action<bool> onConnect, Action<JObject> onRecv, Action onError, Action onClose)
        {
            this.server = server;
            this.port = port;
            this.cbConnect = onConnect;
            this.cbRecv = onRecv;
            this.cbError = onError;
            this.cbClose = onClose;

            ThreadStart threadStart = new ThreadStart(BeginConnect);
            recvThread = new Thread(threadStart);
            recvThread.IsBackground = true;
            recvThread.Start();
        }

        /// <summary>
        /// Appends the encoded packet to the open send buffer while holding the list lock, which
        /// GetSendBuffer relies on, then wakes the send thread.
        /// </summary>
        public void Send(string str)
        {
            lock (sendBufferList)
            {
                NetBuffer buff = GetSendBuffer();
                buff.size += NetCoder.Encode(str, buff.data, buff.size);
                Send(buff.size);
            }
        }

        public void FireVerify(long userId, long tableId, int seatId, int weaponId, float x, float y, int bulletId)
        {
            lock (sendBufferList)
            {
                NetBuffer buff = GetSendBuffer();
                buff.size += NetCoder.EncodeFireVerify(buff.data, buff.size, userId, tableId, seatId, (short)weaponId, x, y, bulletId);
                Send(buff.size);
            }
        }

        public void CatchVerify(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
        {
            lock (sendBufferList)
            {
                NetBuffer buff = GetSendBuffer();
                buff.size += NetCoder.EncodeCatchVerify(buff.data, buff.size, userId, tableId, seatId, bulletId, (short)weaponId, (short)fishId, dirx, diry);
                Send(buff.size);
            }
        }
        public void CatchVerify2(long userId, long tableId, int seatId, int bulletId, int weaponId, int fishId, float dirx, float diry)
        {
            lock (sendBufferList)
            {
                NetBuffer buff = GetSendBuffer();
                buff.size += NetCoder.EncodeCatchVerify2(buff.data, buff.size, userId, tableId, seatId, bulletId, (short)weaponId, (short)fishId, dirx, diry);
                Send(buff.size);
            }
        }
        /// <summary>
        /// Clears cbError first, so errors raised during teardown are not reported again. A thread
        /// is aborted only if it is not the caller, since Stop also runs from OnError and OnClose
        /// on those threads. Setting socket to null ends the SendProc and RecvProc loops.
        /// </summary>
        public void Stop()
        {
            Debug.LogWarning("Stop Stop Stop");
            cbError = null;
            if (sendThread != null)
            {
                if (sendThread != Thread.CurrentThread)
                    sendThread.Abort();
                sendThread = null;
            }
            if (recvThread != null)
            {
                if (recvThread != Thread.CurrentThread)
                    recvThread.Abort();
                recvThread = null;
            }

            // Packets queued but not yet sent are discarded.
            lock (sendBufferList)
                sendBufferList.Clear();
            if(socket != null)
            {
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e.Message);
                }
                socket = null;
            }
        }

        /// <summary>
        /// Reports first and then tears down; once Stop has cleared cbError, later errors on this
        /// socket stay silent.
        /// </summary>
        private void OnError()
        {
            if (cbError != null)
            {
                cbError();
            }
            Stop();
        }

        private void OnClose()
        {
            if (cbClose != null)
            {
                cbClose();
            }
            Stop();
        }
        #region 发送消息线程
        /// <summary>
        /// Runs on the receive thread once the seed arrives. The event is reset only when nothing
        /// is queued, so packets queued before this point are still sent.
        /// </summary>
        void StartSend()
        {
            lock (sendBufferList)
            {
                if (sendBufferList.Count == 0)
                    sendEvent.Reset();
            }
            ThreadStart threadStart = new ThreadStart(SendProc);
            sendThread = new Thread(threadStart);
            sendThread.IsBackground = true;
            sendThread.Start();
        }
        /// <summary>
        /// Must be called with the sendBufferList lock held. While the newest queued buffer reports
        /// available, it is reused so several packets can share one socket send; otherwise an idle
        /// buffer with its size reset is taken, or a new one is allocated.
        /// </summary>
        NetBuffer GetSendBuffer()
        {
            NetBuffer buff = null;
            if (sendBufferList.Count > 0)
            {
                buff = sendBufferList[sendBufferList.Count - 1];
                if (buff.available)
                {
                    return buff;
                }
            }

            lock (idleBufferList)
            {
                if (idleBufferList.Count > 0)
                {
                    buff = idleBufferList.Dequeue();
                    buff.size = 0;
                    sendBufferList.Add(buff);
                    return buff;
                }
            }

            Debug.LogWarning("NetBuffer create new");
            buff = new NetBuffer();
            sendBufferList.Add(buff);
            return buff;
        }
        #endregion
        /// <summary>
        /// Runs on the receive thread as a blocking connect followed by RecvProc on the same thread
        /// until the socket closes. socket_connect_finish means only that the TCP link is up;
        /// success is reported later, when the seed header arrives.
        /// </summary>
        private void BeginConnect()
        {
            Debug.LogWarning("NetCenter.BeginConnect");
            socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            socket.SendBufferSize = 32768;
            socket.ReceiveBufferSize = 32768;
            try
            {
                socket.Connect(server, port);
                EventCenter.Post("socket_connect_finish");
                RecvProc();
            }
            catch (SocketException ex)
            {
                Debug.LogWarning("ConnectCallback EndConnect exception " + ex.Message);
                // A failed connect reports false, and the thread then ends without entering the
                // receive loop.
                cbConnect(false);
            }
        }
        /// <summary>
        /// Only wakes the send thread; the packet is already in the queue.
        /// </summary>
        private void Send(int len)
        {
            sendEvent.Set();
        }
        #region 发送消息
        /// <summary>
        /// Keeps sending until Stop clears socket. A SocketException reports an error and ends the
        /// loop, and an abort from Stop ends it without reporting.
        /// </summary>
        void SendProc()
        {
            while (socket != null)
            {
                try
                {
                    SendOnce();
                }
                catch (SocketException se)
                {
                    Debug.LogWarning("Close socket by SendOnce Exception " + se.Message + " errorCode=" + se.ErrorCode);
                    OnError();
                    break;
                }
                catch (ThreadAbortException)
                {
                    break;
                }
            }
        }

        void SendOnce()
        {
            // Blocks until a packet is queued. The first buffer is removed under the lock, and the
            // event is signalled again when more remain, so each pass of the loop sends one
            // buffer.
            sendEvent.WaitOne();
            NetBuffer buff = null;
            lock (sendBufferList)
            {
                if (sendBufferList.Count > 0)
                {
                    buff = sendBufferList[0];
                    sendBufferList.RemoveAt(0);
                    if (sendBufferList.Count > 0)
                        sendEvent.Set();
                }
            }
            if (buff != null)
            {
                SocketError error;
                // The buffer is sent outside the list lock so callers can keep queuing; afterwards
                // it goes to the idle pool, where GetSendBuffer resets its size.
                socket.Send(buff.data, 0, buff.size, SocketFlags.None, out error);
                lock (idleBufferList)
                {
                    idleBufferList.Enqueue(buff);
                }
            }
        }
        #endregion

        #region 读取服务器消息
        /// <summary>
        /// Resets the shared seed and the framing state, so the next header read is treated as this
        /// connection's seed.
        /// </summary>
        private void RecvProc()
        {
            NetCoder.seed = 0;
            wantLen = 4;
            recvLen = 0;
            recvHeader = true;
            while (socket != null)
            {
                try
                {
                    RecvOnce();
                }
                catch (SocketException se)
                {
                    Debug.LogWarning(se.Message);
                    OnError();
                    break;
                }
                catch (ThreadAbortException)
                {
                    break;
                }
            }
        }

        private void RecvOnce()
        {
            SocketError err;
            // Asks only for the bytes still missing, so one call never takes part of the next
            // header or body.
            int byteLen = socket.Receive(recvBuffer, recvLen, wantLen - recvLen, SocketFlags.None, out err);
            // A read of zero bytes means the peer closed the connection.
            if (byteLen < 1)
            {
                OnClose();
                return;
            }
            // After a short read the method returns early with recvLen kept, and the next call
            // continues filling from there.
            recvLen += (ushort)byteLen;
            if (wantLen > recvLen)
            {
                Debug.LogFormat("Not enough!!! BeginReceive recvLen={0} wantLen={1}", recvLen, wantLen - recvLen);
                return;
            }
            if (recvHeader)
            {
                ushort length = NetCoder.DecodeNumber(recvBuffer);
                // The first header of a connection is the seed, not a length: it starts the send
                // thread and reports success, and another header is expected next.
                if (NetCoder.seed == 0)
                {
                    NetCoder.seed = length;
                    StartSend();
                    cbConnect(true);
                    wantLen = 4;
                    recvHeader = true;
                }
                else if (length == 0)
                {
                    wantLen = 4;
                    recvHeader = true;
                    // 过滤心跳
                    EventCenter.Post("socket_recv_heartbeat");
                }
                else
                {
                    // Any other header is a body length, and the next reads fill exactly that many
                    // bytes.
                    wantLen = length;
                    recvHeader = false;
                }
            }
            else
            {
                // recvLen equals the announced length here, which is the length the keystream in
                // Decode needs.
                JObject jobj = NetCoder.Decode(recvBuffer, recvLen);
                cbRecv(jobj);
                wantLen = 4;
                recvHeader = true;
            }
            // Reset only after a complete header or body, so the next piece starts at index 0.
            recvLen = 0;
        }
        #endregion
    }
}
