/*
 * Downloads a batch of manifest files, running at most five SyncOne transfers at once and queueing
 * the rest; each time a transfer ends, one queued file starts. Each batch gets its own component
 * on the Global object. Per-file progress is averaged into one value, and every finished file is
 * rehashed against its manifest MD5. When nothing is in flight, the component destroys itself and
 * reports whether all files passed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class SyncMore : MonoBehaviour{
        private List<string> pendingList = new List<string>();
        /// <summary>
        /// Holds the files accepted into the batch but not yet finished, keyed by name; the batch
        /// ends when it becomes empty.
        /// </summary>
        private Dictionary<string, Res.FileInfo> fileHashSet = new Dictionary<string, Res.FileInfo>();
        /// <summary>
        /// Finished files stay here at their last value, so the average keeps the batch size as
        /// divisor, e.g. four files at 1, 0.5, 0.5 and 0 report 0.5.
        /// </summary>
        private Dictionary<string, float> fileProgress = new Dictionary<string, float>();
        private List<string> failedFiles = new List<string>();
        private Action<float> OnProgress;
        private Action<bool> OnFinish;
        private float totalProgress;
        private static int MAX_CONCURRENCY = 5;
        public static void Sync(Res.FileInfo[] fileInfos, Action<float> OnProgress=null, Action<bool> OnFinish=null){
            var statusObject = Global.inst.gameObject.AddComponent<SyncMore>();
            statusObject.OnProgress = OnProgress;
            statusObject.OnFinish = OnFinish;
            int concurrency = 0;
            foreach (var fileInfo in fileInfos)
            {
                var fileName = fileInfo.file;
                // Only files in the initial state are accepted, which skips ones already ready or
                // downloading in another batch; a repeated name in the array is taken once.
                if (fileInfo.state == Res.FILE_STATE_INIT && !statusObject.fileHashSet.ContainsKey(fileName))
                {
                    fileInfo.state = Res.FILE_STATE_SYNC;
                    statusObject.fileHashSet.Add(fileName, fileInfo);
                    statusObject.fileProgress.Add(fileName, 0);
                    if (concurrency < MAX_CONCURRENCY)
                    {
                        SyncOne.Sync(fileName, statusObject._OnProgress, statusObject._OnFinish);
                        concurrency +=1;
                    }
                    else
                    {
                        statusObject.pendingList.Add(fileName);
                    }
                }
            }
            // With no file accepted, no transfer would ever end the batch, so OnFinish(false) is
            // called at once.
            if (statusObject.fileHashSet.Count == 0)
            {
                OnFinish?.Invoke(false);
            }
        }
        private void _OnProgress(string fileName, float progress)
        {
            if (fileProgress.ContainsKey(fileName))
            {
                fileProgress[fileName] = progress;
            }
            totalProgress = 0;
            foreach (var value in fileProgress.Values)
            {
                totalProgress += value;
            }
            totalProgress = totalProgress / fileProgress.Count;
            OnProgress?.Invoke(totalProgress);
        }
        private void _OnFinish(string fileName, bool success)
        {
            Res.FileInfo fileInfo = fileHashSet[fileName];
            fileHashSet.Remove(fileName);
            // Recomputing the hash also refreshes the file's .md5 sidecar. A failed download or a
            // mismatch resets the manifest flag and returns the file to the initial state, so a
            // later sync can try it again.
            if (success && String.Equals(fileInfo.md5, Res.UpdateMD5ForPersistentDataPath(fileName), StringComparison.OrdinalIgnoreCase))
            {
                fileInfo.state = Res.FILE_STATE_READY;
                fileInfo.path = Res.GetPersistentFilePath(fileName);
                fileInfo.modify = true;
                Asset.Reload(fileName);
            }
            else
            {
                Res.ResetManifest();
                Debug.LogWarningFormat("sync failed success={0} md5={1} file={2} ", success, fileInfo.md5, fileName);
                fileInfo.state = Res.FILE_STATE_INIT;
                fileInfo.retry += 1; //记录重试的次数
                failedFiles.Add(fileName);

                EventCenter.Trigger("res_sync_failed", fileName);
            }
            if (pendingList.Count > 0)
            {
                var fileName2 = pendingList[0];
                pendingList.RemoveAt(0);
                SyncOne.Sync(fileName2, _OnProgress, _OnFinish);
            }
            if (fileHashSet.Count == 0)
            {
                // Destroy takes effect at the end of the frame, so OnFinish still runs; it reports
                // true only if no file in the batch failed.
                Destroy(this);
                OnFinish?.Invoke(failedFiles.Count == 0);
            }
        }
    }
}
