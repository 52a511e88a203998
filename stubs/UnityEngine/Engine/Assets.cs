// Stand-in for Unity's asset types (Sprite, Texture2D, Material, Shader, Font, TextAsset, AudioClip, clips, curves):
// they keep their values and draw or play nothing; only the members src calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4, RGB24 = 3 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color32[width * height]; }
        /// <summary>
        /// Format and mip chain are ignored, so every texture holds 32-bit RGBA pixels, unlike
        /// Unity, which stores the format it is given.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
        public void SetPixels32(Color32[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        public void ReadPixels(Rect source, int destX, int destY) { } // the screen has no pixels: leaves them as they are
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { var p = pixels[y * width + x]; raw.Write(new[] { p.r, p.g, p.b, p.a }, 0, 4); }
            }
            var z = new MemoryStream();
            z.Write(new byte[] { 0x78, 0x01 }, 0, 2);
            using (var d = new DeflateStream(z, CompressionMode.Compress, true)) raw.WriteTo(d);
            uint a = 1, b = 0;
            foreach (var c in raw.ToArray()) { a = (a + c) % 65521; b = (b + a) % 65521; }
            z.Write(BigEndian(b << 16 | a), 0, 4);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            ihdr.Write(BigEndian((uint)width), 0, 4); ihdr.Write(BigEndian((uint)height), 0, 4); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray()); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            var td = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(td, 0); data.CopyTo(td, 4);
            uint crc = 0xffffffff;
            foreach (var c in td) { crc ^= c; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xedb88320 & (uint)-(int)(crc & 1)); }
            s.Write(BigEndian((uint)data.Length), 0, 4); s.Write(td, 0, td.Length); s.Write(BigEndian(~crc), 0, 4);
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Bounds bounds => new Bounds { size = new Vector3(rect.width / 100f, rect.height / 100f, 0) };
        internal Sprite(string name, Rect rect) { this.name = name; this.rect = rect; }
        /// <summary>
        /// Keeps only the texture's name and the rectangle and drops the pivot, so bounds are
        /// always centred on zero, whereas Unity places them by the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture.name, rect);
    }

    public sealed class Shader : Object
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Shader shader { get; set; } = new Shader { name = "Standard" };
        public int renderQueue { get; set; } = 2000;
        /// <summary>
        /// True only for names already set through SetFloat or SetInt, while Unity answers from the
        /// shader's declared properties; GetFloat likewise gives 0 for an unset name instead of the
        /// shader's default.
        /// </summary>
        public bool HasProperty(string name) => values.ContainsKey(name);
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInt(string name, int value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? v : 0;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public void SetOverrideTag(string tag, string val) { }
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public sealed class Font : Object
    {
        // No glyph data here: every character is missing, as in a font without it.
        public bool GetCharacterInfo(char ch, out CharacterInfo info) { info = default; return false; }
    }

    public sealed class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public byte[] bytes => data;
        public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
    }

    public sealed class AudioClip : Object { }
    public sealed class Mesh : Object { }

    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        // Curves come from the editor's data, which is absent: a blank curve has no keys and evaluates to 0.
        public float Evaluate(float time) => 0;
    }
}
