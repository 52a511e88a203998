using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fish;
using Newtonsoft.Json.Linq;
using StandIn;
using Xunit;

// The network layer (NetCenter / NetSocket / NetCoder) against the stand-in game server.
[Collection("engine")]
public class NetworkTests
{
    /// <summary>
    /// Calls the NetCenter and EventCenter updates every 10 ms until done holds or ms run out; the
    /// final done() call lets a condition met at the deadline still pass.
    /// </summary>
    static bool Pump(Func<bool> done, int ms = 5000)
    {
        var until = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < until)
        {
            NetCenter.inst.Update();
            EventCenter.Update();
            Thread.Sleep(10);
        }
        return done();
    }

    [Fact]
    public void ConnectReceiveTypedMessageSendAndGetClosed()
    {
        var log = new List<string>();
        // The logout is sent only once the server receives bind_user, and a game message with
        // action leave makes the server close the socket.
        var server = new StandInServer(Script.Parse(
            "on bind_user: send {\"cmd\":\"logout\",\"reason\":\"kick\",\"error\":{\"code\":7,\"info\":\"bye\"}}\n" +
            "on game:leave: close\n", "."));
        // The server writes the log while the test reads it, so every access takes the lock.
        server.Log = line => { lock (log) log.Add(line); };
        server.Start();
        try
        {
            MsgLogout got = null;
            bool closed = false;
            Action<object> onLogout = m => got = m as MsgLogout;
            Action<object> onClosed = m => closed = true;
            NetCenter.Listen("logout", onLogout);
            NetCenter.Listen("socket_closed", onClosed);

            NetCenter.Connect("127.0.0.1", server.Port);
            Assert.True(Pump(() => got != null), "no typed logout message");
            Assert.Equal("kick", got.reason);
            Assert.Equal(7, got.code);

            NetCenter.FireVerify(10001, 77, 2, 103, 0.25f, -0.5f, 9);
            Assert.True(Pump(() => { lock (log) return log.Any(l => l.Contains("fire_verify")); }));
            string fire; lock (log) fire = log.First(l => l.Contains("fire_verify"));
            // The log line carries a prefix before the JSON, so parsing starts at the first brace.
            var frame = JObject.Parse(fire.Substring(fire.IndexOf('{')));
            Assert.Equal(77, (int)frame["tableId"]);
            Assert.Equal(103, (int)frame["weaponId"]);
            Assert.Equal(-0.5f, (float)frame["y"]);
            Assert.Equal(9, (int)frame["bulletId"]);

            NetSender.SendHallMsg("game", "leave");
            Assert.True(Pump(() => closed), "no socket_closed");
            // Removing the listeners keeps them from firing in later tests that share the static
            // NetCenter.
            NetCenter.Ignore("logout", onLogout);
            NetCenter.Ignore("socket_closed", onClosed);
        }
        finally
        {
            NetCenter.Close();
            server.Stop();
        }
    }

    /// <summary>
    /// NetCoder.seed must equal the seed the frame was encoded with; the first four bytes are the
    /// length header, which counts only the body after them.
    /// </summary>
    static JObject ClientDecode(uint seed, JObject msg)
    {
        byte[] frame = Codec.EncodeFrame(seed, msg);
        NetCoder.seed = seed;
        Assert.Equal(frame.Length - 4, NetCoder.DecodeNumber(frame));
        byte[] body = frame.Skip(4).ToArray();
        return NetCoder.Decode(body, body.Length);
    }

    [Fact]
    public void LengthHeaderIsHexAndZeroIsHeartbeat()
    {
        Assert.Equal(0, NetCoder.DecodeNumber(new byte[] { (byte)'0', (byte)'0', (byte)'0', (byte)'0' }));
        // The header is four ASCII hex digits: 1a2f reads as 0x1a2f, which is 6703, and 0000 reads
        // as 0.
        Assert.Equal(0x1a2f, NetCoder.DecodeNumber(new byte[] { (byte)'1', (byte)'a', (byte)'2', (byte)'f' }));
    }

    [Fact]
    public void BinaryFireAndCatchFramesDecode()
    {
        var fire = ClientDecode(0x3c1, JObject.Parse("{\"cmd\":\"fire_response\",\"bulletId\":5,\"weaponId\":300,\"reason\":1,\"gold\":-20,\"totalGold\":5000000000}"));
        Assert.Equal("fire_response", (string)fire["cmd"]);
        Assert.Equal(300, (int)fire["weaponId"]);
        Assert.Equal(-20L, (long)fire["gold"]);
        // 5000000000 is above the int range, so the decoded totalGold must keep 64 bits.
        Assert.Equal(5000000000L, (long)fire["totalGold"]);

        var catchOk = ClientDecode(0x77, JObject.Parse("{\"cmd\":\"catch_success\",\"seatId\":3,\"bulletId\":4,\"weaponId\":101,\"fishId\":1201,\"dirx\":0.5,\"diry\":-1,\"items\":[{\"itemId\":1,\"count\":123456},{\"itemId\":2,\"count\":7}]}"));
        Assert.Equal(1201, (int)catchOk["fishId"]);
        Assert.Equal(-1f, (float)catchOk["diry"]);
        Assert.Equal(2, ((JArray)catchOk["items"]).Count);
        Assert.Equal(123456, (int)catchOk["items"][0]["count"]);

        var catchFail = ClientDecode(0x10, JObject.Parse("{\"cmd\":\"catch_failed\",\"bulletId\":6,\"fishId\":513,\"reason\":2}"));
        Assert.Equal(513, (int)catchFail["fishId"]);
        Assert.Equal(2, (int)catchFail["reason"]);

        var json = ClientDecode(0x10, JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"prod_list\"}}"));
        Assert.Equal("game_prod_list", Utils.GetCmdAction(json));
    }
}
