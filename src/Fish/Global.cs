using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    // 全局对象：常驻不销毁，保存全局设置，驱动网络与事件派发，并为静态类运行协程
    public class Global : MonoBehaviour
    {
        private static Global _inst;
        public static Global inst
        {
            get
            {
                if (_inst == null)
                {
                    GameObject go = new GameObject("Global");
                    DontDestroyOnLoad(go);
                    go.AddComponent<Global>();
                }
                return _inst;
            }
        }

        public static string currentScene = "";

        // 以下设置由 StreamingAssets/settings.json 覆盖（键名即字段名）
        public static string clientId = "";
        public static int gameId;
        public static int fishGameId;
        public static int sdkGameID;
        public static int cloudId;
        public static string srvUrl = "";
        public static string sdkUrl = "";
        public static string serverUrl = "";
        public static string cdnUrl1 = "";
        public static string cdnUrl2 = "";
        public static string cdnVer = "";
        public static string[] oldVersions = new string[0];
        public static string platform = "";
        public static string displayVersion = "";
        public static string protocolUrl = "";
        public static string privacyUrl = "";
        public static string realNameSdk = "";
        public static string exitSdk = "";
        public static string loginTypeAuto = "";
        public static string loginTypeLeft = "";
        public static string loginTypeRight = "";
        public static bool disableCSButton;
        public static bool disableCSGroup;

        // 登录后得到的账号信息
        public static string token = "";
        public static string jwttoken = "";
        public static string userPwd = "";
        public static string authorCode = "";
        public static JArray userList;
        public static string originalDeviceId = "";

        // 实名认证
        public static bool verified;
        public static int nextCheckTime;
        public static int checkInterval;

        void Awake()
        {
            _inst = this;
            LoadSettings();
        }

        // 读取随包的设置文件
        static void LoadSettings()
        {
            string path = System.IO.Path.Combine(Application.streamingAssetsPath, "settings.json");
            string text;
#if UNITY_ANDROID && !UNITY_EDITOR
            using (UnityEngine.Networking.UnityWebRequest req = UnityEngine.Networking.UnityWebRequest.Get(path))
            {
                UnityEngine.Networking.UnityWebRequestAsyncOperation op = req.SendWebRequest();
                while (!op.isDone) { }
                if (!string.IsNullOrEmpty(req.error))
                {
                    Debug.LogError("settings not found: " + path);
                    return;
                }
                text = req.downloadHandler.text;
            }
#else
            if (!System.IO.File.Exists(path))
            {
                Debug.LogError("settings not found: " + path);
                return;
            }
            text = System.IO.File.ReadAllText(path);
#endif
            foreach (JProperty p in JObject.Parse(text).Properties())
            {
                FieldInfo f = typeof(Global).GetField(p.Name, BindingFlags.Public | BindingFlags.Static);
                if (f != null)
                    f.SetValue(null, p.Value.ToObject(f.FieldType));
                else
                    Debug.LogWarningFormat("settings: unknown key {0}", p.Name);
            }
        }

        // 启动游戏：加载配置表、音量等设置
        public void StartGame()
        {
            Config.Reset();
            Setting.Init();
            Handler.RegisterAll();
            _ = GuideManager.inst; // 新手引导在登录前建立: 它自己听 game_data
        }

        void Update()
        {
            // 网络线程先 Post 的连接事件先派发，再派发之后收到的消息
            EventCenter.Update();
            NetCenter.inst.Update();
            Timers.inst.Update(Time.deltaTime);
        }
    }
}
