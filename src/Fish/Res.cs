/*
 * Decides which downloadable resource files are usable and starts downloads for the rest.
 * SyncManifest checks a remote status value, refreshes manifest.txt when its hash differs and
 * loads it into localManifest, which SyncAssetBundle, CheckGroups and SyncGroups then read. Each
 * entry whose expected MD5 matches neither the packaged manifest nor the downloaded copy is handed
 * to SyncMore. FileInfo entries are changed in place, so their state and path carry over between
 * calls. Folders of old versions can also be deleted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace Fish {
	public class Res
	{
		/// <summary>
		/// state holds one of the FILE_STATE_ constants, and path is set once the file is found;
		/// SyncMore updates modify and retry after a download.
		/// </summary>
		public class FileInfo{
			public string file;
			public string group;
			public int size;
			public string md5;
			public string path;
			public int state;
			public bool modify;
			public int retry;
		}
		public const int FILE_STATE_INIT = 0;
		public const int FILE_STATE_SYNC = 1;
		public const int FILE_STATE_READY = 2;
		private static bool loadManifestFlag = false;
		private static Dictionary<string, FileInfo> localManifest;
		private static Dictionary<string, FileInfo> assetManifest;

		/// <summary>
		/// Parsed once, on first use, from the packaged manifest.txt read through the SDK
		/// interface; a null read leaves an empty dictionary cached.
		/// </summary>
		private static Dictionary<string, FileInfo> AssetManifest
		{
			get{
				if (assetManifest == null)
				{
					string content = null;
					byte[] bytes = Framework4Unity.Instance.sdkInterface.readAssetFile("manifest.txt");
					if (bytes != null)
						content = System.Text.Encoding.UTF8.GetString(bytes);
					assetManifest = Res.ParseManifest(content);
				}
				return assetManifest;
			}
		}

		public static string GetPersistentFilePath(string fileName){
			return System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, fileName);
		}

		public static string GetStreamingAssetsFilePath(string fileName){
			return System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
		}

		public static void ResetManifest(){
			loadManifestFlag = false;
		}

		/// <summary>
        /// 同步 manifest
        /// </summary>
        public static void SyncManifest(Action<bool> OnFinish)
		{
			// Once the manifest is loaded the call answers at once; ResetManifest, called after a
			// failed download, makes the next call check the server again.
			if (loadManifestFlag)
			{
				OnFinish?.Invoke(true);
				return;
			}
			string utc = DateTime.Now.ToString("yyyyMMddHHmmss");
			Utils.HttpGet2(System.IO.Path.Combine(Global.cdnUrl1, Global.cdnVer, Global.platform, "status.txt?t=" + utc), 5000, (code, response) =>{
				if (code == 0)
				{
					Debug.LogWarningFormat("sync status.txt return {0}", response);
					string remote = response.Trim();
					// status.txt holds the remote manifest hash; the local one comes from the
					// downloaded manifest's .md5 sidecar or else from the packaged manifest entry.
					string local = Res.FileMd5("manifest.txt");
					Debug.LogWarningFormat("check status.txt remote={0} local={1} ", remote, local);
					// An empty or "0" status, or a hash that is equal ignoring case, keeps the
					// current manifest.
					if (remote.Length > 0 && !remote.Equals("0") && !String.Equals(local, remote, StringComparison.OrdinalIgnoreCase))
					{
						Debug.LogWarning("start to sync manifest.txt");
						SyncOne.Sync("manifest.txt", null, (fileName, success) =>{
							Debug.LogWarningFormat("sync manifest.txt return {0}", success);
							if (success)
							{
								Res.LoadManifest();
								OnFinish?.Invoke(true);
							}
							else
							{
								OnFinish?.Invoke(false);
							}
						}, "", 60);
					}
					else
					{
						Debug.LogWarning("manifest.txt is update-to-date");
						Res.LoadManifest();
						OnFinish?.Invoke(true);
					}
				}
				else if (code == -1)
				{
					// A network error fails the sync, while an HTTP error falls back to the
					// manifest already on disk and still reports success.
					Debug.LogWarning("sync status.txt return NetworkError");
					OnFinish?.Invoke(false);
				}
				else if (code == -2)
				{
					Debug.LogWarning("sync status.txt return HttpError");
					Res.LoadManifest();
					OnFinish?.Invoke(true);
				}
				else
					OnFinish?.Invoke(false);
			});
		}

		/// <summary>
		/// Prefers the downloaded manifest; otherwise localManifest is the same dictionary object
		/// as AssetManifest, so later state changes also land in that cache.
		/// </summary>
		private static void LoadManifest(){
			var manifestPath = System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, "manifest.txt");
			if (File.Exists(manifestPath))
			{
				Debug.LogWarningFormat("load manifest from {0}", manifestPath);
				localManifest = ParseManifest(File.ReadAllText(manifestPath, System.Text.Encoding.UTF8));
			}								
			else
			{
				Debug.LogWarningFormat("load manifest from StreamingAssets");
				localManifest = AssetManifest;
			}
			loadManifestFlag = true;
		}

        /// <summary>
        /// A one-token line starts a group, and each other non-blank line is 'file size md5' in
        /// that group, e.g. "ui" then "a.ab 1024 &lt;hash&gt;" gives file a.ab, group ui, size
        /// 1024. Int32.Parse throws on a non-numeric size and Add throws on a repeated file name;
        /// null or empty content gives an empty dictionary.
        /// </summary>
        private static Dictionary<string, FileInfo> ParseManifest(string content){
			Dictionary<string, FileInfo> ret = new Dictionary<string, FileInfo>();
			if (content != null && content.Length > 0)
			{
				string currenGroup = null;
				var lines = content.Replace("\r", "").Split('\n');
				foreach (var line in lines)
				{
					if (!String.IsNullOrWhiteSpace(line))
					{
						var tokens = line.Split(' ');
						if (tokens.Length == 1)
						{
							currenGroup = tokens[0];
						}
						else{
							FileInfo info = new FileInfo();
							info.file = tokens[0];
							info.group = currenGroup;
							info.size = Int32.Parse(tokens[1]);
							info.md5 = tokens[2];
							info.state = FILE_STATE_INIT;
							info.path = null;
							info.modify = false;
							info.retry = 0;
							ret.Add(info.file, info);
						}
					}
				}
			}
			return ret;
		}

        /// <summary>
        /// 同步 AssetBundle
        /// </summary>
        /// <returns>返回所需更新文件的总大小（单位：字节）</returns>
        public static int SyncAssetBundle(Action<float> OnProgress, Action<bool> OnFinish, params string[] assetBundles)
		{
			// Needs localManifest loaded by SyncManifest; each name is found by a linear scan, and
			// unknown names are ignored. Returns the bytes to fetch, e.g. missing bundles of 300
			// and 500 bytes give 800; with nothing to fetch OnFinish(true) runs before this method
			// returns.
			int sizeCount = 0;
			List<FileInfo> syncFileList = new List<FileInfo>();
			foreach (var abName in assetBundles)
			{
				foreach (var kv in localManifest)
				{
					if (kv.Value.file.Equals(abName))
					{
						var fileInfo = kv.Value;

						if (fileInfo.state == FILE_STATE_READY)
						{
							break;
						}							

						// The packaged copy is judged by its packaged-manifest hash without
						// reading the file, then the downloaded copy by its cached or computed
						// hash.
						if (String.Equals(fileInfo.md5, GetFileMD5FromStreamingAssets(fileInfo.file), StringComparison.OrdinalIgnoreCase))
						{
							fileInfo.state = FILE_STATE_READY;
							fileInfo.path = Res.GetStreamingAssetsFilePath(fileInfo.file);
							break;
						}
						if (String.Equals(fileInfo.md5, GetFileMD5FromPersistentDataPath(fileInfo.file), StringComparison.OrdinalIgnoreCase))
						{
							fileInfo.state = FILE_STATE_READY;
							fileInfo.path = Res.GetPersistentFilePath(fileInfo.file);
							break;
						}

						/**
						 * 需要下载资源
						 */
						fileInfo.path = null;
						sizeCount += fileInfo.size;
						if (syncFileList != null)
						{
							syncFileList.Add(kv.Value);
						}
						break;
					}
				}
			}
			if (sizeCount > 0)
			{
				SyncMore.Sync(syncFileList.ToArray(), OnProgress, OnFinish);
			}
			else{
				OnFinish?.Invoke(true);
			}

			return sizeCount;
		}

		/**
		* 检查需要同步的资源组
		* 把需要更新的文件的信息保存到fileList中
		*
		* 返回值：返回的是需要下载的字节数。
		*/
		public static int CheckGroups(List<FileInfo> fileList, params string[] groupNames){
			// Only marks and collects, covering every manifest entry in any named group; returns
			// the byte total of entries usable from neither place, or 0 with fileList untouched if
			// no manifest is loaded.
			int sizeCount = 0;
			if (localManifest == null)
			{
				return 0;
			}
			foreach (var kv in localManifest){
				var fileInfo = kv.Value;
				if (fileInfo.state == FILE_STATE_READY)
				{
					continue;
				}
				foreach (var gkv in groupNames)
				{
					if (kv.Value.group.Equals(gkv))
					{
						if (fileInfo.md5.Equals(GetFileMD5FromStreamingAssets(fileInfo.file)))
						{
							fileInfo.state = FILE_STATE_READY;
							fileInfo.path = Res.GetStreamingAssetsFilePath(fileInfo.file);
							continue;
						}
						else if (String.Equals(fileInfo.md5, GetFileMD5FromPersistentDataPath(fileInfo.file), StringComparison.OrdinalIgnoreCase))
						{
							fileInfo.state = FILE_STATE_READY;
							fileInfo.path = Res.GetPersistentFilePath(fileInfo.file);
							continue;
						}
						//需要下载资源
						fileInfo.path = null;
						sizeCount += fileInfo.size;
						if (fileList != null)
						{
							fileList.Add(kv.Value);
						}
					}
				}
			}
			return sizeCount;
		}

		/// <summary>
		/// With nothing to fetch, OnFinish(true) runs synchronously and 0 is returned.
		/// </summary>
		public static int SyncGroups(Action<float> OnProgress, Action<bool> OnFinish, params string[] groupNames){
			List<FileInfo> fileList = new List<FileInfo>();
			var sizeCount = CheckGroups(fileList, groupNames);

			if (sizeCount > 0)
			{
				Debug.LogWarningFormat("start to sync groups {0}", String.Join(",", groupNames));
				SyncMore.Sync(fileList.ToArray(), OnProgress, OnFinish);
				return sizeCount;
			}
			else{
				Debug.LogWarningFormat("sync groups pass {0}", String.Join(",", groupNames));
				OnFinish?.Invoke(true);
				return 0;
			}

		}

		/// <summary>
		/// An empty persistent result, meaning no readable file, falls back to the packaged
		/// manifest entry.
		/// </summary>
		private static string FileMd5(string fileName){
			string md5 = GetFileMD5FromPersistentDataPath(fileName);
			if (md5.Length == 0)
			{
				md5 = GetFileMD5FromStreamingAssets(fileName);
			}
			return md5;
		}

		public static string GetFileMD5FromPersistentDataPath(string fileName){
			var md5Path = GetPersistentFilePath(fileName + ".md5");
			if (File.Exists(md5Path))
			{
				return System.IO.File.ReadAllText(md5Path, System.Text.Encoding.UTF8);
			}
			return UpdateMD5ForPersistentDataPath(fileName);
		}

		/// <summary>
		/// Writes the 32-character uppercase hex MD5 of the downloaded file to its sidecar and
		/// returns it; any exception, such as a missing file, returns an empty string.
		/// </summary>
		public static string UpdateMD5ForPersistentDataPath(string fileName){
			var md5Path = GetPersistentFilePath(fileName + ".md5");
			string filePath = GetPersistentFilePath(fileName);
			try{
				FileStream fileStream = File.OpenRead(filePath);
				byte[] hash = new MD5CryptoServiceProvider().ComputeHash(fileStream);
				fileStream.Close();

				System.Text.StringBuilder ret = new System.Text.StringBuilder();
				for(int i = 0; i < hash.Length; i++){
					ret.Append(hash[i].ToString("X2"));
				}

				var md5str = ret.ToString();
				File.WriteAllText(md5Path, md5str);
				return md5str;
			}catch(Exception){
				return "";
			}
		}


		/// <summary>
		/// Reads the packaged manifest entry only; an unlisted name gives an empty string.
		/// </summary>
		public static string GetFileMD5FromStreamingAssets(string fileName){
			if(AssetManifest.TryGetValue(fileName, out FileInfo info)){
				return info.md5;
			}
			return "";
		}

		#region Clean
		public static void CleanOldResource() //遍历执行多个低版本的删资源的函数
		{
			CleanThread();
		}

		/// <summary>
		/// Each old version folder is deleted separately, so an exception on one is logged and the
		/// rest are still tried; the current version is skipped.
		/// </summary>
		private static void CleanThread(){
			var vers = Global.oldVersions;
			for (int i = 0; i < vers.Length; i++){
				var ver = vers[i];
				//防止不小心把当前版本目录删除了
				if (ver != Global.cdnVer){
					try
					{
						CleanResource(ver);
					}
					catch(Exception e){
						Debug.LogWarningFormat("clean old resources eception {0} {1}", ver, e);
					}
				}
			}
		}
        static void CleanResource(string ver)
        {
            string resourcePath = System.IO.Path.Combine(Application.persistentDataPath, ver);
            if (Directory.Exists(resourcePath))
            {
                Directory.Delete(resourcePath, true);
            }
        }
		#endregion
	}
}
