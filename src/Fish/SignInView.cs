/*
 * Shows monthly sign-in progress and today's reward from the shared Sign state, redrawing on Start
 * and whenever evt_refresh_signin fires while the window is enabled. The sign button sends a
 * network request only while signing is still allowed; otherwise it shows an already-claimed tip.
 * Closing shows the lobby notice before the window closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 月签到窗口 (ui_lobby/sign_in): 已签天数, 今天的奖励, 签到按钮
    public class SignInView : WindowBase
    {
        public Text txtDays;
        public Text txtReward;
        public Button btnSign;
        public GameObject signed;

        void Start()
        {
            btnSign.onClick.AddListener(OnBtnSign);
            Refresh();
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_refresh_signin", OnEvtRefresh);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_refresh_signin", OnEvtRefresh);
        }

        void OnEvtRefresh(params object[] arr)
        {
            Refresh();
        }

        void Refresh()
        {
            txtDays.text = string.Format("{0}/{1}", Sign.days, Sign.data.Count);
            // While signing is still possible the reward shown is entry days; after signing it is
            // the entry just claimed, days - 1. Example: days 3 and canSign false gives index 2.
            int today = Sign.canSign ? Sign.days : Sign.days - 1;
            // An index outside the list, such as -1 when days is 0 after signing, leaves the
            // reward text empty instead of throwing.
            txtReward.text = today >= 0 && today < Sign.data.Count ? Sign.data[today].count.ToString() : "";
            signed.SetActive(!Sign.canSign);
        }

        public void OnBtnSign()
        {
            if (Sign.canSign)
                NetSender.Sign();
            else
                MessageTip.Inst.Show(Config.Str("string_yilingqu"));
        }

        public void OnBtnClose()
        {
            LobbyPopNotice.inst.ShowNotice();
            CloseWindow();
        }
    }
}
