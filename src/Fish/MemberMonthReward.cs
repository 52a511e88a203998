/*
 * Shows the remaining membership days, and on Receive requests the reward, hides itself at once,
 * then two seconds later destroys itself and asks LobbyPopNotice for the next notice.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish
{
    public class MemberMonthReward : WindowBase
    {
        public TextMeshProUGUI textDes;

        void Start()
        {
            textDes.text = string.Format(Config.Str("string_guizuyuekashengyu3"), Me.monthMemRemainDays);
        }

        public void OnBtnReceive()
        {
            NetSender.GetMemberReward();
            gameObject.SetActive(false);
            Invoke("DelayShowNext", 2f);
        }

        void DelayShowNext()
        {
            Destroy(gameObject);
            LobbyPopNotice.inst.ShowNotice();
        }
    }
}
