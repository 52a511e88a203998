/*
 * Entry view for SHANYAN login. Clicking hides the view and asks the SDK for that login, and a
 * "shanyan_show_failed" event brings the view back. The listener is registered in Start and
 * removed in OnDestroy.
 */
using Fish;
using UnityEngine;

public class LoginByShanyan : MonoBehaviour
{
    public GameObject backBtn;

    /// <summary>
    /// Counts failure events since Start and is never reset afterwards.
    /// </summary>
    int retryCount;


    // Use this for initialization
    void Start()
    {
        retryCount = 0;
        EventCenter.Listen("shanyan_show_failed", OnShowShanyanFailed);
    }

    private void OnDestroy()
    {
        EventCenter.Ignore("shanyan_show_failed", OnShowShanyanFailed);
    }

    void OnEnable()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        gameObject.RunAction(GAction.Sequence(
            GAction.ScaleTo(0.13333334f, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
            GAction.ScaleTo(0.16666667f, 1,1,1).Ease(EaseType.QuadIn)
            ));
    }

    void OnShowShanyanFailed(params object[] parms)
    {
        retryCount++;
        gameObject.SetActive(true);
        // The first failure only reshows the view; from the second on, a tip is shown as well.
        if (retryCount>1)
        {
            MessageTip.Inst.Show("未获取到本机号码，请重试或选择其他方式登录", 2f);
        }
    }

    public void OnClickShanyan()
    {
        gameObject.SetActive(false);
        //弹出闪验
        Framework4Unity.Instance.sdkInterface.loginByType("shanyan");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
