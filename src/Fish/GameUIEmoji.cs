/*
 * Table chat UI. A button toggles a panel for sending text or emoji, and incoming table_chat
 * events show a text bubble or emoji animation near the sender's seat for five seconds. Each seat
 * keeps at most one live bubble in emojiInst, which the next message replaces and a player leaving
 * removes. Emoji sends are rate limited by a timer that Update advances.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Fish
{
public class GameUIEmoji : MonoBehaviour {

    public GameObject button;
    public GameObject panel;
    public GameObject emojiPrefab;
    public GameObject msgPrefab;

    public InputField chatContent;

    /// <summary>
    /// One slot per seat id, so the seat ids in events must be 0 to 4.
    /// </summary>
    GameObject[] emojiInst = new GameObject[5];

    GameObject effectRoot;

    TouchListener listener;

    const float cdTime = 3f; //emoji 3秒cd
    /// <summary>
    /// Update adds frame time only while timer is at or below cdTime, so it stops just past 3 s.
    /// SelectEmoji sends only once timer is above cdTime.
    /// </summary>
    float timer = cdTime;

    void Start()
    {
        EventCenter.Listen("table_chat",OnEventTableChat);
        EventCenter.Listen("player_leave",OnEventPlayerLeave);

        listener = new TouchListener();
        listener.swallow = false;
        listener.enable = false;
        listener.onTouchBegin += OnTouchBegin;
        TouchEngine.Add(listener);

        effectRoot = GameObject.FindGameObjectWithTag("EffectRoot");
    }

    void OnDestroy()
    {
        EventCenter.Ignore("table_chat", OnEventTableChat);
        EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        TouchEngine.Remove(listener);
    }

    public bool OnTouchBegin(Vector2 ptUI)
    {
        ClosePanel();
        // Returns false so the touch still reaches other listeners.
        return false;
    }

    public void OnClick()
    {
        if (panel.activeSelf)
        {
            ClosePanel();
        }
        else
        {
            ShowPanel();
        }
    }
    public void OnClickSend()
    {
        if (chatContent.text != null && chatContent.text.Length > 0)
        {
            NetSender.SendChatMsg(chatContent.text);
            chatContent.text = "";
            ClosePanel();
        }   
    }

    void ShowPanel()
    {
        // Pops the panel in from zero scale, overshoots to 1.1 and settles at 1. The touch
        // listener turns on only at the end, so touches during the animation do not close it.
        panel.RunAction(GAction.Sequence(
            GAction.ScaleTo(0f, 0f, 0f),
            GAction.Show(),
            GAction.ScaleTo(0.1f, 1.1f, 1.1f),
            GAction.ScaleTo(0.05f, 1f, 1f),
            GAction.CallFunc(() => { listener.enable = true;})
        ));
    }
    void ClosePanel()
    {
        panel.SetActive(false);
    }

    public void SelectEmoji(int id)
    {
        // While the cooldown runs, this rejects the emoji and shows a configured tip. A send
        // resets timer to 0, so the next emoji is accepted a little over 3 s later.
        if (timer <= cdTime)
        {
            MessageTip2.Inst.Show(Config.Str("string_fayantaipinfanle"), MessageTip2.MessageTypes.skill);
            return;
        }
        NetSender.SendEmoji(id.ToString());
        ClosePanel();
        timer = 0;
    }


    void OnEventTableChat(params object[] arr)
    {
        // An isFace value above 0 means msg holds an emoji id as digits; int.Parse throws on
        // anything else.
        MsgTableChat msg = arr[0] as MsgTableChat;
        int seatId = msg.seatId;

        if (msg.isFace > 0)
        {
            var emojiId = int.Parse(msg.msg);
            PlayChatEmoji(seatId, emojiId);
        }
        else
        {
            PlayChatMsg(seatId,msg.msg);
        }
    }

    void OnEventPlayerLeave(params object[] arr)
    {
        int seatId = (int) arr[1];
        if(emojiInst[seatId] != null)
            Destroy(emojiInst[seatId]);
    }

    void PlayChatMsg(int seatId,string msg)
    {
        if (effectRoot == null)
        {
            return;
        }

        if (emojiInst[seatId] != null)
            Destroy(emojiInst[seatId]);

        var relativeSeat = Position.GetRelativeSeat(seatId);

        var pos = Position.GetSeatPositionUI(relativeSeat);
        // Relative seats above 2 place the bubble 200 units below the seat anchor, and the others
        // 200 above.
        pos.y += relativeSeat > 2 ? -200 : 200;

        var go = GameObject.Instantiate(msgPrefab, effectRoot.transform);
        if (go == null)
        {
            return;
        }
        emojiInst[seatId] = go;
        go.SetActive(true);
        go.transform.localPosition = pos;

        Text textComponent = go.transform.GetComponentInChildren<Text>();
        textComponent.text = msg;

        // Sizing waits one frame in the coroutine so the text's RectTransform reflects the new
        // message first.
        StartCoroutine(UpdateChatMsgContentSize(go, textComponent));

        Destroy(go, 5f);
    }

    IEnumerator UpdateChatMsgContentSize(GameObject go, Text text)
    {
        yield return null;
        RectTransform rt = text.gameObject.GetComponent<RectTransform>(); 
        Vector2 contentRect = rt.sizeDelta;
        // Adds 50 by 24 of padding around the text, with a minimum of 169 by 92. For example, a
        // 200 by 40 text gives 250 by 92.
        float x = contentRect.x + 50;
        float y = contentRect.y + 24;
        if (x < 169f)
        {
            x = 169f;
        }
        if (y<92)
        {
            y = 92;
        }
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
    }


    void PlayChatEmoji(int seatId,int id)
    {
        if (effectRoot == null)
        {
            return;
        }

        if(emojiInst[seatId]!=null)
            Destroy(emojiInst[seatId]);
        
        var relativeSeat = Position.GetRelativeSeat(seatId);

        var pos = Position.GetSeatPositionUI(relativeSeat);
        pos.y += relativeSeat>2? -200:200;

        var go = GameObject.Instantiate(emojiPrefab, effectRoot.transform);
        if (go == null)
        {
            return;  
        }

        emojiInst[seatId] = go;

        go.SetActive(true);
        go.transform.localPosition = pos;
        var animator = go.GetComponentInChildren<Animator>();
        // The emoji prefab's animator needs a state named chat_emoji_ followed by the id, such as
        // chat_emoji_3.
        animator.Play("chat_emoji_" + id);
        Destroy(go, 5f);
    }

    void Update()
    {
        if (timer > cdTime)
        {
            return;
        }

        timer += Time.deltaTime;

    }
}
}
