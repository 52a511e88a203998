/*
 * Wraps a fixed byte array sized for two maximum messages, plus a fill count that callers advance
 * as they append.
 */
namespace Fish
{
    // NetSocket 的发送缓冲：多条消息拼在一块里，一次发出
    public class NetBuffer
    {
        // 一条消息最多 4 字节长度头 + 65535 字节
        private const int MAX_MSG = 4 + 65535;

        /// <summary>
        /// The array is 131078 bytes, so after one full-size message of 65539 bytes, another still
        /// fits; available turns false once size exceeds 65539.
        /// </summary>
        public byte[] data = new byte[MAX_MSG * 2];
        public int size = 0;

        // 还能再放下一条最长的消息
        public bool available { get { return data.Length - size >= MAX_MSG; } }
    }
}
