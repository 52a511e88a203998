/*
 * One row in the account choice list. It holds an account's id and token, shows a selection
 * highlight, and fetches the display name and level from the server. SetData first shows a
 * placeholder with an empty name and level 1, then replaces it when the HTTP response arrives.
 */
using System.Collections.Generic;
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceAccountItem : MonoBehaviour
{
    public Image selectedImg;
    public Text userTxt;
    public int userId;
    public string token;
    private bool state;
    /// <summary>
    /// Setting this also shows or hides selectedImg, so the highlight always follows the stored
    /// state.
    /// </summary>
    public bool selected
    {
        get
        {
            return state;
        }
        set
        { 
            selectedImg.gameObject.SetActive(value);
            state = value;
        }
    }

    public void SetData(Newtonsoft.Json.Linq.JObject data)
    {
        if (data == null)
        {
            // Null hides the row; the previous id and token stay in the fields.
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        userId = (int)data["id"];
        token = (string)data["token"];
        userTxt.text = string.Format("{0} ({1}) Lv{2}", userId, "", 1);
        // SortedDictionary keeps the parameters in key order when Utils.GetUrlParamsWithCode turns
        // them into the query string.
        SortedDictionary<string, string> requireParamMap = new SortedDictionary<string, string>();
        requireParamMap.Add("clientId", Global.clientId);
        requireParamMap.Add("userId", userId.ToString());
        requireParamMap.Add("time", Utils.GetTimeStamp().ToString());
        // This sends Global.token, not the account's own token read above.
        requireParamMap.Add("token", Global.token);
        string urlParams = Utils.GetUrlParamsWithCode(requireParamMap);
        Utils.HttpGet(Utils.AdjustUrl(Global.srvUrl) + "fish3d/sales/getUserInfo?" + urlParams, 5000, (int code, string response) =>
        {
            // A nonzero code here means the request itself failed. A zero code with a nonzero
            // result code means the server refused. Each case shows its own tip.
            if (code == 0)
            {
                var obj = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JObject.Parse(response)["result"];
                if (obj != null && (int)obj["code"] == 0)
                {
                    string name = (string)obj["name"];
                    int level = (int)obj["level"];

                    userTxt.text = string.Format("{0} ({1}) Lv{2}", userId, name, level);
                }
                else
                {
                    MessageTip.Inst.Show("获取用户信息失败", 2f);
                }
            }
            else
            {
                MessageTip.Inst.Show("网络异常，请稍后重试", 2f);
            }
        });
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
