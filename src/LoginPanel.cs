/*
 * Login window that switches between five sub-views and starts third-party or guest logins. Each
 * Show or click handler activates at most one of shanyanView, accountView, vcodeView, choiceView
 * and resetpasswdView and hides the others, so only one form is visible at a time. The platform
 * buttons report BI event 120011 and then pass a channel name to the SDK.
 */
using UnityEngine;
using Fish;

public class LoginPanel : MonoBehaviour
{
    public GameObject shanyanView;
    public GameObject accountView;
    public GameObject vcodeView;
    public GameObject choiceView;
    public GameObject resetpasswdView;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides all five sub-views and shows nothing else.
    /// </summary>
    public void ShowUserPrivacy()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    /// <summary>
    /// Same effect as OnPasswordBtnClick.
    /// </summary>
    public void ShowPasswordLogin()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(true);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void ShowAccountList()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(true);
        resetpasswdView.SetActive(false);
    }

    public void OnCloseBtn()
    {
        // Hides the window without raising an event; OnLoginCancel also notifies listeners.
        gameObject.SetActive(false);
    }

    public void OnLoginCancel()
    {
        gameObject.SetActive(false);
        // Listeners on "login_cancel_ret" receive the cancel message as their argument.
        EventCenter.Trigger("login_cancel_ret", "取消登录");
    }

    public void OnVcodeBtnClick()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(false);
        vcodeView.SetActive(true);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void OnPasswordBtnClick()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(true);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void ShowShanyanView()
    {
        shanyanView.SetActive(true);
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void OnAppleBtnClick()
    {
        BI.Inst.ReportBi(120011);
        Framework4Unity.Instance.sdkInterface.loginByType("apple");
    }
    public void OnWechatBtnClick()
    {
        BI.Inst.ReportBi(120011);
        Framework4Unity.Instance.sdkInterface.loginByType("weixin");
    }
    public void OnGuestBtnClick()
    {
        BI.Inst.ReportBi(120011);
        Framework4Unity.Instance.sdkInterface.loginByType("tyGuest");
    }

    /// <summary>
    /// Unlike the other switches, this one leaves shanyanView as it is.
    /// </summary>
    public void OnResetPasswordBtnClick()
    {
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        // The flag must be set before SetActive(true), because ResetPassword clears its fields in
        // OnEnable.
        resetpasswdView.GetComponent<ResetPassword>().clearText();
        resetpasswdView.SetActive(true);
    }
}
