/*
 * Builds event reports as key=value pairs and logs them. When a report URL is set it queues a JSON
 * body for one background thread, which starts on the first post and then waits on the queue for
 * good, sending each report in order with a 5 second timeout. Failed sends are logged and dropped,
 * not retried. ReportBiJustOnce adds a PlayerPrefs flag per event id.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    // 打点上报：事件号见 BIEvents，附加参数为 键, 值, 键, 值 ...
    public class BI
    {
        public static BI Inst = new BI();

        // 登录流程的事件号（与 BIEvents 的登录段一致）
        public const int UI_LOGIN_CLICK_AUTO = BIEvents.SDK_LOGIN_BEGIN;
        public const int UI_LOGIN_CLICK_LEFT = BIEvents.SDK_LOGIN_BEGIN;
        public const int UI_LOGIN_CLICK_RIGHT = BIEvents.SDK_LOGIN_BEGIN;
        public const int UI_LOGIN_CLICK_PLAY = BIEvents.SDK_LOGIN_BEGIN;
        public const int EVT_LOGIN_SUCCESS = BIEvents.SDK_LOGIN_SUCCESS;
        public const int EVT_LOGIN_FAILED = BIEvents.SDK_LOGIN_FAILED;
        public const int EVT_LOGIN_GET_SERVER = BIEvents.GET_CONN_BEGIN;
        public const int EVT_LOGIN_GET_CONN_SUCCESS = BIEvents.GET_CONN_SUCCESS;
        public const int EVT_LOGIN_GET_CONN_FAILED = BIEvents.GET_CONN_FAILED;
        public const int EVT_LOGIN_CONNECT_TCP_SUCCESS = BIEvents.TCP_CONN_SUCCESS;
        public const int EVT_LOGIN_CONNECT_TCP_FAILED = BIEvents.TCP_CONN_FAILED;
        public const int EVT_LOGIN_GATE_LOGIN_FINISH = BIEvents.RECV_USER_INFO;

        public void ReportBi(int eventId, params object[] args)
        {
            StringBuilder sb = new StringBuilder("BI ").Append(eventId);
            // With eventId 7, args ("a", 1, "b", 2) give "BI 7 a=1 b=2"; an odd count appends the
            // last arg bare, so ("a", 1, "x") gives "BI 7 a=1 x".
            for (int i = 0; i + 1 < args.Length; i += 2)
                sb.Append(' ').Append(args[i]).Append('=').Append(args[i + 1]);
            if (args.Length % 2 == 1)
                sb.Append(' ').Append(args[args.Length - 1]);
            Debug.Log(sb.ToString());
            string url = Config.BIReportUrl();
            // When BIReportUrl returns an empty string the report is only logged; params is the
            // log line without its "BI <id>" prefix, trimmed.
            if (url != "")
                Post(url, new JObject { ["eventId"] = eventId, ["userId"] = Me.userId, ["clientId"] = Global.clientId,
                    ["params"] = sb.ToString().Substring(("BI " + eventId).Length).Trim() }.ToString(Newtonsoft.Json.Formatting.None));
        }

        // 上报发到 cj_public 的 BIReportUrl: 一条后台线程逐条发, 不等结果, 只占一条连接
        static readonly BlockingCollection<string[]> reports = new BlockingCollection<string[]>();
        static Thread sender;

        static void Post(string url, string json)
        {
            if (sender == null)
            {
                // A background thread does not keep the process alive when the app quits.
                sender = new Thread(SendReports) { IsBackground = true };
                sender.Start();
            }
            // The collection has no bound, so Add does not block the caller.
            reports.Add(new[] { url, json });
        }

        static void SendReports()
        {
            // The enumeration waits for each new item and, since adding is never completed here,
            // runs for the life of the app.
            foreach (var report in reports.GetConsumingEnumerable())
            {
                try
                {
                    var req = (HttpWebRequest)WebRequest.Create(report[0]);
                    req.Method = "POST";
                    // Each request closes its connection after use.
                    req.KeepAlive = false;
                    req.ContentType = "application/json";
                    req.Timeout = 5000;
                    byte[] data = Encoding.UTF8.GetBytes(report[1]);
                    using (var s = req.GetRequestStream())
                        s.Write(data, 0, data.Length);
                    // Closing the response frees the connection; its body is not read.
                    req.GetResponse().Close();
                }
                catch (WebException e)
                {
                    if (e.Response != null)
                        e.Response.Close();     // 有应答(如 404): 上报不看结果, 只放掉连接
                    else
                        Debug.LogWarningFormat("BI report to {0} failed: {1}", report[0], e.Message);
                }
            }
        }

        // 每台设备只报一次
        public void ReportBiJustOnce(int eventId)
        {
            string key = "bi_once_" + eventId;
            if (PlayerPrefs.GetInt(key, 0) == 1)
                return;
            // The flag is written before reporting, so it stays set even if the send fails later.
            PlayerPrefs.SetInt(key, 1);
            ReportBi(eventId);
        }
    }
}
