/*
 * Loads AssetBundles and the assets inside them, caching both in static dictionaries keyed by
 * name. A bundle is read from persistentDataPath/cdnVer if a file exists there, otherwise from
 * streamingAssets. Typed loaders go through GetAsset or GetSprite, which load the bundle on first
 * use and then cache each asset they pull out. Prefab loads first remap the bundle through the
 * prefab_bundle table and preload the atlas bundles listed in prefab_atlas; both tables are parsed
 * lazily from the config bundle. Async prefab loads run as coroutines on Global.inst and register
 * a bundle entry before it finishes, so concurrent callers wait on one request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.Video;

namespace Fish
{
    public class Asset
    {
        /// <summary>
        /// Maps "bundle_prefab" keys to atlas bundle names; an empty dictionary means the table has
        /// not been parsed yet.
        /// </summary>
        static Dictionary<string, string[]> prefabAtlas = new Dictionary<string, string[]>();
        /// <summary>
        /// Maps a prefab name to the bundle that holds it; empty also means not parsed, so a table
        /// with no valid rows is re-read on every call.
        /// </summary>
        static Dictionary<string, string> prefabBundle = new Dictionary<string, string>();
        /// <summary>
        /// Holds one entry per bundle name, since Dictionary.Add throws on a repeat and every
        /// loader checks here before adding.
        /// </summary>
        static Dictionary<string, AssetBundleInfo> bundles = new Dictionary<string, AssetBundleInfo>();

        /// <summary>
        /// A synchronous load fills assetBundle and leaves request null. An async load sets request
        /// first and fills assetBundle only after the request completes.
        /// </summary>
        public class AssetBundleInfo
        {
            public AssetBundle assetBundle;
            /// <summary>
            /// Caches assets already pulled from the bundle by asset name; atlas sprites are stored
            /// under their sprite names.
            /// </summary>
            public Dictionary<string, Object> assets;
            // 异步操作结束前会为null
            public AssetBundleCreateRequest request;
            /// <summary>
            /// Yields one frame at a time until the request is done, and ends at once when there is
            /// no request.
            /// </summary>
            public IEnumerator LoadEnumerator()
            {
                while (request != null && !request.isDone)
                {
                    yield return null;
                }
            }
        }

        // 预载资源
        public static void Preload(string bundleName)
        {
            // Does nothing for a bundle that is already cached. Bundles named with the atlas_
            // prefix also have all their sprites unpacked into the asset cache, so later GetSprite
            // calls hit the cache.
            if (!bundles.ContainsKey(bundleName))
            {
                if (bundleName.StartsWith("atlas_"))
                {
                    AssetBundleInfo assetBundleInfo = LoadAssetBundle(bundleName);
                    if (assetBundleInfo != null)
                    {
                        LoadSprites(assetBundleInfo, bundleName);
                    }
                }
                else
                {
                    LoadAssetBundle(bundleName);
                }
            }
        }

        // 重载资源
        public static void Reload(string bundleName)
        {
            Debug.LogWarningFormat("Reload AssetBundle {0}", bundleName);
            // Release must come first, because Preload skips any name still cached and would
            // otherwise keep the old bundle.
            Release(bundleName);
            Preload(bundleName);
            if (bundleName == "config")
            {
                // Clears the parsed prefab tables and has the config-driven classes read their
                // data again from the new bundle.
                ReloadConfig();
            }
            else if (bundleName == "lua_app")
            {
                LuaUtils.ReloadBundle();
            }
        }

        // 释放所有资源
        public static void ReleaseAll()
        {
            foreach (var item in bundles)
            {
                // Entries from an async load still in progress have no bundle yet, so the check
                // skips them. Unload(false) frees only the bundle's data; loaded assets and
                // instances made from them stay alive.
                if (item.Value.assetBundle != null)
                {
                    item.Value.assetBundle.Unload(false);
                }
            }
            bundles.Clear();
        }

        // 释放资源
        public static void Release(string bundleName)
        {
            AssetBundleInfo assetBundleInfo;
            if (bundles.TryGetValue(bundleName, out assetBundleInfo))
            {
                if (assetBundleInfo.assetBundle != null)
                {
                    assetBundleInfo.assetBundle.Unload(false);
                }
                // The entry is removed even without a bundle, so the next request loads the file
                // again.
                bundles.Remove(bundleName);
            }
        }

        public static void ReloadConfig()
        {
            prefabAtlas.Clear();
            prefabBundle.Clear();

            Config.Reload();
            FishType.Reload();
            Path.Reload();
            Track.Reload();
        }

        public static AssetBundle LoadBundle(string bundleName)
        {
            AssetBundleInfo assetBundleInfo;
            bundles.TryGetValue(bundleName, out assetBundleInfo);
            // Loads synchronously when the name is not cached. A cached async entry that is still
            // loading returns null here.
            if (assetBundleInfo == null)
            {
                assetBundleInfo = LoadAssetBundle(bundleName);
            }
            if (assetBundleInfo == null)
            {
                return null;
            }
            return assetBundleInfo.assetBundle;
        }

        public static Object LoadFmodObject(string fileName)
        {
            Object asset = GetAsset("audio_fmod", fileName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Audio Failed: {0}", fileName);
                return null;
            }
            return asset;
        }

        //  加载Audio，默认在audio目录下
        public static AudioClip LoadAudio(string fileName, string folderName = "audio")
        {
            // folderName is used as the bundle name, so by default the clip comes from the bundle
            // called audio. The cast throws if the asset is not an AudioClip.
            Object asset = GetAsset(folderName, fileName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Audio Failed: {0}", fileName);
                return null;
            }
            return (AudioClip)asset;
        }

        //  加载Video，默认在video目录下
        public static VideoClip LoadVideo(string fileName, string folderName = "video")
        {
            return null;
        }

        // 加载文本
        public static string LoadText(string fileName, string folderName = "config")
        {
            Object asset = GetAsset(folderName, fileName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Text Failed: {0}", fileName);
                return null;
            }
            // The same TextAsset type carries both text and raw bytes, which LoadByte reads
            // through .bytes.
            return ((TextAsset)asset).text;
        }

        // 加载二进制文件
        public static byte[] LoadByte(string fileName)
        {
            Object asset = GetAsset("config", fileName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Byte Failed: {0}", fileName);
                return null;
            }
            return ((TextAsset)asset).bytes;
        }

        //  加载字体
        public static Font LoadFnt(string fontName, string folderName = "fnt")
        {
            Object asset = GetAsset(folderName, fontName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Fnt Failed: {0}", fontName);
                return null;
            }
            return (Font)asset;
        }

        // 加载Prefab
        public static GameObject LoadPrefab(Transform parent, string bundleName, string prefabName)
        {
            // 获得从prefab的配置表重映射后的bundleName
            bundleName = GetPrefabBundleName(prefabName, bundleName);
            // 预加载prefab对应的atlas
            LoadPrefabAtlas(bundleName, prefabName);
            // prefab
            Object asset = GetAsset(bundleName, prefabName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Prefab Failed: {0}, {1}", bundleName, prefabName);
                return null;
            }
            // Every call makes a new copy of the cached prefab. Resetting the name drops the
            // "(Clone)" suffix that Instantiate adds.
            GameObject prefab = Object.Instantiate(asset) as GameObject;
            prefab.name = prefabName;
            if (parent != null)
            {
                // With a null parent the copy stays at the scene root.
                Utils.SetParent(prefab.transform, parent);
            }
            return prefab;
        }

        // 異步加载Prefab
        static Coroutine StartCoroutine(IEnumerator enumerator)
        {
            // Asset is not a MonoBehaviour, so its coroutines run on Global.inst and live only as
            // long as that component runs them.
            return Global.inst.StartCoroutine(enumerator);
        }

        /// <summary>
        /// Wraps the callback so the caller receives component T on the new instance, added if it
        /// is missing. A failed load passes null through.
        /// </summary>
        public static void LoadPrefabAsync<T>(Transform parent, string bundleName, string assetName, System.Action<T> action) where T : Component
        {
            Global.inst.StartCoroutine(
                LoadPrefabCoroutine(parent, bundleName, assetName,
            (GameObject obj) =>
            {
                if (obj == null)
                {
                    action.Invoke(null);
                    return;
                }

                T t = obj.GetComponent<T>();
                if (t == null)
                {
                    t = obj.AddComponent<T>();
                }
                action.Invoke(t);
            })
            );
        }

        public static void LoadPrefabAsync(Transform parent, string bundleName, string prefabName, System.Action<GameObject> action)
        {
            Global.inst.StartCoroutine(LoadPrefabCoroutine(parent, bundleName, prefabName, action));
        }

        /// <summary>
        /// Follows the same steps as LoadPrefab, but loads the bundle and the asset asynchronously
        /// and reports the instance, or null on any failure, through result.
        /// </summary>
        private static IEnumerator LoadPrefabCoroutine(Transform parent, string bundleName, string prefabName, System.Action<GameObject> result)
        {
            // 获得从prefab的配置表重映射后的bundleName
            bundleName = GetPrefabBundleName(prefabName, bundleName);
            // 预加载prefab对应的atlas
            LoadPrefabAtlas(bundleName, prefabName);

            // 异步加载AssetBundle
            AssetBundleInfo assetBundleInfo;
            // 优先从缓存中取
            bundles.TryGetValue(bundleName, out assetBundleInfo);
            if (assetBundleInfo == null)
            {
                // The placeholder is added before the first yield. Another coroutine asking for
                // the same bundle then finds it and waits in the else branch instead of opening
                // the file a second time.
                assetBundleInfo = new AssetBundleInfo();
                assetBundleInfo.assets = new Dictionary<string, Object>();
                bundles.Add(bundleName, assetBundleInfo);
                string path = System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, bundleName);
                if (System.IO.File.Exists(path))
                {
                    assetBundleInfo.request = AssetBundle.LoadFromFileAsync(path);
                    yield return StartCoroutine(assetBundleInfo.LoadEnumerator());
                    assetBundleInfo.assetBundle = assetBundleInfo.request.assetBundle;
                }
                // Falls back to the copy in streamingAssets when the persistent file is missing or
                // failed to load.
                if (assetBundleInfo.assetBundle == null)
                {
                    path = System.IO.Path.Combine(Application.streamingAssetsPath, bundleName);
                    assetBundleInfo.request = AssetBundle.LoadFromFileAsync(path);
                    yield return StartCoroutine(assetBundleInfo.LoadEnumerator());
                    assetBundleInfo.assetBundle = assetBundleInfo.request.assetBundle;
                }
                // On failure the placeholder is removed, so a later call retries instead of
                // finding an entry that has no bundle.
                if (assetBundleInfo.assetBundle == null)
                {
                    Debug.LogWarningFormat("Load AssetBundle Failed: {0}", bundleName);
                    bundles.Remove(bundleName);
                    if (result != null)
                    {
                        result.Invoke(null);
                    }
                    yield break;
                }
            }
            else
            {
                // Waits on the request started by the coroutine that created this entry, then
                // reads its bundle.
                if (assetBundleInfo.assetBundle == null)
                {
                    yield return StartCoroutine(assetBundleInfo.LoadEnumerator());
                    assetBundleInfo.assetBundle = assetBundleInfo.request.assetBundle;
                    if (assetBundleInfo.assetBundle == null)
                    {
                        if (result != null)
                        {
                            result.Invoke(null);
                        }
                        yield break;
                    }
                }
            }

            // 异步加载Asset
            Object asset = null;
            // 优先从缓存中取
            if (!assetBundleInfo.assets.TryGetValue(prefabName, out asset))
            {
                AssetBundleRequest request = assetBundleInfo.assetBundle.LoadAssetAsync(prefabName);
                yield return request;
                asset = request.asset;
                if (asset == null)
                {
                    if (result != null)
                    {
                        result.Invoke(null);
                    }
                    yield break;
                }
                // Another coroutine may have cached the same asset during the wait, and Add would
                // throw on the repeat.
                if (!assetBundleInfo.assets.ContainsKey(prefabName))
                {
                    assetBundleInfo.assets.Add(prefabName, asset);
                }
            }
            GameObject prefab = Object.Instantiate(asset) as GameObject;
            prefab.name = prefabName;
            Utils.SetParent(prefab.transform, parent);

            if (result != null)
            {
                result.Invoke(prefab);
            }
        }

        // 加载Prefab
        public static T LoadPrefab<T>(Transform parent, string bundleName, string assetName) where T: Component
        {
            // Like the async generic overload, this returns component T, adding one to the
            // instance if it has none.
            GameObject prefab = LoadPrefab(parent, bundleName, assetName);
            if (prefab == null)
            {
                return null;
            }
            T t = prefab.GetComponent<T>();
            if (t == null)
            {
                t = prefab.AddComponent<T>();
            }
            return t;
        }

        // 加载Sprite
        public static Sprite LoadSprite(string atlasName, string spriteName)
        {
            // 加载sprite
            Object asset = GetSprite(atlasName, spriteName);
            if (asset == null)
            {
                Debug.LogWarningFormat("Load Sprite Failed: {0}, {1}", atlasName, spriteName);
                return null;
            }
            // The cast throws if the cached object is not a Sprite.
            return (Sprite)asset;
        }

        // 从assetBundle中获得资源
        static Object GetAsset(string bundleName, string assetName)
        {
            // 优先从缓存中取
            AssetBundleInfo assetBundleInfo;
            // Each asset is cached after its first load. An uncached bundle is loaded
            // synchronously here.
            bundles.TryGetValue(bundleName, out assetBundleInfo);
            if (assetBundleInfo != null)
            {
                Object asset;
                if (assetBundleInfo.assets.TryGetValue(assetName, out asset))
                {
                    return asset;
                }
            }
            else
            {
                assetBundleInfo = LoadAssetBundle(bundleName);
                if (assetBundleInfo == null)
                {
                    return null;
                }
            }
            // 加载Asset
            Object loadAsset = assetBundleInfo.assetBundle.LoadAsset(assetName);
            // Misses are not cached, so each later request for a missing name searches the bundle
            // again.
            if (loadAsset == null)
            {
                return null;
            }
            // 缓存Asset
            assetBundleInfo.assets.Add(assetName, loadAsset);
            return loadAsset;
        }

        // 获得Sprite
        static Object GetSprite(string atlasName, string spriteName)
        {
            // 优先从缓存中取
            AssetBundleInfo assetBundleInfo;
            // Same caching as GetAsset, except that a miss unpacks the whole atlas rather than
            // loading a single asset.
            bundles.TryGetValue(atlasName, out assetBundleInfo);
            if (assetBundleInfo != null)
            {
                Object sprite;
                if (assetBundleInfo.assets.TryGetValue(spriteName, out sprite))
                {
                    return sprite;
                }
            }
            else
            {
                assetBundleInfo = LoadAssetBundle(atlasName);
                if (assetBundleInfo == null)
                {
                    return null;
                }
            }

            // Atlas中的Sprite
            LoadSprites(assetBundleInfo, atlasName);
            // 加载Asset
            Object asset;
            // A sprite that is still missing after the atlas has been unpacked makes the method
            // return null. LoadSprites ran anyway, so the next miss scans the atlas again.
            if (assetBundleInfo.assets.TryGetValue(spriteName, out asset))
            {
                return asset;
            }
            return null;
        }

        // 加载AssetBundle
        static AssetBundleInfo LoadAssetBundle(string abname)
        {
            // 尝试从缓存目录中加载
            AssetBundle assetBundle = null;
            // A downloaded copy under the cdnVer folder takes precedence over the one shipped in
            // streamingAssets.
            if (System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, abname)))
            {
                assetBundle = LoadFromPersistent(abname);
            }
            if (assetBundle == null)
            {
                assetBundle = LoadFromAssets(abname);
            }
            if (assetBundle == null)
            {
                Debug.LogWarningFormat("Load AssetBundle Failed: {0}", abname);
                return null;
            }
            // 缓存AssetBundle
            AssetBundleInfo assetBundleInfo = new AssetBundleInfo();
            assetBundleInfo.assetBundle = assetBundle;
            assetBundleInfo.assets = new Dictionary<string, Object>();
            // Every caller has already checked that the name is not cached, so Add does not meet a
            // duplicate.
            bundles.Add(abname, assetBundleInfo);
            return assetBundleInfo;
        }

        static AssetBundle LoadFromAssets(string abname)
        {
            return AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, abname));
        }

        static AssetBundle LoadFromPersistent(string abname)
        {
            return AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, abname));
        }

        /// <summary>
        /// Takes the text after the first underscore as the atlas asset name, so atlas_fish becomes
        /// fish. A name without an underscore is used whole, because IndexOf gives -1. Only Sprite
        /// sub-assets are kept, and the first sprite with a given name wins.
        /// </summary>
        static void LoadSprites(AssetBundleInfo assetBundleInfo, string atlasName)
        {
            // 加载该atlas中的所有Sprite
            string assetName = atlasName.Substring(atlasName.IndexOf('_') + 1);
            Object[] sprites = assetBundleInfo.assetBundle.LoadAssetWithSubAssets(assetName);
            for (int i = 0, max = sprites.Length; i < max; i++)
            {
                Object sprite = sprites[i];
                if (sprite is Sprite && !assetBundleInfo.assets.ContainsKey(sprite.name))
                {
                    assetBundleInfo.assets.Add(sprite.name, sprite);
                }
            }
        }

        /// <summary>
        /// Parses the prefab_atlas text once. CRs are dropped, each line is trimmed, and blank
        /// lines and lines starting with // are skipped. Column 0 is the key and column 1 is a
        /// ;-separated list of atlases, so "ui_Main\tatlas_a;atlas_b" preloads both atlases before
        /// prefab Main is loaded from bundle ui. A repeated key makes Add throw. If the config
        /// asset is missing, the method logs and returns without preloading anything.
        /// </summary>
        static void LoadPrefabAtlas(string bundleName, string assetName)
        {
            if (prefabAtlas.Count == 0)
            {
                // 从assetBundle中获得资源
                Object asset = GetAsset("config", "prefab_atlas");
                if (asset == null)
                {
                    Debug.LogWarningFormat("Load Prefab Atlas Failed:{0} {1}", bundleName, assetName);
                    return;
                }
                string[] data = ((TextAsset)asset).text.Replace("\r", "").Split('\n');
                for (int i=0,max=data.Length; i<max; i++)
                {
                    string line = data[i].Trim();
                    if (!string.IsNullOrEmpty(line) && !string.IsNullOrWhiteSpace(line) && !line.StartsWith("//"))
                    {
                        string[] cell = line.Split('\t');
                        if (cell.Length >= 2)
                        {
                            string key = cell[0];
                            string[] value = cell[1].Split(';');
                            prefabAtlas.Add(key, value);
                        }
                    }
                }
            }
            // bundleName here is the name after remapping, so table keys must use the remapped
            // bundle.
            string bn = string.Format("{0}_{1}", bundleName, assetName);
            if (prefabAtlas.ContainsKey(bn))
            {
                string[] atlas = prefabAtlas[bn];
                for (int i = 0, max = atlas.Length; i < max; i++)
                {
                    string atlasName = atlas[i];
                    Preload(atlasName);
                }
            }
        }
        /// <summary>
        /// Parses prefab_bundle the same way, with tab-separated prefab name and bundle. A repeated
        /// name logs a warning and the first row is kept. A missing table returns the default
        /// without caching anything.
        /// </summary>
        static string GetPrefabBundleName(string prefabName, string defaultBundle)
        {
            // 先从缓存中取
            if (prefabBundle.Count == 0)
            {
                // 从assetBundle中获得资源
                Object asset = GetAsset("config", "prefab_bundle");
                if (asset == null)
                {
                    Debug.LogWarningFormat("Load Prefab Bundle Failed:{0} {1}", "config", "prefab_bundle");
                    return defaultBundle;
                }
                string[] data = ((TextAsset)asset).text.Replace("\r", "").Split('\n');
                for (int i = 0, max = data.Length; i < max; i++)
                {
                    string line = data[i].Trim();
                    if (!string.IsNullOrEmpty(line) && !string.IsNullOrWhiteSpace(line) && !line.StartsWith("//"))
                    {
                        string[] cell = line.Split('\t');
                        if (cell.Length >= 2)
                        {
                            string key = cell[0];
                            string value = cell[1];
                            // 缓存
                            if (!prefabBundle.ContainsKey(key))
                            {
                                prefabBundle.Add(key, value);
                            }
                            else
                            {
                                Debug.LogWarningFormat("duplicated prefab name {0}", key);
                            }
                        }
                    }
                }
            }

            string bundle = defaultBundle;
            // A miss sets bundle to null inside TryGetValue, which is why the default is returned
            // explicitly afterwards.
            if (prefabBundle.TryGetValue(prefabName, out bundle))
            {
                return bundle;
            }
            return defaultBundle;
        }
    }
}
