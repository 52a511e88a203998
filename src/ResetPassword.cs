/*
 * Password reset view: the player enters a phone number, a new password and an SMS code, and the
 * SDK performs the reset. OnSendVcode requests the code only after both the password and the
 * number pass their checks, then starts a 60-second cooldown that Update counts down.
 * OnClickLoginBtn checks only the password before calling sdkResetPassword. LoginPanel calls
 * clearText before enabling the view, so OnEnable empties the inputs.
 */
using System.Text.RegularExpressions;
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class ResetPassword : MonoBehaviour
{
    public Text mobile;
    public Text new_passwd;
    public InputField new_passwdIF;
    public Text vcode;
    public InputField vcodeIF;
    public Button sendBtn;
    public Button loginBtn;
    public float cdExpireTime = 0.0f;
    public Button sendDisableBtn;
    public Text sendDisableTxt;
    /// <summary>
    /// Set to "clear" by clearText and never reset, so after the first call every enable clears the
    /// inputs.
    /// </summary>
    string clearFlags;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!sendBtn.interactable)
        {
            // Truncated seconds: the label shows 59 down to 1, then the send button returns.
            int second = (int)(cdExpireTime - Time.time);
            if (second > 0)
            {
                sendDisableTxt.text = string.Format("{0}秒", second);

            }
            else
            {
                sendBtn.interactable = true;
                sendBtn.gameObject.SetActive(true);
                sendDisableBtn.gameObject.SetActive(false);
            }
        }
    }
    void OnEnable()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        gameObject.RunAction(GAction.Sequence(
            GAction.ScaleTo(0.13333334f, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
            GAction.ScaleTo(0.16666667f, 1f, 1f, 1f).Ease(EaseType.QuadIn)
            ));
        // The clearing runs in the same OnEnable call, right after the pop-in animation starts.
        if (clearFlags == "clear")
        {
            new_passwdIF.text = "";
            vcodeIF.text = "";
        }
    }

    public void OnSendVcode()
    {
        // The password is checked first; if both inputs are wrong, only the password message
        // appears.
        if (!passwd_check() || !mobile_check())
        {
            return;
        }

        Framework4Unity.Instance.sdkInterface.getLoginVerifyCode(mobile.text, delegate ()
        {
            // The cooldown starts when the SDK invokes the callback, not at the click.
            cdExpireTime = Time.time + 60f;
            sendBtn.interactable = false;
            sendBtn.gameObject.SetActive(false);
            sendDisableBtn.gameObject.SetActive(true);
        });
    }

    public void OnClickLoginBtn()
    {
        if (!passwd_check())
        {
            return;
        }
        // The new password is read from the input field, while mobile and vcode are read from Text
        // components.
        Framework4Unity.Instance.sdkInterface.sdkResetPassword(mobile.text, new_passwdIF.text, vcode.text);
    }

    public void clearText()
    {
        clearFlags = "clear";
    }

    public void OnPasswdEndEdit()
    {
        passwd_check();
    }

    public void OnMobileEndEdit()
    {
        mobile_check();
    }

    bool passwd_check()
    {
        string pattern = @"
            (?=.*[0-9])                     #必须包含数字
            (?=.*[a-zA-Z])                  #必须包含小写或大写字母
            .{6,20}                         #至少8个字符，最多30个字符
            ";
        // The pattern has no anchors, so any text of six or more characters that contains a digit
        // and a letter matches, e.g. "abc123".
        Regex reg = new Regex(pattern, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);

        if (!reg.IsMatch(new_passwdIF.text))
        {
            MessageBox.Inst.Show("新密码必须包含字母和数字，6-20字符");
            return false;
        }
        return true;
    }

    bool mobile_check()
    {
        if (!Regex.IsMatch(mobile.text, @"^[1]+\d{10}"))
        {
            MessageBox.Inst.Show("手机号码格式不正确");
            return false;
        }
        return true;
    }
}
