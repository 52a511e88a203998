/*
 * Connects the game to a native Windows SDK library. WindowsInterface registers CallBackFun with
 * the library and initialises it; each JSON message the library sends back goes to WinSdkHelper,
 * which stores sdkLogin data in the WindowSdkInfo singleton and, on sdkGetToken, merges those
 * stored fields into the token payload and hands it to the framework's SDK login. The same message
 * is then raised through EventCenter under its cmd name, and an sdkLogin message makes the
 * interface request a token, so login data is normally stored before the token arrives. Payments
 * and other commands are forwarded to native calls.
 */
using AOT;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Keys and cmd values used in callback JSON: oprVal is the success flag and oprInfo a JSON
    /// string with the details.
    /// </summary>
    public class WindowsCmd
    {
        //返回的回调参数
        public const string OPR_VAL = "oprVal";
        public const string OPR_INFO = "oprInfo";

        //和SDK对接
        public const string SDK_LOGIN = "sdkLogin";              //登录平台返回
        public const string SDK_GET_TOKEN = "sdkGetToken";       //获取token返回
    }

    /// <summary>
    /// Lazily created singleton holding the fields from the last successful sdkLogin; they stay
    /// null until one arrives.
    /// </summary>
    public class WindowSdkInfo
    {
        private static WindowSdkInfo _instance;
        public static WindowSdkInfo instance { get { if (_instance == null) { _instance = new WindowSdkInfo(); } return _instance; } }

        public string loginType
        {
            set { _loginType = value; }
            get { return _loginType; }
        }

        public string loginName
        {
            set { _loginName = value; }
            get { return _loginName; }
        }

        public string userName
        {
            set { _userName = value; }
            get { return _userName; }
        }

        public string userId
        {
            set { _userId = value; }
            get { return _userId; }
        }

        public string authYId
        {
            set { _authYId = value; }
            get { return _authYId; }
        }

        public string userToken
        {
            set { _userToken = value; }
            get { return _userToken; }
        }

        string _loginType;
        string _loginName;
        string _userName;
        string _userId;
        string _authYId;    
        string _userToken;

    }
    public class WinSdkHelper
    {
        static WinSdkHelper _instance;
        public static WinSdkHelper instance { get { if (_instance == null) _instance = new WinSdkHelper(); return _instance; } }

        /// <summary>
        /// Reads cmd and dispatches; commands other than sdkLogin and sdkGetToken are ignored here.
        /// </summary>
        public void parseCmd(JObject msg)
        {
            var cmd = msg.GetValue("cmd").Value<string>();
            switch (cmd)
            {
                case WindowsCmd.SDK_LOGIN:
                    _parseSdkLogin(msg);
                    break;
                case WindowsCmd.SDK_GET_TOKEN:
                    _parseSdkGetToken(msg);
                    break;
                default:
                    break;                
            }
        }

        void _parseSdkLogin(JObject msg)
        {
            // A false oprVal leaves the stored login fields unchanged.
            var isSucc = msg.GetValue(WindowsCmd.OPR_VAL).Value<bool>();
            if (!isSucc) return;

            var windowSdkInfo = WindowSdkInfo.instance;
            // oprInfo arrives as a JSON string inside the message, so it is parsed a second time.
            var oprInfo = JObject.Parse(msg.GetValue(WindowsCmd.OPR_INFO).Value<string>());
            windowSdkInfo.loginType = oprInfo.GetValue("Type").Value<string>();
            windowSdkInfo.loginName = oprInfo.GetValue("LoginName").Value<string>();
            windowSdkInfo.userName = oprInfo.GetValue("UserName").Value<string>();
            windowSdkInfo.userToken = oprInfo.GetValue("UserToken").Value<string>();
            windowSdkInfo.userId = oprInfo.GetValue("UserID").Value<string>();
            windowSdkInfo.authYId = oprInfo.GetValue("AuthYid").Value<string>();
            Debug.Log("Token00: login info received");
        }
        void _parseSdkGetToken(JObject msg)
        {
            var isSucc = msg.GetValue(WindowsCmd.OPR_VAL).Value<bool>();
            if (!isSucc) return;

            var windowSdkInfo = WindowSdkInfo.instance;
            var oprInfo = JObject.Parse(msg.GetValue(WindowsCmd.OPR_INFO).Value<string>());
            // The new token overwrites the one stored at login.
            windowSdkInfo.userToken = oprInfo.GetValue("token").Value<string>();
            Debug.Log("Token11 : token received");
            // These reuse values from the earlier sdkLogin; JObject.Add throws if the payload
            // already has one of these keys, and CallBackFun catches and logs that.
            oprInfo.Add("ch_yid", windowSdkInfo.authYId);
            oprInfo.Add("ch_login_name", windowSdkInfo.loginName);
            oprInfo.Add("ch_user_name", windowSdkInfo.userName);
            oprInfo.Add("ch_login_type", windowSdkInfo.loginType);
            oprInfo.Add("ch_uid", windowSdkInfo.userId);
            Framework4Unity.Instance.sdkInterface.Game360Login(oprInfo);
        }
    }

    public class WindowsInterface: SDKInterface
    {
        public delegate void CallBack(string s);
        static CallBack callBack; // 原生库持有回调, 不能被回收
        [DllImport("JallaZo", EntryPoint = "GetDistance")]
        public static extern float GetDistance(float x1,float y1,float x2, float y2);

        //初始化
        [DllImport("JallaZo", EntryPoint = "InitSDK")]
        static public extern void InitSDK();

        //反初始化
        [DllImport("JallaZo", EntryPoint = "unInitSDK")]
        static public extern void unInitSDK();

        //显示登录  通过获取坐标和大小控制位置
        [DllImport("JallaZo", EntryPoint = "showLogon")]
        static public extern void showLogon(float left, float top, float right, float bottom);
   
        //异步获取token
        [DllImport("JallaZo", EntryPoint = "GettokenAsync")]
        static public extern void GettokenAsync();

        //拉支付
        [DllImport("JallaZo", EntryPoint = "GamePayEx")]
        static public extern void GamePayEx(string serverId,string authYId,string userId,  string expandInfo);

        //调用sdk的接口
        [DllImport("JallaZo", EntryPoint = "callSDKFunction")]
        static public extern void callSDKFunction(string msg);

        //设置回调函数
        [DllImport("JallaZo", EntryPoint = "SetCallBack")]
        static public extern void SetCallBack(CallBack cb);

        // 打开协议
        [DllImport("JallaZo", EntryPoint = "openProtocol")]
        static public extern void openProtocol();

        // 打开隐私协议
        [DllImport("JallaZo", EntryPoint = "openPrivacy")]
        static public extern void openPrivacy();

        /// <summary>
        /// Registers the callback before InitSDK, so messages raised from initialisation onward
        /// have a handler.
        /// </summary>
        public WindowsInterface()
        {
            // idfa and phoneType are fixed values here; both uuid and mac take the device's unique
            // identifier.
            deviceInfo = new SDKInterface.DeviceInfo();
            deviceInfo.idfa = "";
            deviceInfo.uuid = SystemInfo.deviceUniqueIdentifier;
            deviceInfo.phoneType = "4";
            deviceInfo.mac = SystemInfo.deviceUniqueIdentifier;
            // 注册回调
            SetCallBack(callBack = CallBackFun);
            //初始化SDK        
            InitSDK();
        }

        public override void showSdkLoginUI() 
        {

            // Centres a 532x420 login panel: on 1920x1080, left is 694 and top 330; right and
            // bottom are passed as 0.
            var frameWidth = Screen.width;
            var frameHeight = Screen.height;
            var width = 532;
            var height = 420;
            showLogon((frameWidth - width) / 2, (frameHeight - height) / 2, 0, 0);//left, top,right, bottom
        }

        public override void CallNativeCommand(string data)
        {
            callSDKFunction(data);
        }

        [MonoPInvokeCallback(typeof(CallBack))]
        public void CallBackFun(string msg)
        {
            Debug.Log("debug  CallBackFun :" + msg);
            // Parsing and dispatch run inside try, so a malformed message or a handler exception
            // is logged instead of propagating back into the native caller.
            try
            {
                var jsonData = JObject.Parse(msg);
                var cmd = jsonData.GetValue("cmd").Value<string>();
                // State is updated before the event fires, so listeners of sdkLogin or sdkGetToken
                // already see the new WindowSdkInfo values.
                WinSdkHelper.instance.parseCmd(jsonData);
                EventCenter.Trigger(cmd, jsonData);
                nextFunctionWhenGetSdkCmd(cmd);
            }
            catch(Exception e)
            {
                Debug.LogException(e);
            }
            
        }

        void nextFunctionWhenGetSdkCmd(string cmd)
        {
            Debug.Log("nextFunctionWhenGetSdkCmd come in cmd = " + cmd);
            // A token is requested on every sdkLogin callback, even one whose oprVal is false.
            if (cmd == WindowsCmd.SDK_LOGIN)
            {
                GettokenAsync();
            }
        }

        //拉支付: 商品和订单放在 expandInfo, 结果由回调 sdkPay 返回
        public override void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            // Product and order details travel as one compact JSON string in expandInfo; an
            // authYId still null because no login has succeeded is sent as an empty string.
            var info = new JObject { { "prodId", diamondId }, { "prodCount", diamondCount }, { "prodName", diamondName }, { "prodPrice", diamondPrice }, { "appInfo", appInfo }, { "orderId", prodOrderId } };
            GamePayEx(Global.fishGameId.ToString(), WindowSdkInfo.instance.authYId ?? "", userId.ToString(), info.ToString(Newtonsoft.Json.Formatting.None));
        }

        public override void UnInitSdk()
        {
            unInitSDK();
        }

        //打开协议
        public override void OpenUserProtocl()
        {
            openProtocol();
        }
        //打开隐私
        public override void OpenUserPirvacy()
        {
            openPrivacy();
        }
    }
}
