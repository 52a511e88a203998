/*
 * Hides the login buttons the device cannot use and centres the remaining ones in a row. The
 * hiding must happen before the count, because only active entries of loginTypes are laid out.
 */
using Fish;
using UnityEngine;

public class LoginTypes : MonoBehaviour
{
    public GameObject appleLogin;
    public GameObject wechatLogin;
    public GameObject[] loginTypes;

    void Start()
    {
        if (appleLogin != null && !Framework4Unity.Instance.sdkInterface.CanAppleLogin())
        {
            appleLogin.SetActive(false);
        }
        if (wechatLogin != null && !Framework4Unity.Instance.sdkInterface.isWXAppInstalled())
        {
            wechatLogin.SetActive(false);
        }

        int cnt = 0;
        foreach (var go in loginTypes)
        {
            if (go.active)
            {
                cnt++;
            }
        }
        // Buttons are 154 units apart; e.g. three active buttons get x = -154, 0, 154, and two get
        // -77, 77.
        int step = 154;
        int middle = (cnt - 1) * step;
        int index = 0;
        foreach (var go in loginTypes)
        {
            if (go.active)
            {
                RectTransform rt = go.GetComponent<RectTransform>();
                // Only x changes; each button keeps its own y.
                rt.anchoredPosition = new Vector2(-middle / 2 + index * step, rt.anchoredPosition.y);
                index++;
            }
        }
    }

    void Update()
    {

    }
}
