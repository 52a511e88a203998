/*
 * Festival check-in window. Start wires the button and requests the check-in info. The info event
 * redraws the day count and the got marker from HandlerRewards.festivalInfo. The get button either
 * shows an already-claimed tip or requests the reward.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 节日签到窗口 (ui_festival_checkin/festival_main): 打开时拉取签到信息, 每天领一次
    public class FestivalCheckInView : WindowBase
    {
        public Text txtDays;
        public Button btnGet;
        public GameObject got;

        void Start()
        {
            btnGet.onClick.AddListener(OnBtnGet);
            NetSender.SendFestivalCheckIn();
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_festival_checkin_info", OnEvtInfo);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_festival_checkin_info", OnEvtInfo);
        }

        void OnEvtInfo(params object[] arr)
        {
            var info = HandlerRewards.festivalInfo.festivalInfo;
            txtDays.text = info.checkIn_id.ToString();
            got.SetActive(info.has_got == 1);
        }

        public void OnBtnGet()
        {
            var msg = HandlerRewards.festivalInfo;
            if (msg == null)
                return;
            if (msg.festivalInfo.has_got == 1)
                MessageTip.Inst.Show(Config.Str("string_yilingqu"));
            else
                NetSender.SendFestivalCheckInReward(msg.festivalInfo.checkIn_id + 1);
        }

        public void OnBtnClose()
        {
            LobbyPopNotice.inst.ShowNotice();
            CloseWindow();
        }
    }
}
