/*
 * Real-name verification window that steps the user through panels: an intro tip, phone-code
 * binding and ID-card entry. Buttons check input locally and then pass requests to the SDK
 * interface. Results come back as the bind_sns_id_succ and do_useridentify_success events, which
 * switch to the card panel or finish verification. Listeners are added in OnEnable and removed in
 * OnDisable, so the window only reacts while it is active.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class Authentication : WindowBase
    {
        public Text tips_text;
        public GameObject tips_panel;
        public GameObject vcode_panel;
        public GameObject card_panel;
        public GameObject ok_panel;

        public InputField mobileIF;
        public InputField vcode;
        public InputField user_name;
        public InputField icard;

        public GameObject closeBtn;
            
        public string tips
        {
            set
            {
                tips_text.text = value;
            }
        }

        // Use this for initialization
        void Start()
        {       
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnEnable()
        {
            EventCenter.Listen("bind_sns_id_succ", OnSdkBindSnidSuccess);
            EventCenter.Listen("do_useridentify_success", OnSdkDoUserIdentifySuccess);
            // In the login scene the flow starts at the tip panel; in any other scene it opens
            // straight at the ID-card panel, with the close button hidden.
            if (Global.currentScene == "login")
            {
                tips_panel.SetActive(true);
                vcode_panel.SetActive(false);
                card_panel.SetActive(false);
                ok_panel.SetActive(false);
            }
            else
            {//该步骤应该不会来
                closeBtn.SetActive(false);
                tips_panel.SetActive(false);
                vcode_panel.SetActive(false);
                card_panel.SetActive(true);
                ok_panel.SetActive(false);
            }
        }

        private void OnDisable()
        {
            EventCenter.Ignore("bind_sns_id_succ", OnSdkBindSnidSuccess);
            EventCenter.Ignore("do_useridentify_success", OnSdkDoUserIdentifySuccess);
        }

        public void OnCloseBtn()
        {
            gameObject.SetActive(false);
            // While authenLimit is still positive, closing the window also drops the network
            // connection and sends the user back to the login scene.
            if (Me.authenLimit > 0)
            {
                NetMonitor.Inst.Close();
                SceneLoading.LoadScene("login");
            }
        }

        /// <summary>
        /// V2旧方式
        /// </summary>
        public void OnGoBtn()
        {
            // The talnotia provider is handled inside this window through the card panel; any
            // other provider name is passed to the SDK so it can show its own view.
            if (Global.realNameSdk.Equals("talnotia"))
            {
                tips_panel.SetActive(false);
                vcode_panel.SetActive(false);
                card_panel.SetActive(true);
                ok_panel.SetActive(false);
            }
            else
            {
                Framework4Unity.Instance.sdkInterface.showSDKAuthView(Global.realNameSdk);
            }
        }

        /// <summary>
        /// V2获取验证码
        /// </summary>
        public void OnSendVcodeBtn()
        {
            if (!Utils.CheckPhoneNumberFormat(mobileIF.text))
            {
                MessageTip.Inst.Show("手机号验证码错误", 2f);
                return;
            }
            // The callback is empty, so nothing in this window changes after the code is
            // requested.
            Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(mobileIF.text, () => 
            {
                
            });
        }

        /// <summary>
        /// V2绑定账号、手机、验证码
        /// </summary>
        public void OnBindUserBtn()
        {
            if (!Utils.CheckPhoneNumberFormat(mobileIF.text) || !Utils.CheckVerificationCodeFormat(vcode.text))
            {
                MessageTip.Inst.Show("手机号验证码错误", 2f);
                return;
            }
            // Binds the phone and code to the current user id; on success the bind_sns_id_succ
            // event switches the window to the card panel.
            Framework4Unity.Instance.sdkInterface.binbSnid(mobileIF.text, vcode.text, Me.userId.ToString());
        }

        public void OnSdkBindSnidSuccess(object[] arr)
        {
            tips_panel.SetActive(false);
            vcode_panel.SetActive(false);
            card_panel.SetActive(true);
            ok_panel.SetActive(false);
        }

        public void OnUserIdentify()
        {
            // Input is accepted if it passes either the 15-character or the 18-character ID check.
            if (!Utils.CheckIDCard15(icard.text) && !Utils.CheckIDCard18(icard.text))
            {
                MessageBox.Inst.Show("身份证格式错误,请检查您的输入！");
                return;
            }
            Framework4Unity.Instance.sdkInterface.DoUserIdentify(user_name.text, icard.text);
        }

        public void OnSdkDoUserIdentifySuccess(object[] arr)
        {
            MessageBox.Inst.Show("恭喜您实名认证通过，奖励已发送至您的邮箱，请注意查收！");
            Me.authenLimit = 0;
            gameObject.SetActive(false);
            if (Me.authenLimit > 0)
            {
                NetMonitor.Inst.Close();
                SceneLoading.LoadScene("login");
            }
        }
    }
}
