/*
 * Represents one chest. Clicking sends its idx string to the server. PhantomChief calls
 * ShowOpenChest on the picked box and BoxOpenOther on the rest; each writes a "+amount" text and
 * sets the animator, to 2 for the picked box and 1 for the others.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

namespace Fish
{
    //幽灵船长游戏 宝箱
    public class PhantomChiefBox : MonoBehaviour
    {
        public Animator ani;
        public string idx;
        public Text textScore;
        //总控制器调用
        public void OnBtnBox()
        {
            NetSender.OpenChest(idx);
        }
        //开宝箱
        public void ShowOpenChest(long win)
        {
            textScore.text = "+" + Utils.GetGainNumberString(win);
            ani.SetInteger("aniType", 2);
        }
        //打开别的宝箱
        public void BoxOpenOther(long win)
        {
            textScore.text = "+" + Utils.GetGainNumberString(win);
            Audio.PlayEffect("phantom_chief_reward");
            // Only the other-box path turns the score text on itself and plays the reward sound.
            textScore.gameObject.SetActive(true);
            ani.SetInteger("aniType", 1);
        }
  
    }
}
