// Stand-ins for the small external pieces src calls: AndroidJavaObject (this is not an Android device: calls log and
// return default), UnityEngine.Rendering.BlendMode, MotionFramework's ByteBuffer (little-endian reader) and Timer.
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default; }
        public void CallStatic(string methodName, params object[] args) => Debug.LogWarning($"AndroidJavaObject {className}.{methodName}: not an Android device");
        public void Dispose() { }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero = 0, One = 1, SrcAlpha = 5, OneMinusSrcAlpha = 10 }
}

namespace MotionFramework.IO
{
    public class ByteBuffer
    {
        readonly byte[] buffer;
        int index;
        public ByteBuffer(byte[] data) { buffer = data; }
        public int ReadInt() { index += 4; return BitConverter.ToInt32(buffer, index - 4); }
        public short ReadShort() { index += 2; return BitConverter.ToInt16(buffer, index - 2); }
        public float ReadFloat() { index += 4; return BitConverter.ToSingle(buffer, index - 4); }
    }
}

namespace MotionFramework.Utility
{
    public class Timer
    {
        readonly float delay, interval;
        readonly bool repeat;
        float elapsed;
        bool fired, over;
        Timer(float delay, float interval, bool repeat) { this.delay = delay; this.interval = interval; this.repeat = repeat; }
        /// <summary>Fires first after delay seconds, then every interval seconds.</summary>
        public static Timer CreatePepeatTimer(float delay, float interval) => new Timer(delay, interval, true);
        public static Timer CreateOnceTimer(float delay) => new Timer(delay, 0, false);
        public void Reset() { elapsed = 0; fired = over = false; }
        public bool Update(float deltaTime)
        {
            if (over) return false;
            elapsed += deltaTime;
            float need = fired ? interval : delay;
            if (elapsed < need) return false;
            elapsed -= need; fired = true; over = !repeat;
            return true;
        }
    }
}
