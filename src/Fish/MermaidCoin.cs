/*
 * One of the mini-game's coins. A tap sends a draw request with its idx and the mini-game card id,
 * and MermaidGame then calls the animation for the result. A witch result reports a broken heart
 * with idx 1.15 s after its animation starts. isBreak limits that report to once per coin.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
public class MermaidCoin : MonoBehaviour
{
    public string loc;
    public Animator ani;
    public int idx;
    MermaidInk ink;
    public Text textReward;
    private bool isBreak;

    public void OnBtnCoin()
    {
        NetSender.MermaidDraw(idx.ToString(), MiniGame.Inst.cardId);
    }

    public void ShowCoinFlash()
    {
        ani.Play("mermaid_coin_standby", 0, 0f);
    }


    public void PlayMermaid(int win)
    {
        Audio.PlayEffect("mermaid", false);
        textReward.text = "+" + Utils.MoneyFormat(win, 7);
        ani.Play("mermaid_coin_animate_mermaid",0,0f);
    }

    public void PlayCoin(int win)
    {
        Audio.PlayEffect("mermaid_coin", false);
        textReward.text = "+" + Utils.MoneyFormat(win,7);
        ani.Play("mermaid_coin_animate_gold",0,0f);
    }

    public void PlayWitch()
    {
        Audio.PlayEffect("mermaid_witch", false);
        ani.Play("mermaid_coin_animate_witch", 0, 0f);
        Invoke("ShowBreakHeart", 1.15f);
    }

    public void ShowOtherGold()
    {
        ani.Play("mermaid_coin_other_gold",0,0f);
    }

    public void ShowOtherMermaid()
    {
        ani.Play("mermaid_coin_other_mermaid",0,0f);
    }


    public void ShowBreakHeart()
    {
        if (!isBreak)
        {
            isBreak = true;
            EventCenter.Trigger("mini_break_heart", idx);
        }

    }
}
}
