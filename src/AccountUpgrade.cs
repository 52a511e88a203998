/*
 * Binds a phone number to the current user's ID. The player asks for a verification code, which
 * starts a 60-second cooldown on the send button that Update counts down. The player then confirms
 * with the number and the code. When the SDK calls back, the number is stored in Me.mobile and the
 * window destroys itself. Each click checks its inputs first, and on a failed check it shows a
 * message box instead of calling the SDK.
 */
using System.Text.RegularExpressions;
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class AccountUpgrade : MonoBehaviour
{
    public Text tips;
    public InputField mobileIF;
    public InputField passwdIF;
    public InputField vcode;
    public Button btnSend;
    public Text sendDisableTxt;
    public Button btnSendDisable;
    public Button btnOk;
    public Button btnClose;
    /// <summary>
    /// Time.time at which the send button becomes usable again; it is read only while btnSend is
    /// not interactable.
    /// </summary>
    float cdExpireTime;


    // Use this for initialization
    void Start()
    {
        tips.text = "您正在绑定用户ID: " + Me.userId.ToString();
    }


    // Update is called once per frame
    void Update()
    {
        if (!btnSend.interactable)
        {
            // The remaining seconds are truncated, so a cooldown set 60 s ahead shows 59 on the
            // next frame and the button comes back once less than one second remains.
            int second = (int)(cdExpireTime - Time.time);
            if (second > 0)
            {
                sendDisableTxt.text = string.Format("{0}秒", second);

            }
            else
            {
                btnSend.interactable = true;
                btnSend.gameObject.SetActive(true);
                btnSendDisable.gameObject.SetActive(false);
            }
        }
    }

    public void OnClickSendBtn()
    {
        if (mobile_check())
        {
            Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(mobileIF.text, delegate ()
            {
                // The cooldown starts only when the SDK invokes this callback, not at the click.
                cdExpireTime = Time.time + 60f;
                btnSend.interactable = false;
                btnSend.gameObject.SetActive(false);
                btnSendDisable.gameObject.SetActive(true);
            });
        }
    }

    public void OnClickOkBtn()
    {
        if (mobile_check() && vcode_check())
        {
            Framework4Unity.Instance.sdkInterface.bindMobile(mobileIF.text, vcode.text, Me.userId.ToString(), delegate ()
            {
                // TryParse leaves Me.mobile at 0 if the text is not a valid long.
                long.TryParse(mobileIF.text, out Me.mobile);
                MessageTip.Inst.Show("升级账号成功", 2f);
                Destroy(gameObject);
            });
        }
    }


    public void OnClickCloseBtn()
    {
        Destroy(gameObject);
    }

    public void OnPasswdEndEdit()
    {
    }

    public void OnMobileEndEdit()
    {
        mobile_check();
    }


    bool vcode_check()
    {
        string pattern = @"
            (?=.*[0-9])                     #必须包含数字
            .{6}                         #6个字符
            ";
        // The pattern has no anchors, so any text with at least six characters and a digit
        // somewhere matches, e.g. "12345a" or "a1bcdef".
        Regex reg = new Regex(pattern, RegexOptions.IgnorePatternWhitespace);

        if (!reg.IsMatch(vcode.text))
        {
            MessageBox.Inst.Show("验证码输入错误");
            return false;
        }
        return true;
    }


    bool mobile_check()
    {
        // Requires a leading run of '1' characters followed by ten digits; e.g. "13800138000"
        // matches as '1' plus "3800138000".
        if (!Regex.IsMatch(mobileIF.text, @"^[1]+\d{10}"))
        {
            MessageBox.Inst.Show("手机号码格式不正确");
            return false;
        }
        return true;
    }
}
