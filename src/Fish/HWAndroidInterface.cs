/*
 * Bridges the game to an Android Java layer. Most requests are built as a JObject with a "cmd"
 * field and handed, serialized, to one static Java method through callSDKFunction. A few queries
 * (login types, type names, display size, asset bytes, device ids, app checks) call dedicated Java
 * statics and return their results directly. The constructor must run first: it creates the two
 * Java objects the calls rely on, fills the inherited deviceInfo from the Java game config,
 * initializes AIhelpService and registers EventCenter handlers. Replies to commands are not return
 * values; they arrive later as EventCenter events, such as the third-extend results handled at the
 * end.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DG.Tweening;

namespace Fish
{
    public class HWAndroidInterface : SDKInterface
    {

        private static HWAndroidInterface instance;
        /// <summary>
        /// Created in the constructor; every Java call in this class except getTypeName is a static
        /// call made through it.
        /// </summary>
        private AndroidJavaObject frameworkHelper = null;
        /// <summary>
        /// Used only by getTypeName.
        /// </summary>
        private AndroidJavaObject sdkManager = null;

        public HWAndroidInterface()
        {
            // 连接框架的FrameworkHelper
            frameworkHelper = new AndroidJavaObject("com.talnotia.main.FrameworkHelper");
            sdkManager = new AndroidJavaObject("com.talnotia.libs.sdk.SDKManager");
            
            deviceInfo = new DeviceInfo();
            // The game config arrives as a JSON string; a null result selects the local fallback
            // in the else branch.
            string strJson = frameworkHelper.CallStatic<string>("getGameConfig");
            if (strJson != null)
            {
                // Malformed JSON throws here and aborts the constructor. device_id feeds both uuid
                // and mac, so the two match on this path. A missing key leaves those fields null
                // rather than falling back, because Newtonsoft's explicit string conversion yields
                // null for an absent token.
                JObject jsonData = JObject.Parse(strJson);
                deviceInfo.idfa = "";
                deviceInfo.uuid = (string)jsonData["device_id"];
                deviceInfo.phoneType = (string)jsonData["phone_model"];
                deviceInfo.mac = (string)jsonData["device_id"];
            }
            else
            {
                deviceInfo.idfa = "";
                // Without config, only uuid gets a real value, generated locally by
                // Utils.GetDeviceUUID; phoneType and mac stay empty.
                deviceInfo.uuid = Utils.GetDeviceUUID();
                deviceInfo.phoneType = "";
                deviceInfo.mac = "";
            }

            Debug.Log("xoxo AIHelpService.Initialize");   
            AIhelpService.Instance.Initialize("YOUR_AIHELP_APP_KEY","YOUR_AIHELP_DOMAIN","YOUR_AIHELP_APP_ID");

            
            // These handlers receive events that SDKCallback raises from native messages, keyed by
            // each message's cmd value.
            EventCenter.Listen("third_extend_success_ret", OnThirdExtendSuccess);
            EventCenter.Listen("third_extend_failed_ret", OnThirdExtendFailed);
            EventCenter.Listen("shanyan_preget_complete", OnShanyanPregetComplete);
            shanyanLoad();
        }

        void InitSdk()
        {

        }
        
        public void callSDKFunction(JObject json)
        {
            // JToken.ToString produces indented JSON text; the Java side receives that text, not
            // the object.
            frameworkHelper.CallStatic("callSDKFunction",json.ToString());
        }

        public override void CallNativeCommand(string data)
        {
            // Same Java entry point as callSDKFunction, but data is passed as-is, so callers must
            // supply the JSON text themselves.
            frameworkHelper.CallStatic("callSDKFunction", data);
        }

        //SDKInterface implements

        public void login()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "login"));
            callSDKFunction(json);
        }

        public override void loginByToken(string loginType, string token)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "loginByToken"));
            json.Add(new JProperty("loginType",  loginType));
            json.Add(new JProperty("token",  token));
            callSDKFunction(json);
        }

        public override void loginByType(string loginType)
        {
            // Clearing the saved token before recording the new type keeps PlayerPrefs from
            // pairing this type with a token from an earlier login.
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", loginType);
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "loginByType"));
            json.Add(new JProperty("loginType",  loginType));
            Debug.Log("************  call sdk loginByType " + loginType);
            callSDKFunction(json);
        }

        public override void showLocalAccount()
        {
            Debug.Log("**************  call sdk showLocalAccount");
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "showLocalAccount"));
            callSDKFunction(json);
        }

        public override void getGameLoginType()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "getGameLoginType"));
            callSDKFunction(json);
        }

        public override string getLoginTypes()
        {
            // Returns the Java string unparsed; callers handle its format.
            string str = frameworkHelper.CallStatic<string>("getLoginTypes");
            return str;
        }

        public string getTypeName(string typeName)
        {
            // The lookup of typeName runs entirely on the Java side.
            string str = sdkManager.CallStatic<string>("getTypeName",typeName);
            return str;
        }

        public override void upgradeAccount()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "upgradeAccount"));
            callSDKFunction(json);
        }

        public void logoutAccountDefaultSDK(string sdkName)
        {
            // Only the cmd field is sent; sdkName does not reach the Java side.
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "logoutAccountDefaultSDK"));
            callSDKFunction(json);
        }

        public void bindMobile()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "bindMobile"));
            callSDKFunction(json);
        }

        public void sdkShare(string cmd, string sdk)
        {
            // Only this one sdk value sends anything, and any other value is a no-op. The command
            // is always "share", and the cmd argument is not included.
            if(sdk == "weixin") {
                JObject json = new JObject();
                json.Add(new JProperty("cmd",  "share"));
                json.Add(new JProperty("sdk",  sdk));
                callSDKFunction(json);
            }
        }

        public void setUserInfo(string name,string address,string trueName,string phoneNumber,string idCardNo,string sex,string sdk)
        {
            // Every argument is sent under its own key, including sdk, with no checks or trimming
            // here.
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "setUserInfo"));
            json.Add(new JProperty("name",  name));
            json.Add(new JProperty("address",  address));
            json.Add(new JProperty("phoneNumber",  phoneNumber));
            json.Add(new JProperty("idCardNo",  idCardNo));
            json.Add(new JProperty("sex",  sex));
            json.Add(new JProperty("trueName",  trueName));
            json.Add(new JProperty("sdk",  sdk));
            callSDKFunction(json);
        }

        public void getUserInfo()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "getUserInfo"));
            callSDKFunction(json);
        }

        public override void getSnsInfo(string typeName)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "getSnsInfo"));
            json.Add(new JProperty("typeName",  typeName));
            callSDKFunction(json);
        }

        public void bindBySnsId(string uid)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "bindBySnsId"));
            json.Add(new JProperty("uid",  uid));
            callSDKFunction(json);
        }

        public void setPreHead(string head)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "setPreHead"));
            json.Add(new JProperty("url",  head));
            callSDKFunction(json);
        }

        public void postLifePic()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "postLifePic"));
            callSDKFunction(json);
        }

        public void buy(string productId, string productName, string orderId, string extraParam)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "buy"));
            json.Add(new JProperty("productId",  productId));
            json.Add(new JProperty("productName",  productName));
            json.Add(new JProperty("orderId",  orderId));
            json.Add(new JProperty("extraParam",  extraParam));
            callSDKFunction(json);
        }

        public override void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            // Fields are renamed for the Java side: prodOrderId goes out as cpOrderid and
            // diamondPrice as price, while appInfo and typeExt are not sent. Numbers become
            // strings, so userId 12345 is sent as "12345"; Global.sdkGameID is read at call time
            // and extraParam is always empty.
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "payDiamond"));
            json.Add(new JProperty("cpOrderid", prodOrderId));
            json.Add(new JProperty("price", diamondPrice));
            json.Add(new JProperty("diamondId", diamondId));
            json.Add(new JProperty("diamondName", diamondName));
            json.Add(new JProperty("diamondCount", diamondCount));
            json.Add(new JProperty("userId", userId.ToString()));
            json.Add(new JProperty("gameId", Global.sdkGameID.ToString()));
            json.Add(new JProperty("extraParam",   ""));
            callSDKFunction(json);
        }

        public override void buyCoinDirect(string prodId, string prodName, string prodCount, string prodPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
        }


        public override void sdkExit(string sdkName)
        {
            JObject json = new JObject();
            // The method returns at once; nothing here waits for the exit answer.
            json.Add(new JProperty("cmd",  "ask_sdk_exit_ornot"));
            json.Add(new JProperty("sdk",  sdkName));
            callSDKFunction(json);
        }

        public override void loginByGuest()
        {
            // Reuses the loginByType command with the fixed type tyGuest. Unlike loginByType, it
            // leaves the saved lastLoginType and lastLoginToken untouched.
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "loginByType"));
            json.Add(new JProperty("loginType",  "tyGuest"));
            callSDKFunction(json);
        }

        public override void firebaseReport(string eventName, string userId, string revenue)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "firebaseReport"));
            json.Add(new JProperty("event",  eventName));
            json.Add(new JProperty("userId",  userId));
            // revenue must not be null, since Equals is called on it. An empty string omits
            // fb_revenue, while "0" is still sent as a revenue value.
            if (!revenue.Equals(""))
            {
                json.Add(new JProperty("fb_revenue",  revenue));
            }
            callSDKFunction(json);
        }

        public override void appsflyerReport(string eventName, string userId, string revenue)
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "appsflyerReport"));
            json.Add(new JProperty("event",  eventName));
            // The user id goes under af_param_1 rather than userId. revenue follows the same
            // non-null and empty-string rule as firebaseReport.
            json.Add(new JProperty("af_param_1",  userId));
            if (!revenue.Equals(""))
            {
                json.Add(new JProperty("af_revenue",  revenue));
            }
            callSDKFunction(json);
        }

        public override string getAppsFlyerDevId()
        {
            return frameworkHelper.CallStatic<string>("getAppsFlyerDevID");
        }

        public override void setAppsFlyerCustomerUId()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd",  "appsflyerSetCustomerUId"));
            // Sends whatever Me.userId holds at the moment of the call.
            json.Add(new JProperty("userId",  Me.userId.ToString()));
            callSDKFunction(json);
        }

        public override bool isWXAppInstalled()
        {
            return frameworkHelper.CallStatic<bool>("isWXAppInstalled");
        }

        public void clickStat(string eventStr, string paramStr)
        {
        }

        public override byte[] readAssetFile(string path)
        {
            // Returns the byte array that the Java getFileData call yields for path, with no
            // checks on this side.
            byte[] yDataArray = frameworkHelper.CallStatic<byte[]>("getFileData", path);
            return yDataArray;
        }

        public override Vector2 GetDisplayMetrics()
        {
            // Width and height come from two separate Java calls and are widened to float, so 1080
            // and 2340 give Vector2(1080, 2340).
            int x = frameworkHelper.CallStatic<int>("getDisplayWidth");
            int y = frameworkHelper.CallStatic<int>("getDisplayHeight");
            return new Vector2(x,y);
        }

        void shanyanLoad()
        {
        }

        public override void shanyanLogin()
        {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "shanyanLogin"));
            callSDKFunction(json);
        }

        public override void showSDKAuthView(string sdk)
        {
            // The action sits in a nested param object. The handlers below compare the action of
            // third-extend results against this same ACTION_THIRD_SURVEY string.
            JObject param = new JObject();
            param.Add(new JProperty("action", "ACTION_THIRD_SURVEY"));

            JObject json = new JObject();
            json.Add(new JProperty("cmd", "thirdExtend"));
            json.Add(new JProperty("sdk", sdk));
            json.Add(new JProperty("param", param));
            callSDKFunction(json);
        }

        public void OnThirdExtendSuccess(object[] parms)
        {
            // Expects parms[0] to be the JObject that SDKCallback triggered with; a payload
            // without action leaves action null and the Equals call throws. Only the survey action
            // shows a message box congratulating the user on completing real-name verification.
            JObject json = (JObject)parms[0];
            string action = (string)json["action"];
            if (action.Equals("ACTION_THIRD_SURVEY")) {
                MessageBox.Inst.Show("恭喜您完成了实名认证");
            }
        }

        public void OnThirdExtendFailed(object[] parms)
        {
            // Same payload shape and null-action rule as OnThirdExtendSuccess.
            JObject json = (JObject)parms[0];
            string action = (string)json["action"];
            if (action.Equals("ACTION_THIRD_SURVEY")) {
                
            }
        }

        private void OnShanyanPregetComplete(object[] parms)
        {

        }
    }
}
