// Stand-in game server's wire codec: a plain, independent rewrite of the client's framing (NetCoder):
// 4 hex digits of length, body XORed with a key stream from (seed + length); server->client bodies are
// zlib (JSON, or the "$fs" binary frames), client->server bodies are JSON or "$fs" binary frames.
using System;
using System.IO;
using System.Text;
using Ionic.Zlib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class Codec
    {
        public static byte[] Header(int n) => Encoding.ASCII.GetBytes(n.ToString("x4"));

        public static int ParseHeader(byte[] b) => Convert.ToInt32(Encoding.ASCII.GetString(b, 0, 4), 16);

        public static void Xor(uint seed, byte[] buf, int index, int length)
        {
            uint r = seed + (uint)length;
            for (int i = index; i < index + length; i++)
            {
                r = ((r * 1103515245 + 12345) / 65536) % 32768;
                buf[i] = (byte)(buf[i] ^ (r % 255));
            }
        }

        // Server -> client: whole frame (header + XORed zlib body).
        public static byte[] EncodeFrame(uint seed, JObject msg)
        {
            byte[] plain = Binary(msg) ?? Encoding.UTF8.GetBytes(msg.ToString(Formatting.None));
            if (plain.Length > 65536) throw new InvalidDataException("message over the client's 64 KiB: " + plain.Length);
            var ms = new MemoryStream();
            using (var z = new ZlibStream(ms, CompressionMode.Compress, true)) z.Write(plain, 0, plain.Length);
            byte[] body = ms.ToArray();
            if (body.Length > 0xFFFF) throw new InvalidDataException("message too long: " + body.Length);
            Xor(seed, body, 0, body.Length);
            var frame = new byte[4 + body.Length];
            Header(body.Length).CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            return frame;
        }

        // Client -> server: body as received (XORed), to a JObject.
        public static JObject DecodeBody(uint seed, byte[] body)
        {
            Xor(seed, body, 0, body.Length);
            if (body.Length < 4 || body[0] != '$' || body[1] != 'f' || body[2] != 's')
                return JObject.Parse(Encoding.UTF8.GetString(body));
            var j = new JObject();
            switch (body[3])
            {
                case 0x01:
                    j["cmd"] = "fire_verify";
                    j["userId"] = (long)U64(body, 4); j["tableId"] = (long)U64(body, 12); j["seatId"] = body[20];
                    j["weaponId"] = (short)U16(body, 21); j["x"] = F32(body, 23); j["y"] = F32(body, 27); j["bulletId"] = body[31];
                    break;
                case 0x04:
                case 0x07:
                    j["cmd"] = body[3] == 0x04 ? "catch_verify" : "catch_verify2";
                    j["userId"] = (long)U64(body, 4); j["tableId"] = (long)U64(body, 12); j["seatId"] = body[20];
                    j["bulletId"] = body[21]; j["weaponId"] = (short)U16(body, 22); j["fishId"] = (short)U16(body, 24);
                    j["dirx"] = F32(body, 26); j["diry"] = F32(body, 30);
                    break;
                default:
                    j["cmd"] = "binary_" + body[3];
                    break;
            }
            return j;
        }

        // The client reads these four cmds only as "$fs" binary frames (NetCoder.Decode*): fields at top level.
        static byte[] Binary(JObject m)
        {
            var b = new MemoryStream();
            void W(params byte[] x) => b.Write(x, 0, x.Length);
            void B(string k) => W((byte)(int)m[k]);
            void S(string k) { int v = (int)m[k]; W((byte)(v >> 8), (byte)v); }
            void L(string k) { long v = (long)m[k]; for (int i = 56; i >= 0; i -= 8) W((byte)(v >> i)); }
            void F(string k) { var x = BitConverter.GetBytes((float)m[k]); if (BitConverter.IsLittleEndian) Array.Reverse(x); W(x); }
            W((byte)'$', (byte)'f', (byte)'s');
            switch ((string)m["cmd"])
            {
                case "fire_response": W(0x02); B("bulletId"); S("weaponId"); B("reason"); L("gold"); L("totalGold"); break;
                case "fire_broadcast": W(0x03); B("bulletId"); B("seatId"); S("weaponId"); F("x"); F("y"); L("gold"); break;
                case "catch_success":
                    var items = (JArray)m["items"] ?? new JArray();
                    W(0x05); B("seatId"); B("bulletId"); S("weaponId"); S("fishId"); F("dirx"); F("diry"); W((byte)items.Count);
                    foreach (var it in items)
                    {
                        int id = (int)it["itemId"], n = (int)it["count"];
                        W((byte)(id >> 8), (byte)id, (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n);
                    }
                    break;
                case "catch_failed": W(0x06); B("bulletId"); S("fishId"); B("reason"); break;
                default: return null;
            }
            return b.ToArray();
        }

        static ulong U64(byte[] b, int o) { ulong v = 0; for (int i = 0; i < 8; i++) v = (v << 8) | b[o + i]; return v; }
        static ushort U16(byte[] b, int o) => (ushort)((b[o] << 8) | b[o + 1]);
        static float F32(byte[] b, int o)
        {
            var x = new byte[] { b[o], b[o + 1], b[o + 2], b[o + 3] };
            if (BitConverter.IsLittleEndian) Array.Reverse(x);
            return BitConverter.ToSingle(x, 0);
        }
    }
}
