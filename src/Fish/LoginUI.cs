/*
 * Drives the login screen. On Start it shows the version text and tries the configured automatic
 * login; otherwise it shows login buttons that start an SDK login of a configured type once the
 * privacy checkbox is ticked. SDK and socket results arrive as EventCenter events, registered in
 * Awake and removed in OnDestroy. A successful SDK login stores the returned identity in Me and
 * Global, then requests a server address with SDK.GetConn. OnGetConnResponse passes the ip and
 * port to NetMonitor, and the login_finish event then loads the lobby scene. The last login type
 * and the auto-login and privacy flags persist in PlayerPrefs and decide which route LoadUserInfo
 * and CheckAutoLogin take.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace Fish {
    public class LoginUI : MonoBehaviour {
        public GameObject loginView;
        public GameObject startView;
        [Header("登录面板")]
        public GameObject accountPanel;
        public Text userText;
        public GameObject authenticationView;
        [Header("隐私弹框")]
        public GameObject privacytipView;
        /// <summary>
        /// Gate for the left, right, auto and play button handlers. OnPrivateCheckBoxClick toggles
        /// it, and while it is false those handlers only show the agreement prompt.
        /// </summary>
        public bool privacyCheckBox = false;
        public Text externalVersionText;
        //基础弹框
        public GameObject privacytipNormal; 
        //升级弹框
        public GameObject privacytipUpdate;

        /// <summary>
        /// HideLoginButtons hides these for five seconds after a login attempt starts, then the
        /// same coroutine shows them again.
        /// </summary>
        public LoginButtons loginButtons;
        
        private void SaveUserInfo() {
        }

        /// <summary>
        /// Set true in OnDestroy so the getUserInfo HTTP callback in ShowStartView, which can
        /// complete after this component is gone, returns without touching UI or Me.
        /// </summary>
        private bool destroyed;
        
        /// <summary>
        /// Chooses the first login route from saved PlayerPrefs. Token login needs a positive user
        /// id, a non-empty token, a listed login type and auto login not disabled. Otherwise it
        /// opens an account panel, repeats the saved login type, or falls back to the
        /// Global.loginTypeAuto default. Example: last_login_type 'weixin', login_userId 0 and
        /// disable_auto_login 0 skip the token branch, so loginByType('weixin') runs.
        /// </summary>
        private void LoadUserInfo() {
            string lastLoginType = PlayerPrefs.GetString("last_login_type", "");
            int lastUserId = PlayerPrefs.GetInt("login_userId", 0);
            string lastUserToken = PlayerPrefs.GetString("login_token", "");
            int disableAutoLogin = PlayerPrefs.GetInt("disable_auto_login", 0);

            // Only these saved types qualify for token login. Any other value, including the empty
            // default, forces one of the fresh login routes below.
            bool loginTypeValid = lastLoginType.Equals("tyAccount") || lastLoginType.Equals("tyAccount.vcode")
                                                                         || lastLoginType.Equals("tyAccount.password") || lastLoginType.Equals("tyGuest")
                                                                         || lastLoginType.Equals("apple") || lastLoginType.Equals("weixin")
                                                                         || lastLoginType.Equals("shanyan");
            
            Debug.Log($"xoxo lastLoginType={lastLoginType} disableAutoLogin={disableAutoLogin}");
            
            if (lastUserId > 0 && lastUserToken != null && lastUserToken.Length > 0 && loginTypeValid && disableAutoLogin == 0) {
                Framework4Unity.Instance.sdkInterface.loginByToken(lastUserToken);
            } else {
                // Saved account types open the account panel even when auto login is disabled,
                // because this branch does not check disable_auto_login.
                if (lastLoginType != null && lastLoginType.StartsWith("tyAccount")) {
                    ShowAccountLogin();
                }
                else if (lastLoginType != null && lastLoginType.Length > 0 && disableAutoLogin == 0) {
                    BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_AUTO
                    );
                    Framework4Unity.Instance.sdkInterface.loginByType(lastLoginType);
                }
                else if (Global.loginTypeAuto.StartsWith("tyAccount")) {
                    ShowAccountLogin();
                }
                else if (Global.loginTypeAuto.Equals("shanyan")) {
                    // The shanyan login starts only once ShanyanPregetComplete is true. Otherwise
                    // the account panel is shown, and OnShanyanPregetComplete can start the login
                    // later.
                    if (Framework4Unity.Instance.sdkInterface.ShanyanPregetComplete) {
                        BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_AUTO
                        );
                        Framework4Unity.Instance.sdkInterface.loginByType("shanyan");
                    } else {
                        ShowAccountLogin();
                    }
                } else {
                    // Shows the button view, and runs CheckAutoLogin from it only when auto login
                    // is not disabled.
                    ShowLoginView(disableAutoLogin == 0);
                }
            }
        }

        /// <summary>
        /// Subscribes every handler before Start runs, so the events raised by the login Start
        /// begins are caught. Each Listen has a matching Ignore in OnDestroy, and a handler added
        /// to one list needs adding to the other.
        /// </summary>
        void Awake() {

            EventCenter.Listen("socket_connect_success", OnEvtConnectSuccess);
            EventCenter.Listen("socket_connect_failed", OnEvtConnectFailed);
            EventCenter.Listen("login_finish", OnEvtLoginFinish);
            EventCenter.Listen("login_success_ret", OnSdkLoginSuccess);
            EventCenter.Listen("login_failed_ret", OnSdkLoginFailed);
            EventCenter.Listen("login_cancel_ret", OnSdkLoginCancel);
            EventCenter.Listen("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Listen("shanyan_show_code", OnShanyanShowCode);
            EventCenter.Listen("shanyan_show_fast", OnShanyanShowFast);
            EventCenter.Listen("shanyan_preget_complete", OnShanyanPregetComplete);
            EventCenter.Listen("shanyan_login_cancel", OnShanyanLoginCancel);
            EventCenter.Listen("shanyan_login_failed", OnShanyanLoginFailed); 
            EventCenter.Listen("shanyan_show_failed", OnShanyanShowFailed); 
            EventCenter.Listen("login_out_ret", OnSDKLogout); 

            destroyed = false;
        }

        /// <summary>
        /// Removes the same handlers so EventCenter does not call into this component after a scene
        /// change destroys it.
        /// </summary>
        void OnDestroy() {

            EventCenter.Ignore("socket_connect_success", OnEvtConnectSuccess);
            EventCenter.Ignore("socket_connect_failed", OnEvtConnectFailed);
            EventCenter.Ignore("login_finish", OnEvtLoginFinish);
            EventCenter.Ignore("login_success_ret", OnSdkLoginSuccess);
            EventCenter.Ignore("login_failed_ret", OnSdkLoginFailed);
            EventCenter.Ignore("login_cancel_ret", OnSdkLoginCancel);
            EventCenter.Ignore("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Ignore("shanyan_show_code", OnShanyanShowCode);
            EventCenter.Ignore("shanyan_show_fast", OnShanyanShowFast);
            EventCenter.Ignore("shanyan_show_failed", OnShanyanShowFailed); 
            EventCenter.Ignore("shanyan_preget_complete", OnShanyanPregetComplete);
            EventCenter.Ignore("shanyan_login_cancel", OnShanyanLoginCancel);
            EventCenter.Ignore("shanyan_login_failed", OnShanyanLoginFailed); 
            EventCenter.Ignore("login_out_ret", OnSDKLogout); 
            
            destroyed = true;
        }

        /// <summary>
        /// Shows the display version, then tries the configured automatic login straight away.
        /// </summary>
        void Start() {
            externalVersionText.text = Global.displayVersion;
            CheckAutoLogin();
        }

        /// <summary>
        /// Agreement version that OnAgreeBtnClick writes to PlayerPrefs; CheckPrivacy replaces it
        /// with the version the server returns.
        /// </summary>
        private string privacy_version;
        
        /// <summary>
        /// Fetches the current agreement version and the service and policy URLs, then decides
        /// whether to show the privacy dialog. A user who never agreed sees the normal dialog. One
        /// who agreed to a different, non-empty saved version sees the update dialog. Otherwise,
        /// and also when the request fails, agreement is assumed and OnAgreeBtnClick continues the
        /// login. Example: saved version '2', server '3' and userAgreePrivacy 1 show
        /// privacytipUpdate.
        /// </summary>
        private void CheckPrivacy() {
            int userAgreePrivacy = PlayerPrefs.GetInt("userAgreePrivacy", 0); 
            privacy_version = PlayerPrefs.GetString("privacy_version", ""); 
            
            // The timestamp query parameter makes each request URL distinct.
            string timeStr = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            string privacyApi = $"https://downloads.example/agreement/app/byVersion.json?t={timeStr}";
            Utils.HttpGet2(privacyApi, 5000, (code, response) => {
                if (code == 0) {
                    var json = JObject.Parse(response);
                    var newVersion = (String)json["version"];
                    Global.protocolUrl = (string)json["service_url"];
                    Global.privacyUrl = (string)json["policy_url"];
                    if(userAgreePrivacy ==0){
                        privacy_version = newVersion; 
                        privacytipView.SetActive(true);
                        privacytipNormal.SetActive(true);
                        privacytipUpdate.SetActive(false);
                        return;
                    }
                    
                    // An agreed user with an empty saved version falls through here, so no dialog
                    // is shown and the new version is simply recorded.
                    if(privacy_version!=null &&privacy_version.Length>0&& !privacy_version.Equals(newVersion)){
                        privacy_version = newVersion; 
                        privacytipView.SetActive(true);
                        privacytipNormal.SetActive(false);
                        privacytipUpdate.SetActive(true);
                        return;
                    }
                    privacy_version = newVersion; 
                    OnAgreeBtnClick();
                }else{
                     OnAgreeBtnClick();
                }
            });
        }

        /// <summary>
        /// The plain 'tyAccount' type opens the account panel instead of calling the SDK. Any other
        /// type is saved and handed to loginByType. Either way the buttons then stay hidden for
        /// five seconds, so they cannot be pressed again meanwhile.
        /// </summary>
        public void OnLeftLoginBtn() {
            if(privacyCheckBox){
                if ("tyAccount".Equals(Global.loginTypeLeft)) {
                    ShowAccountLogin();
                }
                else {
                    BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_LEFT);
                    SaveLoginType(Global.loginTypeLeft);
                    Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeLeft);
                }
                StartCoroutine(HideLoginButtons());
            }else{
                // Asks the user to read and agree to the user agreement and privacy policy.
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }
        
        /// <summary>
        /// Same flow as OnLeftLoginBtn for Global.loginTypeRight, except the type is saved before
        /// the BI report.
        /// </summary>
        public void OnRightLoginBtn() {
            if(privacyCheckBox){
                if ("tyAccount".Equals(Global.loginTypeRight)) {
                    ShowAccountLogin();
                }
                else {
                    SaveLoginType(Global.loginTypeRight);
                    BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_RIGHT);
                    Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeRight);
                }
                StartCoroutine(HideLoginButtons());
            }else{
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }
        
        /// <summary>
        /// Shows the buttons again after five seconds whether or not the login has finished. A
        /// scene change that destroys this object also stops the coroutine.
        /// </summary>
        IEnumerator HideLoginButtons() {
            loginButtons.HideLoginButtons();
            yield return new WaitForSeconds(5);
            loginButtons.ShowLoginButtons();
        }

        public void Login() {
            SDK.GetConn(OnGetConnResponse);
        }

        /// <summary>
        /// Picks the panel mode from the saved type. Only 'tyAccount.password' opens password
        /// login; every other value, including the empty string GetString returns when nothing is
        /// saved, opens code login.
        /// </summary>
        private void ShowAccountLogin() {
            string lastAccountLoginType = PlayerPrefs.GetString("last_login_type");
            if ("tyAccount.password".Equals(lastAccountLoginType)) {
                ShowPasswordLogin();
            }
            else if ("tyAccount.vcode".Equals(lastAccountLoginType)) {
                ShowCodeLogin();
            }
            else {
                ShowCodeLogin();
            }
        }

        /// <summary>
        /// The panel is activated before its LoginPanel is used. Saving the type here makes later
        /// ShowAccountLogin calls reopen password mode, and it also clears disable_auto_login.
        /// </summary>
        private void ShowPasswordLogin() {
            accountPanel.SetActive(true);
            SaveLoginType("tyAccount.password");
            accountPanel.GetComponent<LoginPanel>().ShowPasswordLogin();
        }
        
        /// <summary>
        /// Unlike the other panel openers, this one saves no login type.
        /// </summary>
        private void ShowShanyanView() {
            accountPanel.SetActive(true);
            accountPanel.GetComponent<LoginPanel>().ShowShanyanView();
        }

        private void ShowCodeLogin() {
            accountPanel.SetActive(true);
            SaveLoginType("tyAccount.vcode");
            accountPanel.GetComponent<LoginPanel>().OnVcodeBtnClick();
        }

        /// <summary>
        /// Same gate and flow as OnLeftLoginBtn, but for Global.loginTypeAuto.
        /// </summary>
        public void OnAutoLoginBtn() {
            if(privacyCheckBox){
                if ("tyAccount".Equals(Global.loginTypeAuto)) {
                    ShowAccountLogin();
                }
                else {
                    BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_AUTO
                    );
                    SaveLoginType(Global.loginTypeAuto);
                    Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeAuto);
                }
                StartCoroutine(HideLoginButtons());
            }else{
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }

        /// <summary>
        /// Opens the saved account list without checking the privacy checkbox.
        /// </summary>
        public void OnChoiceAccount() {
            accountPanel.SetActive(true);
            accountPanel.GetComponent<LoginPanel>().ShowAccountList();
        }

        /// <summary>
        /// Requests the server address and calls SceneLoading.LoadScene(null) at once.
        /// OnGetConnResponse later reloads 'login' on failure or connects on success.
        /// </summary>
        public void OnBtnPlay() {
            if(privacyCheckBox){
                 BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_PLAY);
                SDK.GetConn(OnGetConnResponse);
                SceneLoading.LoadScene(null);
            }else{
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }

        private void OnSDKLogout(object[] arr) {
            OnLogout();
        }

        /// <summary>
        /// Expects arr[0] to be a JObject carrying userId, jwttoken, userPwd, mobile, token and
        /// authorCode. mobile goes through TryParse, so a non-numeric value leaves Me.mobile at 0.
        /// Once the fields are stored, the connection request starts the server stage of login.
        /// </summary>
        private void OnSdkLoginSuccess(object[] arr) {
            BI.Inst.ReportBi(BI.EVT_LOGIN_SUCCESS);
            
            JObject data = (JObject)arr[0];
            Me.userId = (int)data["userId"];
            Global.jwttoken = (string)data["jwttoken"];
            Global.userPwd = (string)data["userPwd"];
            long.TryParse(data["mobile"].ToString(), out Me.mobile);
            Global.token = (string)data["token"];
            Global.authorCode = (string)data["authorCode"];
            
            var userList = data["userList"];
            // Replaced only when the response carries a list, so an earlier Global.userList
            // otherwise survives. StartView uses its count to decide whether otherBtn is shown.
            if (userList != null) {
                Global.userList = (JArray)userList;
            }

            //今日是否自动弹出关注
            SceneLobby.autoPlayedState = false;
            BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_PLAY);
            SDK.GetConn(OnGetConnResponse);
        }

        IEnumerator RequestATTPerm() {
            yield return new WaitForSeconds(1);
            Framework4Unity.Instance.sdkInterface.RequestATTPerm();
        }

        /// <summary>
        /// A cancelled SDK login falls back to CheckAutoLogin, which may start the same configured
        /// login type again.
        /// </summary>
        private void OnSdkLoginCancel(object[] arr) {
            CheckAutoLogin();
        }

        /// <summary>
        /// Reports the failure, then calls sdkExit with 'plugin' rather than returning to the
        /// buttons.
        /// </summary>
        private void OnSdkLoginFailed(object[] arr) {
            BI.Inst.ReportBi(BI.EVT_LOGIN_FAILED);
            Framework4Unity.Instance.sdkInterface.sdkExit("plugin");
        }
        /// <summary>
        /// Clears the session through Me.ForceLogout. Only when startView is assigned does it hide
        /// that view, then either retry CheckAutoLogin for the 'shanyan' and 'tyAccount' defaults
        /// or show the buttons without auto login.
        /// </summary>
        public void OnLogout() {
            
            Me.ForceLogout();
            if (startView != null) {
                startView.SetActive(false);

                if (Global.loginTypeAuto.Equals("shanyan") || Global.loginTypeAuto.Equals("tyAccount")) {
                    CheckAutoLogin();
                } else {
                    ShowLoginView(false);
                }
            }
        }

        public void OnCustomerClick()
        {
            Framework4Unity.Instance.sdkInterface.ShowElva("0",Me.vipLevel);
        }
        
        /// <summary>
        /// Switches to the start view with a placeholder label of user id, empty name and Lv1. It
        /// then fetches the profile from getUserInfo and fills in name and level. A profile whose
        /// result code is not 0 only shows a short tip, and the label keeps its placeholder.
        /// </summary>
        private void ShowStartView() {
            loginView.SetActive(false);
            startView.SetActive(true);
            accountPanel.SetActive(false);
            userText.text = string.Format("{0} ({1}) Lv{2}", Me.userId, "", 1);
            
            // SortedDictionary keeps the parameters in key order (clientId, time, token, userId)
            // before Utils.GetUrlParamsWithCode builds the query.
            var param = new SortedDictionary<string, string>();
            param.Add("clientId", Global.clientId);
            param.Add("userId", Me.userId.ToString());
            param.Add("time", Utils.GetTimeStamp().ToString());
            param.Add("token", Global.token);
            string urlParams = Utils.GetUrlParamsWithCode(param);
            Utils.HttpGet2(Utils.AdjustUrl(Global.srvUrl) + "fish3d/sales/getUserInfo?" + urlParams, 5000, (code, response) => {
                if (destroyed) {
                    return;
                }
                if (code == 0) {
                    var jjson = (JObject)JObject.Parse(response)["result"];
                    if (jjson != null && (int)jjson["code"] == 0) {
                        Me.name = (string)jjson["name"];
                        Me.level = (int)jjson["level"];
                        Me.createTime = (string)jjson["createTime"];
                        Me.vipLevel = (int)jjson["vipLevel"];
                        if (userText.gameObject != null)
                            userText.text = string.Format("{0} ({1}) Lv{2}", Me.userId, Me.name, Me.level);
                        // createTime must be a string DateTime.Parse accepts. Example: an account
                        // created 3 days and 5 hours ago gives ts.Days 3, which is under 7, so
                        // SetRangerAppLog(1) runs.
                        DateTime dt = DateTime.Parse(Me.createTime);
                        TimeSpan ts = DateTime.Now - dt;
                        int day = ts.Days;
                        if (day < 7) {
                            Debug.LogWarningFormat("create days {0}", day);
                            Framework4Unity.Instance.sdkInterface.SetRangerAppLog(1);
                        }
                    } else {
                        MessageTip.Inst.Show("获取用户信息失败，请稍后重试",2f);
                    }
                } else {
                    // -2 gets the server-maintenance message; any other non-zero code gets the
                    // network-error message.
                    if (code == -2) {
                        MessageBox.Inst.Show("服务器正在维护中，请稍后再试");
                    } else {
                        MessageBox.Inst.Show("网络异常，请稍后重试");    
                    }
                }

            });
            // Runs at once, independent of the profile request, and its callback ignores the
            // result.
            Res.SyncManifest(s => { });
        }

        /// <summary>
        /// Acts on Global.loginTypeAuto alone, not on saved prefs. 'tyAccount' opens password
        /// login; any other non-empty type is saved and passed to loginByType; a null or empty type
        /// only hides the buttons. Every branch hides the buttons for five seconds. Unlike
        /// LoadUserInfo, the 'tyAccount' test here is an exact match, not a prefix.
        /// </summary>
        private void CheckAutoLogin() {
            Debug.Log("LoginByType auto=" + Global.loginTypeAuto);
            if ("tyAccount".Equals(Global.loginTypeAuto)) {
                StartCoroutine(HideLoginButtons());
                ShowPasswordLogin();
            } else if (Global.loginTypeAuto != null && Global.loginTypeAuto.Length > 0) {
                StartCoroutine(HideLoginButtons());
                SaveLoginType(Global.loginTypeAuto);
                BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_AUTO
                );
                Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeAuto);
            } else {
                StartCoroutine(HideLoginButtons());
            }
        }

        /// <summary>
        /// With autoLogin true, the freshly shown buttons are hidden again by CheckAutoLogin for
        /// five seconds.
        /// </summary>
        private void ShowLoginView(bool autoLogin) {
            Debug.LogWarningFormat("ShowLoginView {0}", autoLogin);
            loginButtons.ShowLoginButtons();
            loginView.SetActive(true);
            startView.SetActive(false);

            if (autoLogin) {
                CheckAutoLogin();
            }
        }

        /// <summary>
        /// Handles the SDK.GetConn result. A non-zero code reports the failure, shows a dialog
        /// whose callbacks reload 'login', and also reloads 'login' at once. A zero code with a
        /// body code other than 0 shows a server message or a default one; that dialog's second
        /// callback also logs out. A body code of 0 connects NetMonitor to the returned ip and port
        /// and submits the push token, and the outcome then arrives as socket_connect_success or
        /// socket_connect_failed.
        /// </summary>
        private void OnGetConnResponse(int code, string json) {
            if (code != 0) {
                BI.Inst.ReportBi(BI.EVT_LOGIN_GET_CONN_FAILED);
                MessageBox.Inst.ShowWithDestroy(() => { SceneLoading.LoadScene("login"); }, "网络连接失败，请稍后重试",
                    () => { SceneLoading.LoadScene("login"); });
                Debug.Log("get conn error");
                SceneLoading.LoadScene("login");
            } else {
                BI.Inst.ReportBi(BI.EVT_LOGIN_GET_CONN_SUCCESS);
                JObject data = JObject.Parse(json);
                // A missing code counts as failure. result is checked before error, so when both
                // exist only result.Exception can supply the message.
                if (data["code"] == null || (int)data["code"] != 0) {
                    string errorMsg = "网络连接失败，请重新登录";
                    if (data["result"] != null) {
                        JObject result = (JObject)data["result"];
                        if (result["Exception"] != null) {
                            errorMsg = (string)result["Exception"];
                        }
                    } else if (data["error"] != null) {
                        JObject error = (JObject)data["error"];
                        if (error["info"] != null) {
                            errorMsg = (string)error["info"];
                        }
                    }

                    MessageBox.Inst.ShowWithDestroy(() => {    SceneLoading.LoadScene("login"); }, errorMsg, () => {
                     OnLogout();   SceneLoading.LoadScene("login"); });
                } else {
                    string ip = (string)data["ip"];
                    int port = (int)data["port"];
                    BI.Inst.ReportBi(BI.EVT_LOGIN_GET_SERVER);
                    NetMonitor.Inst.Connect(ip, port);
                    Framework4Unity.Instance.sdkInterface.submitPushToken();
                }
            }
        }

        private void OnEvtConnectSuccess(object[] arr) {
            BI.Inst.ReportBi(BI.EVT_LOGIN_CONNECT_TCP_SUCCESS);
        }

        /// <summary>
        /// A failed TCP connection sends the player back to a fresh login scene.
        /// </summary>
        private void OnEvtConnectFailed(object[] arr) {
            BI.Inst.ReportBi(BI.EVT_LOGIN_CONNECT_TCP_FAILED);
            SceneLoading.LoadScene("login");
        }

        /// <summary>
        /// Releases Game before leaving. Me.exp 0 loads 'lobby' with one argument; any other value
        /// passes 'lobby' as a second argument as well.
        /// </summary>
        private void OnEvtLoginFinish(object[] arr) {
            BI.Inst.ReportBi(BI.EVT_LOGIN_GATE_LOGIN_FINISH);
            
            Game.Release();
            Debug.LogWarningFormat("Login finish exp={0}", Me.exp);
            if (Me.exp == 0) {
                SceneLoading.LoadScene("lobby");
            } else {
                SceneLoading.LoadScene("lobby", "lobby");
            }
        }

        /// <summary>
        /// Starts the shanyan login, hiding the account panel first, only if userAgreePrivacy is 1.
        /// Since GetInt defaults to 0, the event is ignored before any agreement is saved.
        /// </summary>
        private void OnShanyanPregetComplete(object[] parms) {
            if (PlayerPrefs.GetInt("userAgreePrivacy") == 1) {
                BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_AUTO
                );
                accountPanel.SetActive(false);
                Framework4Unity.Instance.sdkInterface.loginByType("shanyan");
            }
        }

        private void OnShanyanShowCode(object[] parms) {
            ShowCodeLogin();
        }

        /// <summary>
        /// Falls back to guest login. Saving 'tyGuest' lets LoadUserInfo reuse it, since 'tyGuest'
        /// is on its token-login list.
        /// </summary>
        private void OnShanyanShowFast(object[] parms) {
            SaveLoginType("tyGuest");
            BI.Inst.ReportBi(BI.UI_LOGIN_CLICK_AUTO
            );
            Framework4Unity.Instance.sdkInterface.loginByType("tyGuest");
        }

        /// <summary>
        /// Each explicit choice of login type re-enables auto login by resetting disable_auto_login
        /// to 0. Save writes the prefs out immediately instead of waiting for a normal quit.
        /// </summary>
        private void SaveLoginType(string loginType) {
            PlayerPrefs.SetString("last_login_type", loginType);
            PlayerPrefs.SetInt("disable_auto_login", 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A cancelled shanyan login falls back to the configured automatic login.
        /// </summary>
        private void OnShanyanLoginCancel(object[] parms) {
            CheckAutoLogin();
        }

        /// <summary>
        /// Opens the account panel in the mode matching the saved login type.
        /// </summary>
        private void OnShanyanShowFailed(object[] parms) {
            ShowAccountLogin();
        }

        /// <summary>
        /// Always opens password login, whatever type was saved.
        /// </summary>
        private void OnShanyanLoginFailed(object[] parms) {
            ShowPasswordLogin();
        }

        /// <summary>
        /// The first callback quits the app; the second returns to the button view without auto
        /// login.
        /// </summary>
        public void OnDisagreeBtnClick() {
            MessageBox.Inst.Show(() => {
                ExitGame();
            }, () => {
                ShowLoginView(false);
            },Config.Str("string_shifoutuichuyouxi"));
        }
        
        /// <summary>
        /// Records agreement together with the version CheckPrivacy stored, then hides the dialog.
        /// If a user id is already set it shows the start view; otherwise LoadUserInfo chooses a
        /// login route.
        /// </summary>
        public void OnAgreeBtnClick() {
            PlayerPrefs.SetInt("userAgreePrivacy", 1);
            PlayerPrefs.SetString("privacy_version", privacy_version);
            PlayerPrefs.Save();
            
            privacytipView.SetActive(false);
            
            if (Me.userId > 0) {
                ShowStartView();
            } else {
                LoadUserInfo();
            }
        }
        
        public void ExitGame() {
            Application.Quit();
        }
        
        //用户协议
        public void OnUserProtocolBtnClick () {
            UIPopup.Load("ui_login","user_protocol",false);
        }
        //隐私政策
        public void OnPrivacyBtnClick () {
            UIPopup.Load("ui_login","privacy",false);
        }

        // 点击选中按钮
        public void OnPrivateCheckBoxClick() {
            privacyCheckBox = !privacyCheckBox;
        }

        
        #region 防沉迷
          
        /// <summary>
        /// args[0] must be a JObject that MsgCheckIdentify can read. nextCheckTime is stored both
        /// as an interval and as a deadline in seconds since startup. Example: Time.time 120.7
        /// truncates to 120, and with an interval of 300 Global.nextCheckTime becomes 420.
        /// </summary>
        private void OnSDKCheckUserIdentifySucess(params object[] args) {
            MsgCheckIdentify msg = new MsgCheckIdentify((JObject) args[0]);
            Global.verified = msg.verified;
            Global.nextCheckTime = (int) Time.time + msg.nextCheckTime;
            Global.checkInterval = msg.nextCheckTime;
            Me.authenAge = msg.age;
            Me.authenLimit = msg.charge_limited_code;
            Certificate.inst.SetLoginCertificationData(msg.remaining_time, msg.verified,
                msg.login_limited_code);
        }

        /// <summary>
        /// Static, and reads only Me.authenLimit. Values 30003 and 30004/30005 load the
        /// authentication popup with two different tip texts; every other value shows a configured
        /// message box instead. The tips are set only if the popup loads.
        /// </summary>
        public static void ShowAuthenLimitView() {
            if (Me.authenLimit == 30003) {
                string s1 = "根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，对未完成实名认证的用户停止提供游戏服务，进行实名认证后即可正常游戏";
                var au = UIPopup.Load<Authentication>("ui_login", "authentication", false);
                if (au != null) {
                    au.tips = s1;
                }
            } else if (Me.authenLimit == 30004 || Me.authenLimit == 30005) {
                string s2 = "您近日游戏已达上限，根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，我们将我无法继续为您提供游戏服务";
                var au = UIPopup.Load<Authentication>("ui_login", "authentication", false);
                if (au != null) {
                    au.tips = s2;
                }
            } else {
                MessageBox.Inst.Show(Config.Str("string_fuwuqiweihudduanlkailianjie"));
            }
        }
        #endregion
    }
}
