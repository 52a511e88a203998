/*
 * Downloads one file into the persistent version folder, adding a component to the Global object
 * for each download so that a coroutine can run it. Progress is reported every frame. A failed
 * request is retried on the first URL and then on cdnUrl2 before OnFinish reports the result. On
 * success the component destroys itself before the callbacks run.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Fish{
    public class SyncOne : MonoBehaviour{
        private const int SERVER_COUNT = 1;
        private const int RETRY_COUNT = 1; //如果RETRY_COUNT=3，每个线路可以重试3次
        private const int TIME_OUT = 300;
        private string fileName;
        private Action<string, float> OnProgress;
        private Action<string, bool> OnFinish;
        private string fileUrl;
        private string filePath;
        /// <summary>
        /// With both counts at 1, a file gets four attempts: two on the first URL and two on
        /// cdnUrl2.
        /// </summary>
        private int serverCount = SERVER_COUNT;
        private int retryCount = RETRY_COUNT;

        /// <summary>
        /// 异步下载远程文件
        /// </summary>
        /// <param name="fileName">文件相对路径名</param> 
        /// <param name="OnProgress">下载进度（回调函数）</param>
        /// <param name="OnFinish">下载完成（回调函数），返回 true 表示下载成功</param>
        public static void Sync(string fileName, Action<string, float> OnProgress=null, Action<string, bool> OnFinish=null, string saveFileName = "", int timeout = TIME_OUT){
            var statusObject = Global.inst.gameObject.AddComponent<SyncOne>();
            statusObject.fileName = fileName;
            statusObject.OnProgress = OnProgress;
            statusObject.OnFinish = OnFinish;
            // An empty saveFileName stores the file under its own name. A name starting with http
            // is fetched as given; any other name is fetched under cdnUrl1, version and platform.
            if (saveFileName.Length == 0)
            {
                saveFileName = fileName;
            }
            if (fileName.StartsWith("http"))
            {
                statusObject.fileUrl = fileName;
            }
            else
            {
                statusObject.fileUrl = System.IO.Path.Combine(Global.cdnUrl1, Global.cdnVer, Global.platform, fileName);
            }
            statusObject.filePath = System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, saveFileName);            
            statusObject.StartCoroutine(statusObject.SyncCoroutine(timeout));
        }

        private IEnumerator SyncCoroutine(int timeout)
        {
            string utc = DateTime.Now.ToString("yyyyMMddHHmmss");
            // A fresh timestamp on each attempt keeps a retry from getting a cached response; the
            // using block disposes the request when the attempt ends.
            using (var uwr = UnityWebRequest.Get(fileUrl+"?t="+utc))
            {
                // removeFileOnAbort drops the partial file if the request is aborted; timeout is
                // in seconds, 300 by default.
                var dhr = new DownloadHandlerFile(filePath);
                dhr.removeFileOnAbort = true;
                uwr.timeout = timeout;
                uwr.method = UnityWebRequest.kHttpVerbGET;
                uwr.downloadHandler = dhr;
                var request = uwr.SendWebRequest();
                while (!request.isDone)
                {
                    if (OnProgress != null)
                    {
                        OnProgress(fileName, request.progress);
                    }
                    yield return null;
                }
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    Debug.LogWarning(uwr.error);
                    OnFailed(timeout);
                }
                else
                {
                    Destroy(this);
                    if (OnProgress != null)
                    {
                        OnProgress(fileName, 1);
                    }
                    if (OnFinish != null)
                    {
                        OnFinish(fileName, true);
                    }
                }
            }
        }

        private void OnFailed(int timeout)
        {
            // Trace: retryCount 1 passes this test and becomes 0, giving one retry. The next
            // failure leaves it at -1, so serverCount is spent to switch to cdnUrl2 with
            // retryCount reset to 1. After that server's retry also fails, serverCount is already
            // 0 and the download fails.
            if (retryCount-- > 0)
            {
                Debug.LogWarningFormat("SYNC RETRY  {0}", fileName);
                StartCoroutine(SyncCoroutine(timeout));
            }
            else
            {
                if (serverCount-- > 0)
                {
                    Debug.LogWarningFormat("SYNC SWITCH CDN {0} {1}", fileName, Global.cdnUrl2);
                    retryCount = RETRY_COUNT;
                    fileUrl = System.IO.Path.Combine(Global.cdnUrl2, Global.cdnVer, Global.platform, fileName);
                    StartCoroutine(SyncCoroutine(timeout));
                }
                else
                {
                    Debug.LogWarningFormat("SYNC FAILED: {0}", fileName);
                    Destroy(this);
                    if (OnFinish != null)
                    {
                        OnFinish(fileName, false);
                    }
                }
            }
        }
    }
}
