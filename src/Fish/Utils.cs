/*
 * Static helpers used across the game: the message key from server JSON, signed URL query strings,
 * local and server-synced clocks, number and countdown formatting, graying UI graphics with
 * restore, phone, code and ID-card checks, 2D geometry, and a persisted device id. Server time
 * depends on SetServerTime: before it is called the offset is zero, so server time equals local
 * time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public partial class Utils
    {
        // 服务器消息的键：cmd，有 action 时为 cmd_action（与 MsgBase.Convert 的 case 一致）
        public static string GetCmdAction(JObject jobj)
        {
            string cmd = (string)jobj["cmd"];
            JToken action = jobj["action"];
            JObject result = jobj["result"] as JObject;
            // When the top-level action is missing or JSON null, result.action is used instead;
            // e.g. {cmd:"a", result:{action:"b"}} gives "a_b".
            if ((action == null || action.Type == JTokenType.Null) && result != null)
                action = result["action"];
            string act = action == null || action.Type == JTokenType.Null ? null : action.ToString();
            // An empty action or the literal text "null" yields just cmd.
            if (string.IsNullOrEmpty(act) || act == "null")
                return cmd;
            return cmd + "_" + act;
        }

        #region HTTP
        public static string AdjustUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return "";
            // Empty or null gives "", and a trailing slash is added only when missing.
            return url.EndsWith("/") ? url : url + "/";
        }

        // 签名密钥（SDK 与游戏服共用的约定）
        const string NICAI = "nicai";

        // 参数按键排序拼成 k=v&k=v，值做 URL 编码
        public static string GetUrlParamsWithoutNicai(SortedDictionary<string, string> dict)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var kv in dict)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                // Values are URL-escaped and a null value becomes empty; keys come out in
                // SortedDictionary key order.
                sb.Append(kv.Key).Append('=').Append(Uri.EscapeDataString(kv.Value ?? ""));
            }
            return sb.ToString();
        }

        // 末尾追加签名参数 name = md5(未编码的 k=v&k=v + 密钥)
        public static string GetUrlParamsWithNicai(string name, SortedDictionary<string, string> dict)
        {
            // The signature covers the raw, unescaped values, while the returned query holds
            // escaped ones; both loops walk the same sorted order, so the pairs line up.
            StringBuilder raw = new StringBuilder();
            foreach (var kv in dict)
            {
                if (raw.Length > 0)
                    raw.Append('&');
                raw.Append(kv.Key).Append('=').Append(kv.Value ?? "");
            }
            string query = GetUrlParamsWithoutNicai(dict);
            // An empty dictionary gives only name=hash, with no leading &.
            return (query.Length > 0 ? query + "&" : "") + name + "=" + Md5(raw + NICAI);
        }

        // SDK 接口：签名参数名 sign
        public static string GetUrlParams(SortedDictionary<string, string> dict)
        {
            return GetUrlParamsWithNicai("sign", dict);
        }

        // 游戏服 HTTP 接口：签名参数名 code
        public static string GetUrlParamsWithCode(SortedDictionary<string, string> dict)
        {
            return GetUrlParamsWithNicai("code", dict);
        }

        static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
        #endregion

        #region 时间
        // 本地毫秒计时
        public static long Tick
        {
            // Milliseconds since year 1 of DateTime, useful only for differences such as rate
            // limits.
            get { return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond; }
        }

        static long LocalNowMs
        {
            // Unix-epoch milliseconds, the same scale the server time uses.
            get { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds; }
        }

        static long serverOffsetMs;     // 服务器时间 - 本地时间
        static double tableStartTime;   // 桌子(鱼潮)开始时间，秒

        // 桌子信息的服务器当前时间与开始时间（秒）
        public static void SetServerTime(double nowServerTime, double startTime)
        {
            // Example: server time 1000.5 s and local 1000000 ms give an offset of 500 ms.
            serverOffsetMs = (long)(nowServerTime * 1000) - LocalNowMs;
            tableStartTime = startTime;
        }

        // 服务器当前时间，毫秒
        public static long GetServerNowTime()
        {
            return LocalNowMs + serverOffsetMs;
        }

        // 服务器当前时间，秒
        public static long GetTimeStamp()
        {
            return GetServerNowTime() / 1000;
        }

        // 从开始到现在的游戏时间（秒）；冰冻中（frozenTime>0）时间停在冰冻时刻
        public static double GetServerTimeElapse(double frozenTime)
        {
            // frozenTime is in seconds on the same clock, so a frozen table reports a fixed
            // elapsed time.
            double now = frozenTime > 0 ? frozenTime : GetServerNowTime() / 1000.0;
            return now - tableStartTime;
        }

        // 秒时间戳转本地时间
        public static DateTime GetDateTime(long timestamp)
        {
            // ToLocalTime applies the device time zone.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
        }

        // 倒计时 HH:MM:SS（小时可超过 24）
        public static string FormatCountdown(long seconds)
        {
            if (seconds < 0)
                seconds = 0;
            // Example: 90061 gives "25:01:01"; negative values show as 00:00:00.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        // 短倒计时 MM:SS
        public static string FormatTime(int seconds)
        {
            if (seconds < 0)
                seconds = 0;
            // Example: 125 gives "02:05"; from 100 minutes up the minutes take more than two
            // digits.
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        // date 为秒时间戳或日期字符串，按 format 输出
        public static string FormatDate(string date, string format)
        {
            long ts;
            DateTime dt;
            // A purely numeric string is always read as a seconds timestamp; text that parses as
            // neither is returned unchanged.
            if (long.TryParse(date, out ts))
                dt = GetDateTime(ts);
            else if (!DateTime.TryParse(date, out dt))
                return date;
            return dt.ToString(format);
        }
        #endregion

        #region 数字格式
        public enum MoneyFormatter
        {
            /// <summary>
            /// Matches the default maxLen of MoneyFormat.
            /// </summary>
            Normal = 9,
        }

        // 金币数字：完整数字，每三位加逗号
        public static string GetGainNumberString(long number)
        {
            return number.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
        }

        // 数字长度超过 maxLen 时缩写为 万 / 亿
        public static string MoneyFormat(long value, int maxLen = 9)
        {
            // The length counts the minus sign too. Example: 1234567890 has 10 characters, is at
            // least 1e8, and becomes Trim(12.34567890, 8) = "12.34" plus 亿.
            string s = value.ToString();
            if (s.Length <= maxLen)
                return s;
            long abs = Math.Abs(value);
            if (abs < 100000000)
                return Trim(value / 10000.0, maxLen - 1) + "万";
            return Trim(value / 100000000.0, maxLen - 1) + "亿";
        }

        public static string MoneyFormat(long value, MoneyFormatter formatter)
        {
            return MoneyFormat(value, (int)formatter);
        }

        // 保留不超过 len 个字符的小数（向下取整）
        static string Trim(double v, int len)
        {
            string s = Math.Floor(v).ToString();
            // At most two decimals, limited by the room left after the integer part and the point;
            // e.g. len 8 and "12" allow 2, and an integer part that fills len allows none.
            int dec = Math.Min(2, len - s.Length - 1);
            if (dec <= 0)
                return s;
            double p = Math.Pow(10, dec);
            // The # pattern drops trailing zeros: 12.30 becomes "12.3" and 12.00 becomes "12".
            return (Math.Floor(v * p) / p).ToString("0." + new string('#', dec));
        }

        // 百万以下原样，否则 万 / 亿（最多两位小数）
        public static string AbbrWan(long n)
        {
            // 999999 stays in full. Above that "0.##" rounds rather than truncates, e.g. 12345678
            // gives "1234.57万".
            if (n < 1000000)
                return n.ToString();
            if (n < 100000000)
                return (n / 10000.0).ToString("0.##") + "万";
            return (n / 100000000.0).ToString("0.##") + "亿";
        }

        // 一万以下原样，否则 万 / 亿
        public static string AbbrWanGreatThan10000(long n)
        {
            // Example: 15000 gives "1.5万" and 9999 stays "9999".
            if (n < 10000)
                return n.ToString();
            if (n < 100000000)
                return (n / 10000.0).ToString("0.##") + "万";
            return (n / 100000000.0).ToString("0.##") + "亿";
        }
        #endregion

        #region UI
        public static void SetParent(Transform child, Transform parent)
        {
            // 保持 prefab 中的本地坐标、缩放与旋转
            child.SetParent(parent, false);
        }

        // 置灰前的颜色
        static ConditionalWeakTable<Graphic, object> normalColors = new ConditionalWeakTable<Graphic, object>();

        public static void SetGray(Graphic graphic)
        {
            if (graphic == null)
                return;
            object old;
            // Only the first SetGray stores the color, so graying twice does not overwrite the
            // original with gray.
            if (!normalColors.TryGetValue(graphic, out old))
                normalColors.Add(graphic, graphic.color);
            Color c = graphic.color;
            // Weighted luminance with the Rec. 601 factors; alpha is kept.
            float g = c.r * 0.299f + c.g * 0.587f + c.b * 0.114f;
            graphic.color = new Color(g, g, g, c.a);
        }

        public static void SetNormal(Graphic graphic)
        {
            if (graphic == null)
                return;
            object old;
            // A graphic that was never grayed is left untouched.
            if (normalColors.TryGetValue(graphic, out old))
            {
                graphic.color = (Color)old;
                normalColors.Remove(graphic);
            }
        }

        // 名字显示宽度（汉字算 2）超过 limit 时截断加 ...
        public static string CheckUserNameLengthLimit(string name, int limit)
        {
            if (string.IsNullOrEmpty(name))
                return "";
            int width = 0;
            for (int i = 0; i < name.Length; i++)
            {
                // Characters below 128 count 1 and all others 2. Example: limit 5 with "ab中文"
                // reaches 6 at the fourth character and gives "ab中..."; the added dots are not
                // counted toward the limit.
                width += name[i] < 128 ? 1 : 2;
                if (width > limit)
                    return name.Substring(0, i) + "...";
            }
            return name;
        }
        #endregion

        #region 校验
        public static bool CheckPhoneNumberFormat(string phone)
        {
            // 11 digits, starting with 1 and a second digit from 3 to 9.
            return phone != null && Regex.IsMatch(phone, @"^1[3-9]\d{9}$");
        }

        public static bool CheckVerificationCodeFormat(string code)
        {
            // 4 to 6 digits.
            return code != null && Regex.IsMatch(code, @"^\d{4,6}$");
        }

        public static bool CheckIDCard18(string id)
        {
            if (id == null || !Regex.IsMatch(id, @"^\d{17}[\dXx]$"))
                return false;
            DateTime birth;
            // Characters 6 to 13 must form a real yyyyMMdd date, so a day such as Feb 30 fails.
            if (!DateTime.TryParseExact(id.Substring(6, 8), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out birth))
                return false;
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
                sum += (id[i] - '0') * weights[i];
            // Weighted mod-11 check: the remainder indexes the check-character table, and the
            // result is compared with the last character, with x and X treated alike.
            return "10X98765432"[sum % 11] == char.ToUpper(id[17]);
        }

        public static bool CheckIDCard15(string id)
        {
            if (id == null || !Regex.IsMatch(id, @"^\d{15}$"))
                return false;
            DateTime birth;
            // The 6-digit birth date is read with a 19 century prefix and must be a real date;
            // there is no check character.
            return DateTime.TryParseExact("19" + id.Substring(6, 6), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out birth);
        }
        #endregion

        #region 几何
        public static void Clamp(ref Vector2 v, Vector2 min, Vector2 max)
        {
            v.x = Mathf.Clamp(v.x, min.x, max.x);
            v.y = Mathf.Clamp(v.y, min.y, max.y);
        }

        // 绕 center 逆时针旋转 radian 弧度
        public static void Rotate(ref Vector2 v, Vector2 center, float radian)
        {
            float cos = Mathf.Cos(radian), sin = Mathf.Sin(radian);
            float x = v.x - center.x, y = v.y - center.y;
            // Standard rotation matrix about center; a positive radian turns counterclockwise with
            // y up.
            v.x = center.x + x * cos - y * sin;
            v.y = center.y + x * sin + y * cos;
        }

        public static float DistanceSquared(Vector2 a, Vector2 b)
        {
            float x = a.x - b.x, y = a.y - b.y;
            // Squared distance avoids the square root when only comparing distances.
            return x * x + y * y;
        }

        // 线段 AB 与 CD 是否相交，相交时交点放入 pt
        public static bool GetIntersectPoint(Vector2 a, Vector2 b, Vector2 c, Vector2 d, ref Vector2 pt)
        {
            Vector2 r = b - a, s = d - c;
            // den is the cross product of the two directions; near zero means parallel or
            // collinear, reported as no intersection even when the segments overlap.
            float den = r.x * s.y - r.y * s.x;
            if (Mathf.Abs(den) < 1e-6f)
                return false;
            Vector2 ac = c - a;
            float t = (ac.x * s.y - ac.y * s.x) / den;
            float u = (ac.x * r.y - ac.y * r.x) / den;
            // t runs along AB and u along CD; both must be within [0,1], endpoints included, for
            // the point to lie on both segments.
            if (t < 0 || t > 1 || u < 0 || u > 1)
                return false;
            pt = a + r * t;
            return true;
        }

        // 三次贝塞尔曲线 p0 -> p1，分 segments 段，含两端点，z 线性插值
        public static void GetCubicBezierVertices(Vector3 p0, Vector2 c1, Vector2 c2, Vector3 p1, int segments, List<Vector3> pts)
        {
            for (int i = 0; i <= segments; i++)
            {
                // Appends segments + 1 points without clearing pts; e.g. 4 segments give t = 0,
                // 0.25, 0.5, 0.75, 1.
                float t = (float)i / segments, u = 1 - t;
                // Bernstein weights that sum to 1, so t = 0 gives p0 and t = 1 gives p1.
                float a = u * u * u, b = 3 * u * u * t, c = 3 * u * t * t, d = t * t * t;
                pts.Add(new Vector3(a * p0.x + b * c1.x + c * c2.x + d * p1.x,
                    a * p0.y + b * c1.y + c * c2.y + d * p1.y, p0.z + (p1.z - p0.z) * t));
            }
        }
        #endregion

        #region 其他
        public static byte[] DecodeBase64(string s)
        {
            // Null or empty gives an empty array; malformed input makes Convert throw
            // FormatException.
            return string.IsNullOrEmpty(s) ? new byte[0] : Convert.FromBase64String(s);
        }

        // 设备标识；取不到时生成一个并存起来
        public static string GetDeviceUUID()
        {
            string id = SystemInfo.deviceUniqueIdentifier;
            if (!string.IsNullOrEmpty(id))
                return id;
            // When Unity gives no id, a GUID saved in PlayerPrefs keeps the fallback stable across
            // launches.
            id = PlayerPrefs.GetString("device_uuid", "");
            if (id.Length == 0)
            {
                id = Guid.NewGuid().ToString();
                PlayerPrefs.SetString("device_uuid", id);
            }
            return id;
        }

        // 鱼潮里的鱼资源 id 与 ct_fish 一致
        public static int GetFishResId(int fishResId)
        {
            return fishResId;
        }

        #endregion
    }
}
