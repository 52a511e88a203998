// Stand-in for Unity's AssetBundle and Resources. Convention for a bundle at path P (its name: P's file name
// without extension): P is a directory, or a zip file, or the directory P-without-extension sits beside it; its files
// are the assets, found by name, name.txt, .json, .bytes or .lua, and load as TextAssets. Any other existing file is a
// bundle with no files. An asset with no file is a blank placeholder named after it, of the type the bundle name tells:
// atlas_* Sprite, audio* AudioClip, fnt*/font* Font, video* VideoClip, else a prefab (blank GameObject); text bundles
// (config*, lua*) give null. LoadAssetWithSubAssets(name) lists the sprites named one per line in file "name.sprites".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        static readonly string[] exts = { "", ".txt", ".json", ".bytes", ".lua" };
        readonly string path;
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        AssetBundle(string path, string name) { this.path = path; this.name = name; }

        public static AssetBundle LoadFromFile(string path)
        {
            path = Path.GetFullPath(path);
            string dir = Directory.Exists(path) ? path : Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
            if (!File.Exists(path) && !Directory.Exists(path)) return null;
            if (!loaded.Add(path))
            {
                Debug.LogError($"The AssetBundle '{path}' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var b = new AssetBundle(path, Path.GetFileNameWithoutExtension(path));
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    b.files[f.Substring(dir.Length + 1).Replace('\\', '/')] = File.ReadAllBytes(f);
            else if (IsZip(path))
                using (var zip = ZipFile.OpenRead(path))
                    foreach (var e in zip.Entries.Where(e => e.Name != ""))
                        using (var s = e.Open()) { var m = new MemoryStream(); s.CopyTo(m); b.files[e.FullName] = m.ToArray(); }
            return b;
        }
        static bool IsZip(string path)
        {
            using (var f = File.OpenRead(path)) return f.Length > 4 && f.ReadByte() == 'P' && f.ReadByte() == 'K' && f.ReadByte() == 3 && f.ReadByte() == 4;
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest { assetBundle = LoadFromFile(path), done = true };

        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(path); destroyed = true; }

        byte[] FileData(string assetName)
        {
            foreach (var e in exts) if (files.TryGetValue(assetName + e, out var d)) return d;
            return null;
        }
        public Object LoadAsset(string name)
        {
            if (assets.TryGetValue(name, out var a)) return a;
            var data = FileData(name);
            string n = name.ToLowerInvariant(), b = this.name.ToLowerInvariant();
            if (data != null) a = new TextAsset(name, data);
            else if (b.StartsWith("config") || b.StartsWith("lua")) a = null;
            else if (b.StartsWith("atlas_")) a = new Sprite(name, new Rect(0, 0, 100, 100));
            else if (b.StartsWith("audio")) a = new AudioClip { name = name };
            else if (b.StartsWith("fnt") || b.StartsWith("font")) a = new Font { name = name };
            else if (b.StartsWith("video")) a = new Video.VideoClip { name = name };
            else a = new GameObject(name, true) { isPlaceholder = true, bundle = this.name };
            return assets[name] = a;
        }
        public AssetBundleRequest LoadAssetAsync(string name) => new AssetBundleRequest { asset = LoadAsset(name), done = true };
        public Object[] LoadAssetWithSubAssets(string name)
        {
            files.TryGetValue(name + ".sprites", out var list);
            if (list == null) return new Object[0];
            return new TextAsset(name, list).text.Split('\n').Select(l => l.Trim()).Where(l => l != "")
                .Select(l => assets.TryGetValue(l, out var s) ? s : assets[l] = new Sprite(l, new Rect(0, 0, 100, 100))).ToArray();
        }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
    }
}
