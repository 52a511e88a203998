/*
 * Lists up to five saved accounts from Global.userList as selectable items and logs in with the
 * chosen one's token. OnEnable fills the slots and preselects the first. OnClickChoice keeps one
 * item selected, like a radio group. OnConfirm passes the selected item's token to the SDK.
 */
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ChoiceAccount : MonoBehaviour
{
    public ChoiceAccountItem[] userList;

    void OnEnable()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        // Pop-in animation: from 0.2 scale up to 1.1 over about 0.13 s, then settling at 1.0 over
        // about 0.17 s.
        gameObject.RunAction(GAction.Sequence(
            GAction.ScaleTo(0.13333334f, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
            GAction.ScaleTo(0.16666667f, 1f, 1f, 1f).Ease(EaseType.QuadIn)
            ));

        JArray userInfos = Global.userList;
        // When the list is null, the slots keep whatever they showed before.
        if (userInfos != null)
        {
            int count = userInfos.Count;
            int i = 0;
            for (; i < count && i < 5; i++)
            {
                userList[i].SetData((JObject)userInfos[i]);
                if (i == 0)
                {
                    userList[i].selected = true;
                }
                else
                {
                    userList[i].selected = false;
                }
            }
            // Slots beyond the available accounts are hidden through SetData(null).
            for (; i < userList.Length; i++)
            {
                userList[i].SetData(null);
            }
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

    public void OnConfirm()
    {
        int count = userList.Length;
        for (int i = 0; i < count; i++)
        {
            if (userList[i].selected)
            {
                Choice(userList[i].userId, userList[i].token);
                return;
            }
        }
    }
    public void OnClickChoice(int index)
    {
        int count = userList.Length;
        for (int i = 0; i < count; i++)
        {
            // An index outside the array deselects every item, and OnConfirm then does nothing.
            userList[i].selected = i == index;
        }
    }

    void Choice(int userId, string token)
    {
        Framework4Unity.Instance.sdkInterface.loginByToken(token);
        
    }

}
