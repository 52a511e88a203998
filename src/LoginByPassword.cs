/*
 * Password login view. It pops in when enabled and sends the phone number and password to the SDK.
 * The back button is offered only when SHANYAN is one of the configured login types.
 */
using System.Text.RegularExpressions;
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class LoginByPassword : MonoBehaviour
{
    public GameObject backBtn;
    public Text mobile;
    public InputField password;

    void OnEnable()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        gameObject.RunAction(GAction.Sequence(
            GAction.ScaleTo(0.13333334f, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
            GAction.ScaleTo(0.16666667f, 1f, 1f, 1f).Ease(EaseType.QuadIn)
            ));
    }

    // Use this for initialization
    void Start()
    {
        // Shown when any of the three configured login slots is SHANYAN, so there is a SHANYAN
        // view to go back to.
        if (Global.loginTypeAuto == LoginType.SHANYAN ||
            Global.loginTypeLeft == LoginType.SHANYAN ||
            Global.loginTypeRight == LoginType.SHANYAN)
        {
            backBtn.SetActive(true);
        }
        else
        {
            backBtn.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickLogin()
    {
        BI.Inst.ReportBi(120011);
        // The phone number is not validated here; mobile_check is a separate hook that only shows
        // a message.
        Framework4Unity.Instance.sdkInterface.sdkLoginWithPassword(mobile.text, password.text, "");
    }

    public void mobile_check()
    {
        if (!Regex.IsMatch(mobile.text, @"^[1]+\d{10}"))
        {
            MessageBox.Inst.Show("手机号码格式不正确");
        }
    }
}
