/*
 * Runs network, image and daily-timer helpers as coroutines on Global.inst, so each call returns
 * at once and its result arrives later on the main thread. Text requests run on the thread pool
 * while a coroutine polls for them and then hands a code and text to the callback. A single static
 * coroutine handle keeps one midnight timer running.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Fish
{
    // Utils 中依赖 Global（协程）、Asset、Config 的部分：HTTP、图片、跨天、头像、道具
    public partial class Utils
    {
        // 回调 code：0 成功，-1 网络错误或超时，-2 HTTP 错误
        public static void HttpGet(string url, int timeout, Action<int, string> callback)
        {
            Global.inst.StartCoroutine(Get(url, timeout, callback));
        }

        // 与 HttpGet 相同，用于游戏服与 CDN 的纯文本请求
        public static void HttpGet2(string url, int timeout, Action<int, string> callback)
        {
            Global.inst.StartCoroutine(Get(url, timeout, callback));
        }

        // 请求在线程池里执行，协程等待结果后在主线程回调
        static IEnumerator Get(string url, int timeout, Action<int, string> callback)
        {
            // 调用方有的传秒(5)，有的传毫秒(5000, 20000)
            int ms = timeout >= 1000 ? timeout : timeout * 1000;
            int code = 0;
            string text = null;
            // The worker writes code and text, and they are read only after the task completes, so
            // the callback sees the final pair.
            var task = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    var req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                    req.Timeout = ms;
                    using (var resp = req.GetResponse())
                    using (var reader = new System.IO.StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                        text = reader.ReadToEnd();
                }
                catch (System.Net.WebException e)
                {
                    // A WebException that carries a response means the server answered with an
                    // error status (-2); without one, the connection failed or timed out (-1).
                    code = e.Response != null ? -2 : -1;
                    text = e.Message;
                }
                catch (Exception e)
                {
                    code = -1;
                    text = e.Message;
                }
            });
            // Polling once per frame keeps the callback on the main thread, where Unity objects
            // may be touched.
            while (!task.IsCompleted)
                yield return null;
            if (code != 0)
                Debug.LogWarningFormat("HttpGet {0} failed: {1}", url.Split('?')[0], text);
            callback?.Invoke(code, text);
        }

        // 下载图片显示到 Image 上
        public static void HttpImg(Image img, string url)
        {
            Global.inst.StartCoroutine(LoadImg(img, url));
        }

        static IEnumerator LoadImg(Image img, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            Texture2D tex = www.texture;
            // The Image may have been destroyed during the download, and Unity's null check
            // catches that; no sprite is made without a texture.
            if (img == null || tex == null)
                yield break;
            img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }

        // 下载图片存到本地（persistentDataPath），供原生分享使用
        public static void HttpImgPngToNative(string url)
        {
            // The file takes the last segment of the URL path, without its query: a path ending in
            // /share/pic.png is saved as pic.png.
            string file = System.IO.Path.Combine(Application.persistentDataPath, System.IO.Path.GetFileName(new Uri(url).AbsolutePath));
            UnityWebRequest req = UnityWebRequest.Get(url);
            req.downloadHandler = new DownloadHandlerFile(file);
            Global.inst.StartCoroutine(Send(req));
        }

        static IEnumerator Send(UnityWebRequest req)
        {
            yield return req.SendWebRequest();
            if (req.isNetworkError || req.isHttpError)
                Debug.LogWarningFormat("download failed: {0}", req.error);
        }

        /// <summary>
        /// Held so that a second ListenNextDay stops the running timer instead of starting a
        /// parallel one.
        /// </summary>
        static Coroutine nextDay;

        // 到服务器时间的下一个零点时触发 next_day 事件，之后每天一次
        public static void ListenNextDay()
        {
            if (nextDay != null)
                Global.inst.StopCoroutine(nextDay);
            nextDay = Global.inst.StartCoroutine(WaitNextDay());
        }

        static IEnumerator WaitNextDay()
        {
            while (true)
            {
                DateTime now = GetDateTime(GetTimeStamp());
                // At 23:30:00 this waits 1800 seconds; after the event fires, the loop measures
                // the next wait afresh.
                yield return new WaitForSeconds((float)(now.Date.AddDays(1) - now).TotalSeconds);
                EventCenter.Trigger("next_day");
            }
        }

        // 头像：网址则下载，否则为 atlas_common 里的头像名；空则保持默认
        public static void SetHeadSprite(string url, Image image)
        {
            // A null or empty name leaves the image's current sprite in place.
            if (string.IsNullOrEmpty(url) || image == null)
                return;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                HttpImg(image, url);
            else
            {
                Sprite sprite = Asset.LoadSprite("atlas_common", url);
                if (sprite != null)
                    image.sprite = sprite;
            }
        }

        // user:chip / item:1xxxx / 数字 形式的奖励名转成道具配置
        public static Config.Item GetItem(string name)
        {
            return Config.GetItem(Config.GetItemId(name));
        }
    }
}
