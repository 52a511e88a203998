/*
 * Connects the game's SDK layer to Android Java code through JNI. Most commands build a JSON
 * object with a "cmd" field plus named parameters, serialize it and pass the whole string to the
 * Java helper's static callSDKFunction. Queries such as the client id, device ids, clipboard and
 * display size instead call a named static Java method and return its value directly. Native
 * replies come back as events: the constructor registers EventCenter listeners, and the handlers
 * at the end of the class act on them.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Android implementation of SDKInterface; Framework4Unity creates it under UNITY_ANDROID and
    /// then calls InitSdk on it.
    /// </summary>
    public class AndroidInterface : SDKInterface
    {
        private static AndroidInterface instance;

        /// <summary>
        /// Only the static methods of this Java class are used: the command channel, URL and
        /// login-type queries, clipboard, display size and report calls.
        /// </summary>
        private AndroidJavaObject frameworkHelper;
        /// <summary>
        /// Used for device and ad-trace identifiers, getTypeName and the app-log switch, all
        /// through static calls.
        /// </summary>
        private AndroidJavaObject sdkManager;

        /// <summary>
        /// The two Java objects must be created first, because shanyanLoad at the end of the
        /// constructor already sends a command through frameworkHelper.
        /// </summary>
        public AndroidInterface()
        {
            this.frameworkHelper = new AndroidJavaObject("com.talnotia.plugin.framework.FrameworkHelper");

            this.sdkManager = new AndroidJavaObject("com.talnotia.plugin.framework.SDKManager");

            // On Android only uuid gets a real value; idfa, phoneType and mac stay empty strings.
            this.deviceInfo = new DeviceInfo();
            this.deviceInfo.idfa = "";
            this.deviceInfo.uuid = Utils.GetDeviceUUID();
            this.deviceInfo.phoneType = "";
            this.deviceInfo.mac = "";

            AIhelpService.Instance.Initialize("YOUR_AIHELP_APP_KEY", "YOUR_AIHELP_DOMAIN", "YOUR_AIHELP_APP_ID");

            // Framework4Unity.OnJavaMessage triggers the event named by the reply's "cmd" and
            // passes the parsed JObject, so each handler below receives that object as parms[0].
            EventCenter.Listen("third_extend_success_ret", this.OnThirdExtendSuccess);
            EventCenter.Listen("third_extend_failed_ret", this.OnThirdExtendFailed);
            EventCenter.Listen("shanyan_preget_complete", this.OnShanyanPregetComplete);
            EventCenter.Listen("native_screen_size_changed", this.OnNativeScreenSizeChanged);

            // Starts the preload; its completion arrives as shanyan_preget_complete, which sets
            // ShanyanPregetComplete.
            this.shanyanLoad();
        }
        public override void InitSdk()
        {
            base.InitSdk();
            //调用java中的初始化方法
            JObject json = new JObject();
            // Produces {"cmd":"initSdk","loginUrl":Global.sdkUrl,"isLightMode":"true"};
            // isLightMode is sent as the string "true", not as a JSON boolean.
            json.Add(new JProperty("cmd", "initSdk"));
            json.Add(new JProperty("loginUrl", Global.sdkUrl));
            json.Add(new JProperty("isLightMode", "true"));
            this.callSDKFunction(json);
        }


        /// <summary>
        /// The single entry point for the JSON commands; the Java side receives one string in which
        /// "cmd" names the operation.
        /// </summary>
        public void callSDKFunction(JObject json)
        {
            frameworkHelper.CallStatic("callSDKFunction", json.ToString());
        }

        /// <summary>
        /// Same Java entry as callSDKFunction but takes an already serialized string; the share
        /// methods send through it.
        /// </summary>
        public override void CallNativeCommand(string data)
        {
            frameworkHelper.CallStatic("callSDKFunction", data);
        }

        public void login()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "login"));
            this.callSDKFunction(json);
        }
        public override void loginByToken(string token)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "loginByToken"));
            json.Add(new JProperty("token", token));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// The saved token is removed and the new type stored before dispatch, so both happen even
        /// if the native login then fails. Matching is case-sensitive and exact.
        /// </summary>
        public override void loginByType(string loginType)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", loginType);
            // "tyGuest" and "shanyan" get their own routes; every other type goes out as a generic
            // loginByType command.
            if (loginType.Equals("tyGuest"))
            {
                this.loginByGuest();
            }
            else if (loginType.Equals("shanyan"))
            {
                this.shanyanLogin();
            }
            else
            {
                JObject json = new JObject();
                json.Add(new JProperty("cmd", "loginByType"));
                json.Add(new JProperty("loginType", loginType));
                this.callSDKFunction(json);
            }
        }
        /// <summary>
        /// These getters block on a synchronous JNI call and return whatever the Java method
        /// returns.
        /// </summary>
        public override string GetClientId()
        {
            return frameworkHelper.CallStatic<string>("getClientId");
        }

        public override string GetServerUrl()
        {
            return frameworkHelper.CallStatic<string>("getServerUrl");
        }

        public override string GetCdnUrl()
        {
            return frameworkHelper.CallStatic<string>("getCdnUrl");
        }

        /// <summary>
        /// Device and ad identifiers come from the SDK manager class, not from the framework
        /// helper.
        /// </summary>
        public override string GetOriginalDeviceId()
        {
            return sdkManager.CallStatic<string>("getDeviceId");
        }

        public override string GetOaid()
        {
            return sdkManager.CallStatic<string>("getOaid");
        }
        public override string GetAdTraceNamespace()
        {
            return sdkManager.CallStatic<string>("getAdTraceNamespace");
        }
        public override string GetAdTraceAid()
        {
            return sdkManager.CallStatic<string>("getAdTraceAid");
        }

        /// <summary>
        /// The flag is passed as an int, so the Java method receives an int argument.
        /// </summary>
        public override void SetRangerAppLog(int enable)
        {
            sdkManager.CallStatic("setAppLogEnabled", enable);
        }

        public override void showLocalAccount()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "showLocalAccount"));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// Only sends the command and returns nothing to the caller, unlike getLoginTypes below,
        /// which returns its answer directly.
        /// </summary>
        public override void getGameLoginType()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "getGameLoginType"));
            this.callSDKFunction(json);
        }

        public override string getLoginTypes()
        {
            return frameworkHelper.CallStatic<string>("getLoginTypes");
        }

        /// <summary>
        /// Passes typeName straight through to Java and returns the result.
        /// </summary>
        public string getTypeName(string typeName)
        {
            return sdkManager.CallStatic<string>("getTypeName", typeName);
        }

        public override void upgradeAccount()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "upgradeAccount"));
            this.callSDKFunction(json);
        }

        public void logoutAccountDefaultSDK(string sdkName)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "logoutAccountDefaultSDK"));
            this.callSDKFunction(json);
        }

        public void bindMobile()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "bindMobile"));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// Sends a command only when sdk is exactly "weixin"; any other value does nothing.
        /// </summary>
        public void sdkShare(string cmd, string sdk)
        {
            if (sdk == "weixin")
            {
                JObject json = new JObject();
                json.Add(new JProperty("cmd", "share"));
                json.Add(new JProperty("sdk", sdk));
                this.callSDKFunction(json);
            }
        }

        /// <summary>
        /// Keys are matched by name, so the JSON key order differing from the parameter order does
        /// not matter.
        /// </summary>
        public void setUserInfo(string name, string address, string trueName, string phoneNumber,
            string idCardNo, string sex, string sdk)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "setUserInfo"));
            json.Add(new JProperty("name", name));
            json.Add(new JProperty("address", address));
            json.Add(new JProperty("phoneNumber", phoneNumber));
            json.Add(new JProperty("idCardNo", idCardNo));
            json.Add(new JProperty("sex", sex));
            json.Add(new JProperty("trueName", trueName));
            json.Add(new JProperty("sdk", sdk));
            this.callSDKFunction(json);
        }

        public void getUserInfo()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "getUserInfo"));
            this.callSDKFunction(json);
        }

        public override void getSnsInfo(string typeName)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "getSnsInfo"));
            json.Add(new JProperty("typeName", typeName));
            this.callSDKFunction(json);
        }

        public void bindBySnsId(string uid)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "bindBySnsId"));
            json.Add(new JProperty("uid", uid));
            this.callSDKFunction(json);
        }

        public void setPreHead(string head)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "setPreHead"));
            json.Add(new JProperty("url", head));
            this.callSDKFunction(json);
        }

        public void postLifePic()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "postLifePic"));
            this.callSDKFunction(json);
        }

        public void buy(string productId, string productName, string orderId, string extraParam)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "buy"));
            json.Add(new JProperty("productId", productId));
            json.Add(new JProperty("productName", productName));
            json.Add(new JProperty("orderId", orderId));
            json.Add(new JProperty("extraParam", extraParam));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// Counts and prices go out as JSON strings, while typeExt and userId go out as numbers.
        /// For example, typeExt 2 and userId 1001 give "typeExt":2,"userId":1001.
        /// </summary>
        public override void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "payDiamond"));
            json.Add(new JProperty("diamondId", diamondId));
            json.Add(new JProperty("diamondCount", diamondCount));
            json.Add(new JProperty("diamondName", diamondName));
            json.Add(new JProperty("diamondPrice", diamondPrice));
            json.Add(new JProperty("appInfo", appInfo));
            json.Add(new JProperty("prodOrderId", prodOrderId));
            json.Add(new JProperty("typeExt", typeExt));
            json.Add(new JProperty("userId", userId));
            this.callSDKFunction(json);
        }
        public override void buyCoinDirect(string prodId, string prodName, string prodCount,
            string prodPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "buyCoinDirect"));
            json.Add(new JProperty("prodId", prodId));
            json.Add(new JProperty("prodName", prodName));
            json.Add(new JProperty("prodCount", prodCount));
            json.Add(new JProperty("prodPrice", prodPrice));
            json.Add(new JProperty("appInfo", appInfo));
            json.Add(new JProperty("prodOrderId", prodOrderId));
            json.Add(new JProperty("typeExt", typeExt));
            json.Add(new JProperty("userId", userId));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// The command asks the native side whether to exit rather than exiting directly.
        /// </summary>
        public override void sdkExit(string sdkName)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "ask_sdk_exit_ornot"));
            json.Add(new JProperty("sdk", sdkName));
            this.callSDKFunction(json);
        }

        /**
* 使用游客模式登录,进入游戏
*/
        public override void loginByGuest()
        {
            // Sends the same message that loginByType builds for "tyGuest", but calling this
            // method directly leaves lastLoginToken and lastLoginType untouched.
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "loginByType"));
            json.Add(new JProperty("loginType", "tyGuest"));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// Synchronous JNI query returning a Java boolean.
        /// </summary>
        public override bool isWXAppInstalled()
        {
            return frameworkHelper.CallStatic<bool>("isWXAppInstalled");
        }

        public void clickStat(string eventStr, string paramStr)
        {
        }

        /// <summary>
        /// Sent through CallNativeCommand rather than callSDKFunction; the two methods reach the
        /// same Java entry.
        /// </summary>
        public override void shareUrl(int type, string title, string content, string url)
        {
            JObject json = new JObject
            {
                new JProperty("cmd", "share"),
                new JProperty("title", title),
                new JProperty("content", content),
            };
            // When url is null the key is omitted entirely rather than sent as a JSON null.
            if (url != null)
            {
                json.Add(new JProperty("url", url));
            }

            // type goes out as text, so 3 becomes "3"; shareType tells the native side which
            // payload key to read.
            json.Add(new JProperty("type", type.ToString()));
            json.Add(new JProperty("shareType", "url"));
            CallNativeCommand(json.ToString());
        }
        /**
        * 分享一张图片
        * 这里分享的图片是一个路径
        */
        public override void sharePic(int type, string title, string content, string pic)
        {
            // pic is a file path, not image data; it is omitted when null, just as url is in
            // shareUrl.
            JObject json = new JObject
            {
                new JProperty("cmd", "share"),
                new JProperty("title", title),
                new JProperty("content", content),
            };
            if (pic != null)
            {
                json.Add(new JProperty("pic", pic));
            }

            json.Add(new JProperty("type", type.ToString()));
            json.Add(new JProperty("shareType", "pic"));
            // Logs the full payload, including title, content and path, before sending.
            Debug.Log("************* sdkShare: " + json.ToString());
            CallNativeCommand(json.ToString());
        }
        /// <summary>
        /// Unlike the other share methods, "video" is always added, so a null videoUrl is sent as a
        /// JSON null.
        /// </summary>
        public override void shareVideo(int type, string title, string content, string videoUrl)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "share"));
            json.Add(new JProperty("type", type.ToString()));
            json.Add(new JProperty("shareType", "video"));
            json.Add(new JProperty("title", title));
            json.Add(new JProperty("content", content));
            json.Add(new JProperty("video", videoUrl));
            CallNativeCommand(json.ToString());
        }

        /// <summary>
        /// The Java byte array is converted by JNI into a new managed byte array.
        /// </summary>
        public override byte[] readAssetFile(string path)
        {
            return frameworkHelper.CallStatic<byte[]>("getFileData", path);
        }

        /// <summary>
        /// Makes two separate JNI calls; the ints become float components of the Vector2.
        /// </summary>
        public override Vector2 GetDisplayMetrics()
        {
            int width = frameworkHelper.CallStatic<int>("getDisplayWidth");
            int height = frameworkHelper.CallStatic<int>("getDisplayHeight");
            return new Vector2(width, height);
        }

        /// <summary>
        /// Private and called only from the constructor, so the preload starts as soon as the
        /// interface exists.
        /// </summary>
        private void shanyanLoad()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "shanyanLoad"));
            this.callSDKFunction(json);
        }

        public override void shanyanLogin()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "shanyanLogin"));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// Nests the action object under "param", giving
        /// {"cmd":"thirdExtend","sdk":sdk,"param":{"action":"ACTION_THIRD_SURVEY"}}.
        /// </summary>
        public override void showSDKAuthView(string sdk)
        {
            //{"action":"ACTION_THIRD_SURVEY"}
            JObject obj = new JObject();
            obj.Add(new JProperty("action", "ACTION_THIRD_SURVEY"));

            JObject json = new JObject();
            json.Add(new JProperty("cmd", "thirdExtend"));
            json.Add(new JProperty("sdk", sdk));
            json.Add(new JProperty("param", obj));
            this.callSDKFunction(json);
        }

        /// <summary>
        /// parms[0] must be a JObject that carries an "action" string; the string is compared with
        /// Equals, so a missing action would throw.
        /// </summary>
        public void OnThirdExtendSuccess(params object[] parms)
        {
            string action = (string)((JObject)parms[0])["action"];
            if (action.Equals("ACTION_THIRD_SURVEY"))
            {
                // A message box is shown only for the survey action; other actions are ignored.
                MessageBox.Inst.Show("恭喜您完成了实名认证");
                return;
            }
        }

        public void OnThirdExtendFailed(params object[] parms)
        {
            string action = (string)((JObject)parms[0])["action"];
            if (action.Equals("ACTION_THIRD_SURVEY"))
            {
                return;
            }
        }

        /// <summary>
        /// Sets the flag that records that the preload has finished.
        /// </summary>
        private void OnShanyanPregetComplete(params object[] parms)
        {
            this.ShanyanPregetComplete = true;
        }

        /// <summary>
        /// Reads the current native size again and applies it as a full-screen resolution; the
        /// casts truncate the float components back to int.
        /// </summary>
        private void OnNativeScreenSizeChanged(params object[] parms)
        {
            Vector2 screenSize = GetDisplayMetrics();
            Screen.SetResolution((int)screenSize.x, (int)screenSize.y, true);
        }

        /// <summary>
        /// Synchronous JNI calls to the Java clipboard methods.
        /// </summary>
        public override string ReadClipboard()
        {
            return frameworkHelper.CallStatic<string>("readTextFromClipboard");
        }

        public override void WriteClipboard(string text)
        {
            frameworkHelper.CallStatic("writeTextToClipboard", text);
        }

        /// <summary>
        /// Only price is forwarded to Java; product is not included in the call.
        /// </summary>
        public override void ReportPay(string product, int price)
        {
            frameworkHelper.CallStatic("onPay", price);
        }

        /// <summary>
        /// Passes multiple unchanged to the Java report method.
        /// </summary>
        public override void ReportGunUp(int multiple)
        {
            frameworkHelper.CallStatic("onGunUp", multiple);
        }

        /// <summary>
        /// Takes no arguments and forwards no data, only the call itself.
        /// </summary>
        public override void ReportCertificate()
        {
            frameworkHelper.CallStatic("onCertificate");
        }
    }
}
