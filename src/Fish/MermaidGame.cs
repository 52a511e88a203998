/*
 * Runs the mermaid coin-picking window with twelve coins. Each "mini_game_draw" event reveals one
 * coin, rolls the score text up to the new total and records the slot in _coinFliped. Recording
 * the slot also removes it from the idle flash and the final reveal. A witch coin raises
 * "mini_break_heart", which sends ink to the first heart and then the second. On a server error or
 * when every coin is flipped, ShowEnd queues the rest of the reveal, the big-win effect and an
 * optional rating popup.
 */
using Fish;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Fish {
public class MermaidGame : WindowBase
{
    public int coinNum = 12;
    public MermaidCoin[] coins = new MermaidCoin[12];

    public List<int> _coinFliped = new List<int>();
    MermaidCoin coin;
    public int curScore = 0;

    public int loc;

    public bool isEnd;

    private int evtId;
    private int tempEvtId;

    public Text textScore;

    public MermaidHeartBreak heart1;
    public MermaidHeartBreak heart2;

    MermaidInk ink;

    public Image mask;

    private int heartNum = 0;

    bool isHeartBreakEnd;

    /// <summary>
    /// Starts the flash loop, fades the mask and pops the panel from 0.2 scale past 1.1 and back to
    /// 1.
    /// </summary>
    private void Start()
    {
        ShowGoldFlash();
        mask.gameObject.RunAction(GAction.FadeTo(0.417f,0.9f));
        anchor.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        anchor.RunAction(GAction.Sequence(
            GAction.ScaleTo((15) / 60f, 1.1f, 1.1f, 1f),
            GAction.ScaleTo(0.167f, 1, 1, 1)
        ));
        textScore.text = "0";
    }

    private void OnEnable()
    {
        EventCenter.Listen("mini_game_draw", OnEventMermaidDraw);
        EventCenter.Listen("mini_break_heart", OnEvtBreakHeart);
    }

    private void OnDisable()
    {
        Audio.StopEffect("mermaid_effect");
        EventCenter.Ignore("mini_game_draw", OnEventMermaidDraw);
        EventCenter.Ignore("mini_break_heart", OnEvtBreakHeart);
    }



    /// <summary>
    /// arr[0] is the coin slot. The first break sends ink to the first heart at (-190, 150) and
    /// sets isHeartBreakEnd when that heart plays. heartNum never passes 1, so every later break
    /// targets the second heart at (-139, 150). If the first ink has not arrived, the second waits
    /// 1.25 s instead of 0.25 s, so the hearts break in order.
    /// </summary>
    private void OnEvtBreakHeart(params object[] arr) {
        int loc = (int)arr[0];
        if (heartNum ==0) {
            heartNum++;

            MermaidCoin coin = coins[loc];
            MermaidInk ink = Asset.LoadPrefab<MermaidInk>(transform, "ui_mini_game", "mermaid_witch_black");
            ink.transform.localPosition = coin.transform.localPosition;
            Vector3 pos = new Vector3(-190, 150, 0);

            ink.PlayMermaidInk(0);
            ink.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.25f),
                GAction.Spawn(
                    GAction.MoveTo(0.75f,pos)
                ),
                GAction.CallFunc(()=> {
                    heart1.PlayMermaidHeartBreak();
                    isHeartBreakEnd = true;
                }),
                GAction.DelayTime(1f),
                GAction.RemoveSelf()

                ));

        } else {
            MermaidCoin coin = coins[loc];
            MermaidInk ink = Asset.LoadPrefab<MermaidInk>(transform, "ui_mini_game", "mermaid_witch_black");
            ink.transform.localPosition = coin.transform.localPosition;
            Vector3 pos = new Vector3(-139, 150, 0);

            float time = isHeartBreakEnd ? 0.25f : 1.25f;
            ink.PlayMermaidInk(isHeartBreakEnd ? 0 : 1);
            ink.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(time),
                GAction.Spawn(
                    GAction.MoveTo(0.75f, pos)
                ),
                GAction.CallFunc(() => {
                    heart2.PlayMermaidHeartBreak();
                }),
                GAction.DelayTime(1f),
                GAction.RemoveSelf()

                ));
        }
        
    }

    /// <summary>
    /// arr holds the error code, index, slot, amount won, new total and result type. The slot is
    /// recorded before the end check, so the twelfth reveal ends the game. Types 2 and 1 roll the
    /// score from total minus amount to total and send gold flying. Type 3 only plays the witch.
    /// tempEvtId is replaced on each draw.
    /// </summary>
    private void OnEventMermaidDraw(params object[] arr)
    {
        int errorCode = (int)arr[0];
        int index = (int)arr[1];
        loc = (int)arr[2];
        int num = (int)arr[3];
        int totalNum = (int)arr[4];
        int type = (int)arr[5];

        curScore = totalNum;
        _coinFliped.Add(loc);
        if (errorCode > 0 || _coinFliped.Count == coinNum)
        {
            isEnd = true;
        }
        else
        {
            isEnd = false;
        }
        coin = coins[loc];

        tempEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(25f, 0, 101);

        switch (type)
        {
            case 2:
                coin.PlayCoin(num);
                RollNumber(2, textScore, totalNum - num, totalNum, 10);
                ShowGoldFly(new Vector2(152, 150),10);
                break;
            case 1:
                coin.PlayMermaid(num);
                RollNumber(2, textScore, totalNum - num, totalNum, 10);
                ShowGoldFly(new Vector2(152,150),15);
                break;
            case 3:
                coin.PlayWitch();

                break;
            default:
                break;
        }

        
        ShowEnd();

    }

    /// <summary>
    /// Stops this object's running actions, including the flash loop. It then waits 4 s, reveals
    /// unpicked coins, waits 2 s, hides, plays the big win, waits 4 s, shows the rating popup when
    /// Rating.source is positive, and removes the object.
    /// </summary>
    void ShowEnd()
    {
        if (isEnd)
        {
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(15f, curScore, 101);
            gameObject.StopAllActions();
            gameObject.RunAction(GAction.Sequence(
                            GAction.DelayTime(4.0f),
                            GAction.CallFunc(FlipOthers),
                            GAction.DelayTime(2.0f),
                            GAction.Hide(),
                            GAction.CallFunc(BigWin),
                            GAction.DelayTime(4.0f),
                            GAction.CallFunc(()=> {
                                if(Rating.source > 0)
                                {
                                    UIPopup.Load("ui_rating", "rating", false);
                                }
                            }),
                            GAction.RemoveSelf()));
        }
    }


    /// <summary>
    /// Mirrors Start: it fades the mask out, bumps the scale to 1.1, shrinks it to 0.2, then
    /// destroys the window.
    /// </summary>
    private void CloseWindow() {

        mask.gameObject.RunAction(GAction.FadeTo(0.417f, 0));
        anchor.RunAction(GAction.Sequence(
            GAction.ScaleTo((15) / 60f, 1.1f, 1.1f, 1f),
            GAction.ScaleTo(0.167f, 0.2f, 0.2f, 0.2f),
        GAction.CallFunc(()=> {
                Destroy(gameObject);
            })
        ));
        
    }

    /// <summary>
    /// Each unpicked coin gets a fixed face: slots divisible by 3 or 4 (0, 3, 4, 6, 8 and 9) show a
    /// mermaid, and the others show gold.
    /// </summary>
    private void FlipOthers() {
        for (int i = 0; i < coinNum; i++)
        {
            if (CheckContains(i)) {
                if (i % 3 == 0 || i % 4 == 0)
                {
                    coins[i].ShowOtherMermaid();
                }
                else
                {
                    coins[i].ShowOtherGold();
                }

            }
        }
    }

    /// <summary>
    /// Returns true when the slot is not yet in _coinFliped.
    /// </summary>
    bool CheckContains(int item) {
        return !_coinFliped.Contains(item);
    }

    /// <summary>
    /// Fires the property event from the last draw, then plays the big win for curScore with evtId
    /// from ShowEnd.
    /// </summary>
    private void BigWin()
    {
        Fish.EventCenter.Trigger(Fish.PropertyEvents.event_add_property, tempEvtId);
        GameEffect.inst.BigWin(curScore, evtId, 0);

    }

    /// <summary>
    /// Uses integer-division steps and forces the last value to dest. Example: 100 to 205 in 10
    /// steps gives 110 to 190, then 205, shown 4/60 s apart after the delay.
    /// </summary>
    void RollNumber(float delay,Text fnt,long from,long dest,uint times)
    {
        long step = (dest - from) / times;
        List<long> arr = new List<long>();
        for(int i = 0; i < times-1; i++)
        {
            from += step;
            arr.Add(from);
        }
        arr.Add(dest);
        int curIndex = 0;
        fnt.gameObject.RunAction(GAction.Sequence(
            GAction.DelayTime(delay),
            GAction.Repeat(
                GAction.Sequence(
                    GAction.DelayTime(4f/60f),
                    GAction.CallFunc(()=> {
                        fnt.text = Utils.MoneyFormat(arr[curIndex], 7);
                        int k = curIndex;
                        curIndex = k + 1;
                    })
                )
                ,times
                )
            ));
    }


    /// <summary>
    /// Starts at the coin from the latest draw event, so it must run after coin is set.
    /// </summary>
    void ShowGoldFly(Vector2 dest,int num)
    {
        MiniGameGoldFly gameGoldFly = Asset.LoadPrefab(transform, "ui_mini_game", "mermaid_gold_fly").AddComponent<MiniGameGoldFly>();
        gameGoldFly.ptFrom = coin.transform.localPosition;
        gameGoldFly.desPos = new Vector2(150.0f, 150.0f);
        gameGoldFly.goldDelayTime = 1.0f;
        gameGoldFly.tPrarent = transform;
        gameGoldFly.gameObject.SetActive(true);
    }

    /// <summary>
    /// Flashes unflipped coins in waves 0.1 s apart: 0; 1 and 4; 2, 5 and 8; 3, 6 and 9; 7 and 10;
    /// 11. The pause between rounds is 2 s plus an int of 0 to 2, fixed when the sequence is built.
    /// </summary>
    void ShowGoldFlash()
    {
        float time2 = 0.1f;
        gameObject.RunAction(GAction.RepeatForever(
            GAction.Sequence(
            GAction.CallFunc(ShowFlash1),
            GAction.DelayTime(time2),
            GAction.CallFunc(ShowFlash2),
            GAction.DelayTime(time2),
            GAction.CallFunc(ShowFlash3),
            GAction.DelayTime(time2),
            GAction.CallFunc(ShowFlash4),
            GAction.DelayTime(time2),
            GAction.CallFunc(ShowFlash5),
            GAction.DelayTime(time2),
            GAction.CallFunc(ShowFlash6),
            GAction.DelayTime(2f + Random.Range(0, 3))
            )
            ));
    }

    private void ShowFlash1() {
        if (CheckContains(0))
        {
            coins[0].ShowCoinFlash();
        }
    }

    private void ShowFlash2()
    {
        if (CheckContains(1))
        {
            coins[1].ShowCoinFlash();
        }
        if (CheckContains(4))
        {
            coins[4].ShowCoinFlash();
        }
    }

    private void ShowFlash3()
    {
        if (CheckContains(2))
        {
            coins[2].ShowCoinFlash();
        }
        if (CheckContains(5))
        {
            coins[5].ShowCoinFlash();
        }
        if (CheckContains(8))
        {
            coins[8].ShowCoinFlash();
        }
    }

    private void ShowFlash4()
    {
        if (CheckContains(3))
        {
            coins[3].ShowCoinFlash();
        }
        if (CheckContains(6))
        {
            coins[6].ShowCoinFlash();
        }
        if (CheckContains(9))
        {
            coins[9].ShowCoinFlash();
        }
    }

    private void ShowFlash5()
    {
        if (CheckContains(7))
        {
            coins[7].ShowCoinFlash();
        }
        if (CheckContains(10))
        {
            coins[10].ShowCoinFlash();
        }
    }

    private void ShowFlash6()
    {
        if (CheckContains(11))
        {
            coins[11].ShowCoinFlash();
        }
    }

}
}
