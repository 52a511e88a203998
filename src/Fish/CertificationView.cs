/*
 * Listens for certification events and the SDK identity-check result. It keeps at most one in-game
 * Certification popup at a time. The identity check stores verification, age and limit data in
 * globals and passes the remaining time to Certificate.inst. Open requests either load the in-game
 * form or pass the request to the SDK's own view, depending on Global.realNameSdk. Tip requests
 * load a CertificationTip on one of its panels.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Color = UnityEngine.Color;

namespace Fish
{
    // 游戏内实名认证
    public class CertificationView : MonoBehaviour
    {
        /// <summary>
        /// Holds the open form. Staying non-null blocks a second load until OnEvtCloseCertification
        /// clears it.
        /// </summary>
        private Certification certView;
        private void OnEnable()
        {
            EventCenter.Listen("certification_tip", OnEvtCertificationTip);
            EventCenter.Listen("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Listen("certification_open", OnEvtOpenCertification);
            EventCenter.Listen("certification_close", OnEvtCloseCertification);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("certification_tip", OnEvtCertificationTip);
            EventCenter.Ignore("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Ignore("certification_open", OnEvtOpenCertification);
            EventCenter.Ignore("certification_close", OnEvtCloseCertification);
        }

        private void OnSDKCheckUserIdentifySucess(params object[] args)
        {
            // args[0] must be a JObject, because the cast throws on anything else.
            MsgCheckIdentify msg = new MsgCheckIdentify((JObject)args[0]);
            Global.verified = msg.verified;
            Me.authenAge = msg.age;
            // 权限判断
            if (msg.login_limited_code == 30004 || msg.login_limited_code == 30005)
            {
                CertificationTip certTip = UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1", false);
                if (certTip != null)
                {
                    // Login limit codes 30004 and 30005 show the adult-limit panel, which has no
                    // back-key exit.
                    certTip.ShowAdultLimit();
                }
            }
            Global.verified = msg.verified;
            // Time.time is in seconds, so the next check is due msg.nextCheckTime seconds from
            // now, truncated to whole seconds.
            Global.nextCheckTime = (int)Time.time + msg.nextCheckTime;
            Global.checkInterval = msg.nextCheckTime;
            Me.authenLimit = msg.charge_limited_code;
            // 获取游戏中剩余时间
            Certificate.inst.SetCertificationData(msg.remaining_time, msg.verified, msg.login_limited_code);
        }

        public void OnEvtCertificationTip(params object[] arr)
        {
            // Code 1 shows the login panel, 2 the recharge panel and 3 the adult panel. Any other
            // code is ignored.
            switch ((int)arr[0])
            {
                case 1:
                    UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1", false).ShowLoginLimit();
                    return;
                case 2:
                    UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1", false).ShowRechargeLimit();
                    return;
                case 3:
                    UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1", false).ShowAdultLimit();
                    return;
                default:
                    return;
            }
        }

        public void OnEvtOpenCertification(params object[] arr)
        {
            // arr[0] must be a boxed int, as sent by Certification, CertificationButton and the
            // tip. The value is the step type passed to ShowCertification.
            int type = (int)arr[0];
            if (Global.realNameSdk.Equals("talnotia"))
            {
                // While a form is already open, further open requests do nothing, so a different
                // type is not applied to the open form.
                if (certView == null)
                {
                    certView = UIPopup.Load<Certification>("ui_certification", "certification", false);
                    if (certView != null)
                    {
                        certView.ShowCertification(type);
                    }
                }
            }
            else
            {
                // Every other realNameSdk value hands the request to the SDK's own view and loads
                // no in-game form.
                Framework4Unity.Instance.sdkInterface.showSDKAuthView(Global.realNameSdk);
            }
        }

        public void OnEvtCloseCertification(params object[] arr)
        {
            if (certView != null)
            {
                // Destroying the form runs its OnDisable, and clearing the reference lets the next
                // open request load a fresh popup.
                Destroy(certView.gameObject);
                certView = null;
            }
        }
    }
}
