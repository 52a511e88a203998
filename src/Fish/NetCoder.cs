/*
 * Converts between game messages and the wire format. Each packet is four ASCII hex digits giving
 * the body length, followed by a body masked by XorCodeing with a keystream built from the shared
 * seed and the body length. Outgoing text goes through Encode, while fire and catch verifications
 * are packed into fixed binary layouts with a three-byte marker and a command byte. Incoming
 * bodies are unmasked and zlib-decompressed into a shared buffer, then either handed to a binary
 * decoder by command byte or parsed as JSON, so each path ends in a JObject. Multi-byte numbers
 * are big-endian on the wire.
 */
using System;
using System.IO;
using Ionic.Zlib;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class NetCoder
    {
        /// <summary>
        /// Set by NetSocket from the first header of a connection and reset to 0 when receiving
        /// starts. Both masking directions depend on it, so it must match the server's value before
        /// any body is encoded or decoded.
        /// </summary>
        public static uint seed = 0;
        /// <summary>
        /// Every Decode writes into this one buffer, so Decode calls must not overlap, and a
        /// decompressed message can hold at most 65536 bytes.
        /// </summary>
        private static byte[] uncompressBuffer = new byte[65536];

        /// <summary>
        /// Command byte values at body index 3 of binary packets; requests use 1, 4 and 7, and the
        /// replies handled by Decode use 2, 3, 5 and 6.
        /// </summary>
        const int CMD_FIRE_VERIFY = 0x01;
        const int CMD_FIRE_RESPONSE = 0x02;
        const int CMD_FIRE_BROADCAST = 0x03;
        const int CMD_CATCH_VERIFY = 0x04;
        const int CMD_CATCH_SUCCESS = 0x05;
        const int CMD_CATCH_FAILED = 0x06;
        const int CMD_CATCH_VERIFY2 = 0x07;

        // 获取服务器过来的4位长度
        public static UInt16 DecodeNumber(byte[] buffer)
        {
            // 心跳
            if (buffer[0] == '0' && buffer[1] == '0' && buffer[2] == '0' && buffer[3] == '0')
                return 0;
            // Each byte is one hex digit, most significant first: the header 0020 gives 0x20 = 32,
            // and 012c gives 0x12c = 300.
            int w3 = Ascii2Int(buffer[0]);
            int w2 = Ascii2Int(buffer[1]);
            int w1 = Ascii2Int(buffer[2]);
            int w0 = Ascii2Int(buffer[3]);
            return (UInt16)((w3 << 12) + (w2 << 8) + (w1 << 4) + w0);
        }

		/// <summary>
		/// Writes the UTF-8 text after a four-byte gap, masks only those body bytes, then fills the
		/// gap with the hex length and returns header plus body size. The buffer needs room for
		/// offset + 4 + the byte count, and the body length must fit in four hex digits.
		/// </summary>
		public static int Encode(string str, byte[] buffer, int offset)
        {
            // 编码
            int length = System.Text.Encoding.UTF8.GetBytes(str, 0, str.Length, buffer, offset + 4);
            // The keystream depends on the body length, so the length header must stay unmasked
            // for the receiver to read it first.
            XorCodeing(buffer, offset + 4, length);

            // 加长度
            EncodeNumber(buffer, offset, (UInt16)length);
            return 4 + length;
        }

        /// <summary>
        /// Masking is undone in place, so the same buffer cannot be decoded twice. A binary body
        /// with an unknown command byte gives null; any other body must be a JSON object, or
        /// JObject.Parse throws.
        /// </summary>
        public static JObject Decode(byte[] buffer, int length)
        {
            XorCodeing(buffer, 0, length);
            // Returns the number of bytes placed in uncompressBuffer, which bounds the JSON text
            // parsed below.
            int uncompressLength = Decompress(buffer);
            JObject jobj = null;

            // 二进制数据
            if (uncompressBuffer[0] == 0x24 && uncompressBuffer[1] == 0x66 && uncompressBuffer[2] == 0x73)
            {
                // Binary replies keep their command at index 3, right after the marker, and their
                // fields start at index 4.
                switch (uncompressBuffer[3])
                {
                    case CMD_FIRE_RESPONSE:
                        jobj = DecodeFireResponse(uncompressBuffer);
                        break;
                    case CMD_FIRE_BROADCAST:
                        jobj = DecodeFireBroadCast(uncompressBuffer);
                        break;
					case CMD_CATCH_SUCCESS:
						jobj = DecodeCatchSuccess(uncompressBuffer);
						break;
                    case CMD_CATCH_FAILED:
                        jobj = DecodeCatchFailed(uncompressBuffer);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // json
                jobj = JObject.Parse(System.Text.Encoding.UTF8.GetString(uncompressBuffer, 0, uncompressLength));
            }

            return jobj;
        }

        /// <summary>
        /// Builds a fixed 36-byte packet: the literal header 0020 (a 32-byte body), marker at 4-6,
        /// command at 7, user id 8-15, table id 16-23, seat 24, weapon 25-26, x 27-30, y 31-34,
        /// bullet 35. Seat and bullet keep only their low byte and the weapon its low 16 bits. The
        /// header is literal, so it must change if the layout changes.
        /// </summary>
        public static int EncodeFireVerify(byte[] buffer, int offset, long userId, long tableId, int seatId, short weaponId, float x, float y, int bulletId)
        {
            // 包长度
            buffer[offset + 0] = (byte)'0';
            buffer[offset + 1] = (byte)'0';
            buffer[offset + 2] = (byte)'2';
            buffer[offset + 3] = (byte)'0';
            // 数据体
            // 二进制协议通讯标识
            buffer[offset + 4] = 0x24;
            buffer[offset + 5] = 0x66;
            buffer[offset + 6] = 0x73;
            //服务器命令
            buffer[offset + 7] = CMD_FIRE_VERIFY;
            Ulong2Bytes((ulong)userId, buffer, offset + 8);
            Ulong2Bytes((ulong)tableId, buffer, offset + 16);
            buffer[offset + 24] = (byte)seatId;
            Ushort2Bytes((ushort)weaponId, buffer, offset + 25);
            Float2Bytes(x, buffer, offset + 27);
            Float2Bytes(y, buffer, offset + 31);
            buffer[offset + 35] = (byte)bulletId;

            // Only the 32 body bytes are masked, and the keystream uses 32, the same length the
            // header announces.
            XorCodeing(buffer, offset + 4, 32);

            return 36;
        }

        /// <summary>
        /// Same framing as EncodeFireVerify but 38 bytes long, with the literal header 0022 for a
        /// 34-byte body: seat 24, bullet 25, weapon 26-27, fish 28-29, dirx 30-33, diry 34-37. The
        /// cmd parameter changes only byte 7.
        /// </summary>
        public static int EncodeCatchVerify(byte[] buffer, int offset, long userId, long tableId, int seatId, int bulletId, short weaponId, short fishId, float dirx, float diry, byte cmd = CMD_CATCH_VERIFY)
        {
            // 包长度
            buffer[offset + 0] = (byte)'0';
            buffer[offset + 1] = (byte)'0';
            buffer[offset + 2] = (byte)'2';
            buffer[offset + 3] = (byte)'2';
            // 数据体
            // 二进制协议通讯标识
            buffer[offset + 4] = 0x24;
            buffer[offset + 5] = 0x66;
            buffer[offset + 6] = 0x73;
            //服务器命令
            buffer[offset + 7] = cmd;
            Ulong2Bytes((ulong)userId, buffer, offset + 8);
            Ulong2Bytes((ulong)tableId, buffer, offset + 16);
            buffer[offset + 24] = (byte)seatId;
            buffer[offset + 25] = (byte)bulletId;
            Ushort2Bytes((ushort)weaponId, buffer, offset + 26);
            Ushort2Bytes((ushort)fishId, buffer, offset + 28);
            Float2Bytes(dirx, buffer, offset + 30);
            Float2Bytes(diry, buffer, offset + 34);
            XorCodeing(buffer, offset + 4, 34);

            return 4 + 34;
        }

        /// <summary>
        /// Identical layout; it differs from EncodeCatchVerify only in command byte 7.
        /// </summary>
        public static int EncodeCatchVerify2(byte[] buffer, int offset, long userId, long tableId, int seatId, int bulletId, short weaponId, short fishId, float dirx, float diry)
        {
            return EncodeCatchVerify(buffer, offset, userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry, CMD_CATCH_VERIFY2);
        }

        /// <summary>
        /// Decompresses into the shared uncompressBuffer with one Read call and returns the byte
        /// count that call reports.
        /// </summary>
        private static int Decompress(byte[] input)
        {
            ZlibStream zlib = new ZlibStream(new MemoryStream(input), CompressionMode.Decompress);
            return zlib.Read(uncompressBuffer, 0, uncompressBuffer.Length);
        }

        /// <summary>
        /// Reads bullet at 4, weapon at 5-6, reason at 7, gold at 8-15 and total gold at 16-23; the
        /// unsigned 64-bit reads are cast to signed.
        /// </summary>
        private static JObject DecodeFireResponse(byte[] buffer)
        {
            int bulletId = buffer[4];
            int weaponId = Bytes2Ushort(buffer, 5);
            int reason = buffer[7];
            Int64 gold = (Int64)Bytes2Ulong(buffer, 8);
            Int64 totalGold = (Int64)Bytes2Ulong(buffer, 16);

            JObject jobj = new JObject();
            jobj.Add("cmd", "fire_response");
            jobj.Add("bulletId", bulletId);
            jobj.Add("weaponId", weaponId);
            jobj.Add("reason", reason);
            jobj.Add("gold", gold);
            jobj.Add("totalGold", totalGold);

            return jobj;
        }

        /// <summary>
        /// Reads bullet at 4, seat at 5, weapon at 6-7, x at 8-11, y at 12-15 and gold at 16-23.
        /// </summary>
        private static JObject DecodeFireBroadCast(byte[] buffer)
        {
            int bulletId = buffer[4];
            int seatId = buffer[5];
            int weaponId = Bytes2Ushort(buffer, 6);
            float x = Bytes2Float(buffer, 8);
            float y = Bytes2Float(buffer, 12);
            Int64 gold = (Int64)Bytes2Ulong(buffer, 16);

            JObject jobj = new JObject();
            jobj.Add("cmd", "fire_broadcast");
            jobj.Add("seatId", seatId);
            jobj.Add("bulletId", bulletId);
            jobj.Add("weaponId", weaponId);
            jobj.Add("x", x);
            jobj.Add("y", y);
            jobj.Add("gold", gold);

            return jobj;
        }

		/// <summary>
		/// Fixed fields run through byte 17 and the item count sits at 18. Then come count six-byte
		/// entries, each a 16-bit item id and a 32-bit count; with count 2 they occupy 19-24 and
		/// 25-30.
		/// </summary>
		private static JObject DecodeCatchSuccess(byte[] buffer)
		{
			int seatId		= buffer[4];
			int bulletId	= buffer[5];
			int weaponId	= Bytes2Ushort(buffer, 6);
			int fishId  	= Bytes2Ushort(buffer, 8);
			float dirx 		= Bytes2Float(buffer, 10);
			float diry  	= Bytes2Float(buffer, 14);
			int count		= buffer[18];

			JObject jobj = new JObject();
			jobj.Add("cmd", "catch_success");
			jobj.Add("seatId", seatId);
			jobj.Add("bulletId", bulletId);
			jobj.Add("weaponId", weaponId);
			jobj.Add("fishId", fishId);
			jobj.Add("dirx", dirx);
			jobj.Add("diry", diry);
			JArray jarr = new JArray();
			for (int i = 0; i < count; i++)
			{
				int itemId = Bytes2Ushort(buffer, 19 + i * 6);
				int itemCount = (int)Bytes2Uint(buffer, 19 + i * 6 + 2);
				JObject jitem = new JObject();
				jitem.Add("itemId", itemId);
				jitem.Add("count", itemCount);
				jarr.Add(jitem);
			}
			jobj.Add("items", jarr);

			return jobj;
		}

        /// <summary>
        /// Reads bullet at 4, fish at 5-6 and reason at 7.
        /// </summary>
        private static JObject DecodeCatchFailed(byte[] buffer)
        {
            int bulletId = buffer[4];
            int fishId = Bytes2Ushort(buffer, 5);
            int reason = buffer[7];
            JObject jobj = new JObject();
            jobj.Add("cmd", "catch_failed");
            jobj.Add("bulletId", bulletId);
            jobj.Add("fishId", fishId);
            jobj.Add("reason", reason);

            return jobj;
        }

        /// <summary>
        /// XOR with a keystream is its own inverse, so the same call both masks and unmasks. The
        /// generator is seeded with seed plus length, so both sides must use the same body length.
        /// Worked case: seed 0 and length 1 give randseed 1; TyRand(1) = 1103527590 / 65536 % 32768
        /// = 16838, and 16838 % 255 = 8, so the single byte is XORed with 8.
        /// </summary>
        public static void XorCodeing(byte[] buffer, int index, int length)
        {
            // 编解码
            uint randseed = seed + (uint)length;
            for (int i = index, j = index + length; i < j; ++i)
            {
                randseed = TyRand(randseed);
                // The modulo keeps each key byte in 0-254.
                buffer[i] = (byte)(buffer[i] ^ (randseed % 255));
            }
        }

        /// <summary>
        /// A linear congruential step on uint, so the multiply wraps modulo 2^32. Dividing by 65536
        /// and then taking % 32768 keeps bits 16-30, giving values 0-32767.
        /// </summary>
        private static uint TyRand(uint randSeed)
        {
            return ((randSeed * 1103515245 + 12345) / 65536) % 32768;
        }

        // 把长度写成4位
        // 包长度
        private static void EncodeNumber(byte[] buffer, int offset, UInt16 n)
        {
            // Splits n into four nibbles, most significant first: 300 = 0x012c becomes 0, 1, 2, 12
            // and then the text 012c.
            int w3 = (n >> 12);
            int w2 = ((n >> 8) & 15);
            int w1 = ((n >> 4) & 15);
            int w0 = (n & 15);
            buffer[offset + 0] = Int2Ascii(w3);
            buffer[offset + 1] = Int2Ascii(w2);
            buffer[offset + 2] = Int2Ascii(w1);
            buffer[offset + 3] = Int2Ascii(w0);
        }

        /// <summary>
        /// Maps a hex digit in either case to its value; a byte that is not a digit or letter maps
        /// to 0, so a malformed header character counts as 0 instead of failing.
        /// </summary>
        private static int Ascii2Int(byte n)
        {
            if (n >= '0' && n <= '9')
                return n - '0';
            if (n >= 'A' && n <= 'Z')
                return n - 'A' + 10;
            if (n >= 'a' && n <= 'z')
                return n - 'a' + 10;
            return 0;
        }

        /// <summary>
        /// Inverse of Ascii2Int for 0-15, writing lowercase letters for 10-15.
        /// </summary>
        private static byte Int2Ascii(int n)
        {
            if (n >= 0 && n <= 9)
                return (byte)(n + '0');
            else
                return (byte)(n - 10 + 'a');
        }

        /// <summary>
        /// Big-endian: the bytes 0x01, 0x2C give 300.
        /// </summary>
        private static UInt16 Bytes2Ushort(byte[] buffer, int offset)
        {
            return (UInt16)(((int)buffer[offset] << 8) |
                ((int)buffer[offset + 1]));
        }

        /// <summary>
        /// Big-endian 32-bit read, most significant byte first.
        /// </summary>
        private static UInt32 Bytes2Uint(byte[] buffer, int offset)
        {
            return (UInt32)(
                       ((int)buffer[offset] << 24) |
                       ((int)buffer[offset + 1] << 16) |
                       ((int)buffer[offset + 2] << 8) |
                       ((int)buffer[offset + 3])
                   );
        }

        /// <summary>
        /// Each byte is widened to UInt64 before shifting, so shifts of up to 56 keep their bits.
        /// </summary>
        private static UInt64 Bytes2Ulong(byte[] buffer, int offset)
        {
            return (UInt64)(
                       ((UInt64)buffer[offset] << 56) |
                       ((UInt64)buffer[offset + 1] << 48) |
                       ((UInt64)buffer[offset + 2] << 40) |
                       ((UInt64)buffer[offset + 3] << 32) |
                       ((UInt64)buffer[offset + 4] << 24) |
                       ((UInt64)buffer[offset + 5] << 16) |
                       ((UInt64)buffer[offset + 6] << 8) |
                       ((UInt64)buffer[offset + 7])
                   );
        }

        /// <summary>
        /// On little-endian hosts the four bytes are reversed in the caller's buffer before
        /// reading, so the buffer is changed and each float position must be read only once.
        /// </summary>
        private static float Bytes2Float(byte[] buffer, int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer, offset, 4);
            }
            return BitConverter.ToSingle(buffer, offset);
        }

        /// <summary>
        /// Copies the value's bytes through a pointer, swapping them on little-endian hosts so the
        /// buffer always gets big-endian order; the 32-bit, 64-bit and float versions below follow
        /// the same pattern.
        /// </summary>
        private static unsafe void Ushort2Bytes(UInt16 n, byte[] buffer, int offset)
        {
            unsafe
            {
                byte* p = (byte*)&n;
                if (BitConverter.IsLittleEndian)
                {
                    buffer[offset] = p[1];
                    buffer[offset + 1] = p[0];
                }
                else
                {
                    buffer[offset] = p[0];
                    buffer[offset + 1] = p[1];
                }
            }
        }

        private static unsafe void Uint2Bytes(UInt32 n, byte[] buffer, int offset)
        {
            unsafe
            {
                byte* p = (byte*)&n;
                if (BitConverter.IsLittleEndian)
                {
                    buffer[offset] = p[3];
                    buffer[offset + 1] = p[2];
                    buffer[offset + 2] = p[1];
                    buffer[offset + 3] = p[0];
                }
                else
                {
                    buffer[offset] = p[0];
                    buffer[offset + 1] = p[1];
                    buffer[offset + 2] = p[2];
                    buffer[offset + 3] = p[3];
                }
            }
        }

        private static unsafe void Ulong2Bytes(UInt64 n, byte[] buffer, int offset)
        {
            unsafe
            {
                byte* p = (byte*)&n;
                if (BitConverter.IsLittleEndian)
                {
                    buffer[offset] = p[7];
                    buffer[offset + 1] = p[6];
                    buffer[offset + 2] = p[5];
                    buffer[offset + 3] = p[4];
                    buffer[offset + 4] = p[3];
                    buffer[offset + 5] = p[2];
                    buffer[offset + 6] = p[1];
                    buffer[offset + 7] = p[0];
                }
                else
                {
                    buffer[offset] = p[0];
                    buffer[offset + 1] = p[1];
                    buffer[offset + 2] = p[2];
                    buffer[offset + 3] = p[3];
                    buffer[offset + 4] = p[4];
                    buffer[offset + 5] = p[5];
                    buffer[offset + 6] = p[6];
                    buffer[offset + 7] = p[7];
                }
            }
        }

        private static unsafe void Float2Bytes(float n, byte[] buffer, int offset)
        {
            unsafe
            {
                byte* p = (byte*)&n;
                if (BitConverter.IsLittleEndian)
                {
                    buffer[offset] = p[3];
                    buffer[offset + 1] = p[2];
                    buffer[offset + 2] = p[1];
                    buffer[offset + 3] = p[0];
                }
                else
                {
                    buffer[offset] = p[0];
                    buffer[offset + 1] = p[1];
                    buffer[offset + 2] = p[2];
                    buffer[offset + 3] = p[3];
                }
            }
        }
    }
}
