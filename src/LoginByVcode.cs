/*
 * SMS code login view. OnSendVcode and OnV5SendVcode request a code through two different SDK
 * calls and start a 60-second cooldown, which Update counts down on the disabled send button.
 * OnClickLoginBtn sends the phone number and entered code to the SDK. Phone numbers are checked
 * with the same leading-1-plus-ten-digits pattern used across the login views.
 */
using System.Text.RegularExpressions;
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class LoginByVcode : MonoBehaviour
{
    public Text mobile;
    public Text vcode;
    public Button sendBtn;
    public Button sendDisableBtn;
    public Text sendDisableTxt;
    /// <summary>
    /// Time.time when the send button unlocks; it is read only while sendBtn is not interactable.
    /// </summary>
    public float cdExpireTime=0.0f;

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

    }

    // Update is called once per frame
    void Update()
    {
        // Unity's overloaded null check also treats a destroyed button as missing.
        if (sendBtn && !sendBtn.interactable)
        {
            // Truncated, so the label counts 59 down to 1 and the button returns once less than a
            // second remains.
            int second = (int)(cdExpireTime - Time.time);
            if (second > 0)
            {
                sendDisableTxt.text = string.Format("{0}秒", second);

            }
            else
            {
                sendBtn.interactable = true;
                // Restores the disabled button's label to its normal text for the next cooldown.
                sendDisableTxt.text = "获取验证码";
                sendDisableBtn.gameObject.SetActive(false);
                sendBtn.gameObject.SetActive(true);
            }
        }
    }

    public void OnSendVcode()
    {
        if (!Regex.IsMatch(mobile.text, @"^[1]+\d{10}"))
        {
            MessageBox.Inst.Show("手机号码格式不正确");
            return;
        }
        Framework4Unity.Instance.sdkInterface.getLoginVerifyCode(mobile.text, delegate ()
        {
            // The cooldown starts only when the SDK invokes the callback.
            cdExpireTime = Time.time + 60f;
            sendBtn.interactable = false;
            sendBtn.gameObject.SetActive(false);
            sendDisableBtn.gameObject.SetActive(true);
        });
    }

    public void OnV5SendVcode()
    {
        // Unlike OnSendVcode, this does not validate the number before the request.
        Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(mobile.text, delegate
        {
            cdExpireTime = Time.time + 60f;
            sendBtn.interactable = false;
            sendBtn.gameObject.SetActive(false);
            sendDisableBtn.gameObject.SetActive(true);
        });
    }

    public void OnClickLoginBtn()
    {
        // The event is reported before validation, so attempts with invalid numbers are counted
        // too.
        BI.Inst.ReportBi(120011);
        if (!Regex.IsMatch(mobile.text, @"^[1]+\d{10}"))
        {
            MessageBox.Inst.Show("手机号码格式不正确");
            return;
        }
        // The code itself is not checked here.
        Framework4Unity.Instance.sdkInterface.sdkLoginWithCode(mobile.text, vcode.text);
    }

    public void mobile_check()
    {
        if (!Regex.IsMatch(mobile.text, @"^[1]+\d{10}"))
        {
            MessageBox.Inst.Show("手机号码格式不正确");
        }
    }
}
