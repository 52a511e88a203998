/*
 * Connects the game to an account service and to platform features through a base class whose
 * virtual methods either do the work over HTTP or return empty defaults. InitSdk copies the client
 * id, server URL, CDN base and version into Global. The login methods build a sorted parameter map
 * from Global values, the assigned deviceInfo and the ad-trace getters, then call Utils.HttpGet.
 * The one-tap, 360, guest, password and SMS-code logins pass the service's first token to
 * loginByToken, which ends the flow by raising login_success_ret or login_failed_ret through
 * EventCenter. PlayerPrefs keys lastLoginType and lastLoginToken record how the player last signed
 * in, and deviceInfo must be set before any request that reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Fish
{
    /// <summary>
    /// Results leave this class only through EventCenter triggers, MessageBox prompts and
    /// caller-supplied callbacks; no HTTP callback here returns a value to the caller.
    /// </summary>
    public class SDKInterface
    {
        /// <summary>
        /// Device identifiers filled in from outside this class; the login, verification, reset and
        /// bind requests copy all four fields, and uuid is sent twice, as uuid and uuid_v4.
        /// </summary>
        public class DeviceInfo
        {
            //设备idfa
            public string idfa;
            //设备udid
            public string uuid;
            //设备类型 (ios/android)
            public string phoneType;
            //设备mac地址
            public string mac;
        }

        /// <summary>
        /// Backing field for ShanyanPregetComplete; it is false until something sets it.
        /// </summary>
        protected bool bShanyanPregetComplete = false;
        /// <summary>
        /// Sent as the appId parameter by the login, verification-code, reset and bind requests;
        /// checkNetwork and the two identity requests leave it out.
        /// </summary>
        protected const string appId = "YOUR_APP_ID";


        public bool ShanyanPregetComplete
        {
            get => bShanyanPregetComplete;
            set => bShanyanPregetComplete = value;
        }


        /// <summary>
        /// Null until assigned; every method that adds idfa, uuid, phoneType or mac dereferences
        /// it, so it must be assigned before any login, verification, reset or bind call.
        /// </summary>
        protected DeviceInfo _deviceInfo;

        public DeviceInfo deviceInfo
        {
            get { return _deviceInfo; }
            set { _deviceInfo = value; }
        }

        /// <summary>
        /// Subscribes this instance to shanyan_login_token, so a one-tap token raised elsewhere
        /// lands in OnShanyanLoginToken.
        /// </summary>
        public SDKInterface()
        {
            EventCenter.Listen("shanyan_login_token", OnShanyanLoginToken);
        }

        private static uint _seed = 70924;


        /// <summary>
        /// Runs in a fixed order: original device id first, then client id, server URL and CDN URL.
        /// Each of the last three is written into Global only when its getter returns a non-empty
        /// string, so a null or "" keeps the value Global already holds. In this base class
        /// GetClientId and GetServerUrl return the Global values themselves, and GetCdnUrl rebuilds
        /// the CDN string from Global, so the base call writes back the same values; only an
        /// override of a getter changes them.
        /// </summary>
        public virtual void InitSdk()
        {
            // Written unconditionally, unlike the three values below, so the default "" from
            // GetOriginalDeviceId replaces whatever was there.
            Global.originalDeviceId = GetOriginalDeviceId();
            string clientId = GetClientId();
            if (clientId != null && clientId.Length > 0)
            {
                Global.clientId = clientId;
            }
            string serverUrl = GetServerUrl();
            if (serverUrl != null && serverUrl.Length > 0)
            {
                Global.serverUrl = serverUrl;
            }
            string cdnServerUrl = GetCdnUrl();
            if (cdnServerUrl != null && cdnServerUrl.Length > 0)
            {
                MatchCollection result = new Regex("(https?://.*/)([^/]+)/(android|ios|mac|windows)/?").Matches(cdnServerUrl);
                if (result.Count != 0)
                {
                    // Both CDN slots get the same base; the default GetCdnUrl reads cdnUrl1 and
                    // cdnVer back in the same shape.
                    Global.cdnUrl1 = result[0].Groups[1].ToString();
                    Global.cdnUrl2 = result[0].Groups[1].ToString();
                    Global.cdnVer = result[0].Groups[2].ToString();
                    Debug.LogWarningFormat("cdnUrl1={0} cdnVer={1}", Global.cdnUrl1, Global.cdnVer);
                }
                else
                {
                    // A CDN string without a recognised platform folder leaves cdnUrl1, cdnUrl2
                    // and cdnVer unchanged and is only logged.
                    Debug.LogWarningFormat("cdnUrl format error {0}", cdnServerUrl);
                }

            }
        }

        /// <summary>
        /// Expects parms[0] to be a JObject carrying sy_token and sy_appId; a missing key reads as
        /// null into the map. The one-tap token goes out both raw as sy_token and prefixed as snsId
        /// "shanyan:&lt;token&gt;". The service's own token from a code-0 reply is passed on to
        /// loginByToken for the final exchange.
        /// </summary>
        void OnShanyanLoginToken(params object[] parms)
        {
            JObject data = (JObject)parms[0];

            string token = (string)data["sy_token"];
            string sy_appId = (string)data["sy_appId"];


            // SortedDictionary orders the keys, so Utils.GetUrlParams receives them in a fixed
            // order whatever the order of the Add calls. Add throws on a repeated key, and each
            // key here appears once.
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("snsId", string.Concat("shanyan:", token));
            dict.Add("sy_appId", sy_appId);
            dict.Add("sy_token", token);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            dict.Add("oaid", GetOaid());
            string urlParams = Utils.GetUrlParams(dict);
            // Success is judged in two layers: transport code 0 from HttpGet, then result.code 0
            // inside the JSON body.
            Utils.HttpGet(Global.sdkUrl + "open/v6/user/LoginBySnsIdNoVerify?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code == 0)
                {

                    JObject retJson = (JObject)JObject.Parse(response)["result"];
                    // A reply without a result object, or with a non-zero code, counts as a failed
                    // one-tap login; the failure event carries a message string as its argument.
                    if (retJson != null && (int)retJson["code"] == 0)
                    {
                        string loginToken = (string)retJson["token"];
                        // 获取野狗token
                        loginByToken(loginToken);

                    }
                    else
                    {
                        EventCenter.Trigger("login_failed_ret", "一键登录失败");
                    }
                }
                else
                {
                    // Any non-zero transport code both fails the login and shows the network error
                    // box.
                    EventCenter.Trigger("login_failed_ret", "一键登录失败");
                    ShowError("网络连接失败，请稍后重试");
                }
                return;
            });
        }


        /// <summary>
        /// Copies the channel fields from jobj, most under the same key names, and builds snsId
        /// from the channel token with a fixed prefix. The imei parameter is the literal
        /// four-letter string "null", not a null value. It calls the same LoginBySnsIdNoVerify
        /// endpoint as the one-tap path and, on success, continues through loginByToken.
        /// </summary>
        public void Game360Login(JObject jobj)
        {
            UnityEngine.Debug.Log("Game360Login 000 come in ");
            string token = (string)jobj["token"];
            string g_key = (string)jobj["g_key"];
            string s_key = (string)jobj["s_key"];
            string site = (string)jobj["u_subsite"];
            string uChannel = (string)jobj["u_channel"];
            string uForm = (string)jobj["u_form"];
            string mid = (string)jobj["q_mid"];
            string mac = (string)jobj["q_mac"];
            string m2 = (string)jobj["q_m2"];
            string cYid = (string)jobj["ch_yid"];
            string cLoginName = (string)jobj["ch_login_name"];
            string cUserName = (string)jobj["ch_user_name"];
            string cLoginType = (string)jobj["ch_login_type"];
            string cUid = (string)jobj["ch_uid"];
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("imei", "null");
            dict.Add("snsId", string.Concat("360game.cn.pc:", token));
            dict.Add("ch_yid", cYid);
            dict.Add("ch_login_name", cLoginName);
            dict.Add("ch_user_name", cUserName);
            dict.Add("ch_login_type", cLoginType);
            dict.Add("ch_uid", cUid);
            dict.Add("g_key", g_key);
            dict.Add("s_key", s_key);
            dict.Add("u_form", uForm);
            dict.Add("u_subsite", site);
            dict.Add("u_channel", uChannel);
            dict.Add("q_mid", mid);
            dict.Add("q_m2", m2);
            dict.Add("q_mac", mac);
            string urlParams = Utils.GetUrlParams(dict);
            string url = Global.sdkUrl + "open/v6/user/LoginBySnsIdNoVerify?" + urlParams;
            // Logs only the endpoint, not the query string with its keys and tokens.
            UnityEngine.Debug.Log("Game360Login 001 login:" + Global.sdkUrl + "open/v6/user/LoginBySnsIdNoVerify");
            Utils.HttpGet(url, 20000, delegate (int code, string response)
            {
                UnityEngine.Debug.Log("Game360Login 002 login code :" + code);
                if (code == 0)
                {

                    JObject retJson = (JObject)JObject.Parse(response)["result"];
                    if (retJson != null && (int)retJson["code"] == 0)
                    {
                        string wdToken = (string)retJson["token"];
                        // 获取野狗token
                        loginByToken(wdToken);

                    }
                    else
                    {
                        // On rejection the failure event is deferred: login_failed_ret fires only
                        // when MessageBox invokes this callback, whereas the network branch below
                        // fires it at once.
                        MessageBox.Inst.Show(() =>
                        {
                            EventCenter.Trigger("login_failed_ret", "登录失败");

                        }, "登录失败，请重试");


                    }
                }
                else
                {
                    EventCenter.Trigger("login_failed_ret", "登录失败");
                    ShowError("网络连接失败，请稍后重试");
                }
                return;
            });
        }

        //显示错误提示
        protected void ShowError(string tips)
        {
            MessageBox.Inst.Show(tips);
        }
        /// <summary>
        /// Default hook with an empty body; on this base class it has no effect until a subclass
        /// overrides it.
        /// </summary>
        public virtual void CallNativeCommand(string cmd) { }
        public virtual string GetClientId()
        {
            return Global.clientId;
        }
        public virtual string GetServerUrl()
        {
            return Global.sdkUrl;
        }

        public virtual string GetCdnUrl()
        {
            return string.Format("{0}{1}/{2}/", Global.cdnUrl1, Global.cdnVer, Global.platform);
        }
        /// <summary>
        /// Empty by default, so InitSdk sets Global.originalDeviceId to "" and the requests send an
        /// empty original_deviceid.
        /// </summary>
        public virtual string GetOriginalDeviceId()
        {
            return "";
        }
        /// <summary>
        /// This getter and the two ad-trace getters below feed oaid, adTraceNamespace and
        /// adTraceAid into the login requests; their "" defaults are sent as empty values.
        /// </summary>
        public virtual string GetOaid()
        {
            return "";
        }
        public virtual string GetAdTraceNamespace()
        {

            return "";
        }


        public virtual string GetAdTraceAid()
        {
            return "";
        }
        public virtual void sdkExit(string sdkName) { }
        /// <summary>
        /// Clears the saved token and records typeName before branching, so even an unrecognised
        /// name is stored as lastLoginType. "tyGuest" starts a guest login. "shanyan" only raises
        /// shanyan_show_failed, because shanyanLogin is empty in this base class. Any other name
        /// sends no request.
        /// </summary>
        public virtual void loginByType(string typeName)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", typeName);
            if (typeName.Equals("tyGuest"))
            {
                loginByGuest();
            }
            else if (typeName.Equals("shanyan"))
            {
                EventCenter.Trigger("shanyan_show_failed");
            }
        }
        /// <summary>
        /// Asks creategt for a guest token using device identifiers alone, with no credentials, and
        /// hands a code-0 token to loginByToken. loginByToken then overwrites lastLoginType with
        /// "tyAccount".
        /// </summary>
        public virtual void loginByGuest()
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyGuest");
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/creategt?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请稍后重试");
                    // Network failure raises login_failed_ret with no argument, unlike the one-tap
                    // path, which passes a message.
                    EventCenter.Trigger("login_failed_ret");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];

					if ((int)retJson["code"] == 0)
                    {
                        string token = (string)retJson["token"];
                        // 获取野狗token
                        loginByToken(token);
                    }
                    else
                    {
                        EventCenter.Trigger("login_failed_ret");

                    }
                }
                return;
            });
        }
        public virtual void appleLogin() { }
        /// <summary>
        /// Checks mobile and password at checkpd; userId defaults to "" and is sent even when
        /// empty. On rejection only the server's info text is shown, and no login_failed_ret is
        /// raised, unlike the guest and one-tap paths.
        /// </summary>
        public virtual void sdkLoginWithPassword(string mobile, string password, string userId = "")
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("mobile", mobile);
            dict.Add("password", password);
            dict.Add("userId", userId);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            dict.Add("oaid", GetOaid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/checkpd?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];

					if ((int)retJson["code"] == 0)
                    {
                        string token = (string)retJson["token"];
                        // 获取野狗token
                        loginByToken(token);
                    }
                    else
                    {
                        ShowError((string)retJson["info"]);
                    }
                }
                return;
            });
        }
        /// <summary>
        /// Requests an SMS code for mobile from ssvc. action runs only when result.code is 0;
        /// otherwise the server's info text is shown. On network failure action never runs.
        /// </summary>
        public virtual void getLoginVerifyCode(string mobile, Action action)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("mobile", mobile);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v3/user/ios/ssvc?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }

                else
                {
					JObject retJson = (JObject)JObject.Parse(response);
					JObject result = (JObject)retJson["result"];
					if ((int)result["code"] == 0)
                    {
                        action.Invoke();
                    }
                    else
                    {
                        ShowError((string)result["info"]);
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Same parameters and reply handling as getLoginVerifyCode; only the endpoint differs, v5
        /// senscode instead of v3 ssvc.
        /// </summary>
        public virtual void getV5LoginVerifyCode(string mobile, Action action)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("mobile", mobile);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v5/user/ios/senscode?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response);
					JObject result = (JObject)retJson["result"];
					if ((int)result["code"] == 0)
                    {
                        action.Invoke();
                    }
                    else
                    {
                        ShowError((string)result["info"]);
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Logs in with mobile and an SMS code from one of the verification-code requests, sent as
        /// vcode to csvc. A code-0 token goes on to loginByToken; a rejection shows info without a
        /// failure event.
        /// </summary>
        public virtual void sdkLoginWithCode(string mobile, string smscode)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("mobile", mobile);
            dict.Add("vcode", smscode);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            dict.Add("oaid", GetOaid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v3/user/ios/csvc?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];

					if ((int)retJson["code"] == 0)
                    {
                        string token = (string)retJson["token"];
                        // 获取野狗token
                        loginByToken(token);
                    }
                    else
                    {
                        ShowError((string)retJson["info"]);
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Resets the password from mobile, the new password and an SMS code. It leaves out the
        /// original-device and ad-trace parameters the login calls add, and it does not touch the
        /// saved login prefs itself.
        /// </summary>
        public virtual void sdkResetPassword(string mobile, string password, string smscode)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("mobile", mobile);
            dict.Add("password", password);
            dict.Add("vcode", smscode);
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/changepd?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    MessageBox.Inst.Show("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];

					if ((int)retJson["code"] == 0)
                    {
                        // 判断当前场景是否是游戏场景
                        if (SceneGame.SCENE_GAME.Equals(Global.currentScene))
                        {
                            EventCenter.Trigger("fisin_czmm_s", mobile, password);
                        }
                        else
                        {
                            sdkLoginWithPassword(mobile, password);
                        }

                    }
                    else
                    {
                        // Rejections are reported only through fisin_czmm_f with the server's info
                        // text; no MessageBox appears, unlike the network-failure branch.
                        EventCenter.Trigger("fisin_czmm_f", (string)retJson["info"]);


                    }
                }
                return;
            });
        }

        //传入手机号,验证码,设备id(包含微信绑定切换),绑定后的接口
        public virtual void bindMobile(string mobile, string vcode, string userId, Action action)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("snsId", "mobile:" + mobile);
            dict.Add("passwd", Global.userPwd);
            dict.Add("vcode", vcode);
            dict.Add("userId", userId);
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v6/user/ios/dobbsnid?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];
					if ((int)retJson["code"] == 0)
                    {
                        action();
                    }
                    else
                    {
                        ShowError((string)retJson["info"]);
                    }
                }
                return;
            });
        }

        //传入手机号,验证码,设备id(包含微信绑定切换),绑定后的接口
        public virtual void binbSnid(string mobile, string vcode, string userId)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("snsId", "mobile:" + mobile);
            dict.Add("vcode", vcode);
            dict.Add("passwd", Global.userPwd);
            dict.Add("userId", userId);
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v6/user/ios/dobbsnid?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = JObject.Parse(response);
					JObject result = (JObject)retJson["result"];

					int retCode = (int)result["code"];
                    if (retCode == 0 || retCode == 3)
                    {
                        // Same object as result above, read again through the root reply.
                        string token = (string)retJson["result"]["token"];
                        EventCenter.Trigger("bind_sns_id_succ", token);
                    }
                    else
                    {
                        ShowError((string)result["info"]);
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Probes the game server rather than the account service: HttpGet2 with a 5000 timeout on
        /// the adjusted srvUrl, parameters from GetUrlParamsWithCode, and the raw transport code
        /// handed to action. The response body is ignored, and a null action is allowed.
        /// </summary>
        public void checkNetwork(Action<int> action)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("clientId", Global.clientId);
            dict.Add("userId", Me.userId.ToString());
            dict.Add("time", Utils.GetTimeStamp().ToString());
            dict.Add("token", Global.token);

            string urlParams = Utils.GetUrlParamsWithCode(dict);
            Utils.HttpGet2(Utils.AdjustUrl(Global.srvUrl) + "fish3d/sales/getUserInfo?" + urlParams, 5000, delegate (int code, string response)
            {
                if (action != null)
                {
                    action(code);
                }
                return;
            });
        }
        /**
         * 三方账号登录后，通过三方返回的token换取野狗的token
         */
        public virtual void loginByToken(string token)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("token", token);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/lbtoken?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    EventCenter.Trigger("login_failed_ret");
                    return;
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];
					if ((int)retJson["code"] == 0)
                    {
                        EventCenter.Trigger("login_success_ret", retJson);
                    }
                    else
                    {
                        NetMonitor.Inst.Close();
                        PlayerPrefs.DeleteKey("lastLoginType");
                        PlayerPrefs.DeleteKey("lastLoginToken");
                        EventCenter.Trigger("login_failed_ret", retJson);
                    }
                }
                return;
            });
        }
        /**
         * 通过微信openId和access_token去登录
         */
        public virtual void wxlogin(string snsId, string snsToken, string snsRefreshToken)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "weixin");
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("appId", SDKInterface.appId);
            dict.Add("clientId", Global.clientId);
            dict.Add("idfa", this.deviceInfo.idfa);
            dict.Add("uuid", this.deviceInfo.uuid);
            dict.Add("uuid_v4", this.deviceInfo.uuid);
            dict.Add("phoneType", this.deviceInfo.phoneType);
            dict.Add("mac", this.deviceInfo.mac);
            dict.Add("snsId", snsId);
            dict.Add("snsToken", snsToken);
            dict.Add("original_deviceid", Global.originalDeviceId);
            dict.Add("adTraceNamespace", GetAdTraceNamespace());
            dict.Add("adTraceAid", GetAdTraceAid());
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "open/v3/user/ios/psid?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    EventCenter.Trigger("login_failed_ret");
                    return;
                }

                if (code == 0)
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];
					if (retJson != null && (int)retJson["code"] == 0)
                    {

                        EventCenter.Trigger("login_success_ret", retJson);
                    }
                    else
                    {
                        EventCenter.Trigger("login_failed_ret");
                    }
                }
                else
                {
                    EventCenter.Trigger("login_failed_ret");

                }
                return;
            });
        }

        /// <summary>
        /// Answers locally instead of asking the server, with a fixed config that enables only auto
        /// login and quick start, raised at once as get_game_login_type_success_ret. The three
        /// *Param strings are the names loginByType and the login methods store in lastLoginType:
        /// weixin, tyGuest and tyAccount.
        /// </summary>
        public virtual void getGameLoginType()
        {
            JObject retJson = new JObject();
            JObject resJson = new JObject();
            resJson.Add("autoLogin", true);
            resJson.Add("showLocalAccount", false);
            resJson.Add("showWeChat", false);
            resJson.Add("showChannel", false);
            resJson.Add("showQuickStart", true);
            resJson.Add("weChatParam", "weixin");
            resJson.Add("quickStartParam", "tyGuest");
            resJson.Add("channelParam", "tyAccount");
            retJson.Add("config", resJson);
            EventCenter.Trigger("get_game_login_type_success_ret", retJson);
        }
        public virtual string getLoginTypes() { return ""; }
        public virtual bool isWXAppInstalled() { return false; }
        public virtual void showLocalAccount()
        {

        }
        // 直接购买钻石
        public virtual void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {
            // The base version only logs the product and order ids; no purchase takes place.
            Debug.LogFormat("diamondId={0} prodOrderId={1}", diamondId, prodOrderId);
        }

        /// <summary>
        /// 购买游戏内硬币(直接购买)
        /// </summary>
        /// <param name="prodId">购买的商品ID</param>
        /// <param name="prodName">商品名称</param>
        /// <param name="prodCount">购买商品的数量</param>
        /// <param name="prodPrice">购买商品的价格，单位：元</param>
        /// <param name="appInfo">业务透传信息</param>
        /// <param name="prodOrderId">SDK生成的唯一ID</param>
        /// <param name="typeExt">购买类型</param>
        /// <param name="userId">当前需要购买商品的用户ID</param>
        public virtual void buyCoinDirect(string prodId, string prodName, string prodCount,
            string prodPrice, string appInfo, string prodOrderId, int typeExt, long userId)
        {

        }
        public virtual void upgradeAccount()
        {

        }
        public virtual void getSnsInfo(string typeName) { }
        public virtual void shareUrl(int type, string title, string content, string url) { }
        public virtual void sharePic(int type, string title, string content, string pic) { }
        public virtual void shareVideo(int type, string title, string content, string videoUrl) { }
        /// <summary>
        /// Returns null by default, so a caller gets no bytes on this base class.
        /// </summary>
        public virtual byte[] readAssetFile(string path)
        {
            return null;
        }

        /// <summary>
        /// Computes ((seed × 1103515245 + 12345) / 65536) mod 32768 in uint arithmetic, where the
        /// product wraps modulo 2^32, so the result always lies in 0..32767. For seed 1: 1103527590
        /// / 65536 = 16838, and 16838 mod 32768 = 16838. For seed 0: 12345 / 65536 = 0.
        /// </summary>
        static uint tyrand(uint randseed)
        {
            return ((randseed * 1103515245 + 12345) / 65536) % 32768;
        }

        /// <summary>
        /// Leaves the array untouched by default; the ref parameter lets an override swap in a
        /// different array.
        /// </summary>
        public virtual void DecodeBytes(ref byte[] data)
        {
        }


        public virtual void RatePraise() { }

        public virtual void submitPushToken() { }
        public virtual void openUrl(string url) { }

        public virtual void ShowAlert(string title, string content, string leftTxt, string rightTxt, string callBackEvent = "")
        {

        }


        /// <summary>
        /// Queries certification status with the given token; online_time is added only for a
        /// positive onlineTime, so 0 leaves the key out. Code 0 raises check_useridentify_success
        /// with the nested result.result object. A rejection shows the re-login prompt and hides
        /// the login tips only when isRefreshData is false, while a network failure always shows
        /// its prompt.
        /// </summary>
        public virtual void CheckUserIdentify(string token, bool isRefreshData = false, int onlineTime = 0)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("clientId", Global.clientId);
            dict.Add("userId", Me.userId.ToString());
            dict.Add("token", token);
            if (onlineTime > 0)
            {
                dict.Add("online_time", onlineTime.ToString());
            }
            string urlParams = Utils.GetUrlParams(dict);
            Utils.HttpGet(Global.sdkUrl + "fish3d/user/getCertificationInfo?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请稍后重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];
					if ((int)retJson["code"] == 0)
                    {
                        EventCenter.Trigger("check_useridentify_success", (JObject)retJson["result"]);
                    }
                    else
                    {
                        if (isRefreshData == false)
                        {
                            ShowError("登录失败，请重新登录!");
                            EventCenter.Trigger("evt_login_tips_hide");
                        }

                    }
                }
                return;
            });
        }

        /// <summary>
        /// Submits the name and ID-card number with the global token and jwttoken through
        /// GetUrlParamsWithoutNicai. On success it starts CheckUserIdentify, which stays silent on
        /// rejection when the game scene is current. It raises do_useridentify_success right after
        /// issuing that request, not from its reply.
        /// </summary>
        public virtual void DoUserIdentify(string name, string idcard)
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("name", name);
            dict.Add("idcard", idcard);
            dict.Add("clientId", Global.clientId);
            dict.Add("userId", Me.userId.ToString());
            dict.Add("token", Global.token);
            dict.Add("jwttoken", Global.jwttoken);
            //主线 实名认证相关逻辑修改,传递全局token和jwttoken
            string urlParams = Utils.GetUrlParamsWithoutNicai(dict);
            Utils.HttpGet(Global.sdkUrl + "fish3d/user/doCertification?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    ShowError("网络连接失败，请重试");
                }
                else
                {
					JObject retJson = (JObject)JObject.Parse(response)["result"];

					if ((int)retJson["code"] == 0)
                    {
                        CheckUserIdentify(Global.token, SceneGame.SCENE_GAME.Equals(Global.currentScene));
                        EventCenter.Trigger("do_useridentify_success");
                    }
                    else
                    {
                        ShowError("认证失败，请重新认证!");
                    }
                }
                return;
            });
        }


        /// <summary>
        /// False by default, matching appleLogin, which does nothing here.
        /// </summary>
        public virtual bool CanAppleLogin()
        {
            return false;
        }

        public virtual void shanyanLogin()
        {

        }

        // 获取屏幕宽高
        public virtual Vector2 GetDisplayMetrics()
        {
            // Default size is 0 by 0.
            return new Vector2(0, 0);
        }

        public virtual void showSDKAuthView(string sdk)
        {

        }

        public virtual void showSdkLoginUI()
        {

        }

        public virtual void UnInitSdk()
        {

        }

        public virtual void OpenUserProtocl() { }

        public virtual void OpenUserPirvacy() { }

        /// <summary>
        /// Tags the user as "vip" plus the level, so vip 3 gives the tag vip3, and nests the tag
        /// list under elva-custom-metadata. It then opens AIhelpService, sending an empty string
        /// for a null name and for a userId of 0 or less.
        /// </summary>
        public virtual void ShowElva(string showConversationFlag, int vip = 0)
        {
            Dictionary<string, object> elvaMetaData = new Dictionary<string, object>();

            // 添加标签
            List<string> elvaTags = new List<string>();
            elvaTags.Add(string.Format("vip{0}", vip));
            elvaMetaData.Add("elva-tags", elvaTags);
            Dictionary<string, object> sdkConfigMap = new Dictionary<string, object>();
            sdkConfigMap.Add("elva-custom-metadata", elvaMetaData);
            string userName = Me.name == null ? "" : Me.name;
            string userId = Me.userId > 0 ? Me.userId.ToString() : "";
            AIhelpService.Instance.ShowElva(userName, userId, "", showConversationFlag, sdkConfigMap);
        } 

        //设置火山引擎上报开关
        public virtual void SetRangerAppLog(int enable)
        {

        }

        /// <summary>
        /// Builds the account-deletion query from sdkUrl minus its last character; Substring throws
        /// if sdkUrl is empty. It adds ids from Global and Me as strings, plus fixed gamename,
        /// roleid 0 and certification 1. GetUrlParamsWithNicai receives "sign" as its first
        /// argument along with the sorted map.
        /// </summary>
        public virtual string GetDeleteAccountParams()
        {
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("sdkurl", Global.sdkUrl.Substring(0, Global.sdkUrl.Length - 1));
            dict.Add("appid", Global.sdkGameID.ToString());
            dict.Add("clientid", Global.clientId);
            dict.Add("uid", Me.userId.ToString());
            dict.Add("roleid", "0");
            dict.Add("gameid", Global.fishGameId.ToString());
            dict.Add("cloudid", Global.cloudId.ToString());
            dict.Add("gamename", "bydzz");
            dict.Add("certification", "1");

            string s = "sign";
            string urlParams = Utils.GetUrlParamsWithNicai(s, dict);
            return urlParams;
        }
        public virtual void DeleteAccount()
        {
            string urlParams = GetDeleteAccountParams();
            // Opens the deletion page in the system browser with the query appended after "?".
            Application.OpenURL(String.Format("https://csh.gamevendor.example//template/appCancel/note.html?{0}", urlParams));
        }

        /// <summary>
        /// Ignores loginType and runs the single-argument exchange.
        /// </summary>
        public virtual void loginByToken(string loginType, string token)
        {
            loginByToken(token);
        }

        public virtual void firebaseReport(string eventName, string userId, string revenue)
        {

        }

        public virtual void appsflyerReport(string eventName, string userId, string revenue)
        {

        }

        // 获取appsflyer deviceId
        public virtual string getAppsFlyerDevId()
        {
            return "";
        }

        public virtual void setAppsFlyerCustomerUId()
        {

        }

        public virtual string ReadClipboard()
        {
            return "";
        }

        public virtual void WriteClipboard(string text)
        {

        }

        /// <summary>
        /// 重置游客账号
        /// </summary>
        public virtual void ResetGuest()
        {

        }

        public virtual void ReportPay(string product, int price)
        {

        }

        public virtual void ReportGunUp(int multiple)
        {

        }

        public virtual void ReportCertificate()
        {

        }

        public virtual string GetAppsFlyerDevId(int userId)
        {
            return "";
        }

        // 是否允许推送通知
        public virtual int IsAllowedNotification()
        {
            // Returns 0 by default.
            return 0;
        }

        // 请求通知授权
        public virtual void RequestNotificationPerm()
        {
        }

        // 请求应用追踪授权
        public virtual void RequestATTPerm()
        {
        }
    }
}
