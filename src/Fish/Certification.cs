/*
 * Runs the real-name form: step1 takes a name and ID number, and step2 binds a phone number with
 * an SMS code. Input fields copy their text into cached strings as the player types. OnBtnReward
 * sends one of two SDK requests, chosen by Certificate.inst.isCertification. SDK success events
 * update the shared Certificate state and request a reward from the server. The reward events then
 * raise "certification_close", and CertificationView answers it by destroying this window. Two
 * InvokeRepeating timers run here: CountDown shows the remaining play time and stops the player
 * from dismissing the window at zero, and CountCode locks the code button.
 */
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class Certification : WindowBase
    {
        /// <summary>
        /// step1 holds the name/ID panel and step2 the phone/code panel. ShowCertification decides
        /// which one is active.
        /// </summary>
        public GameObject step1;
        public GameObject step2;
        public TMP_InputField fullName;
        public TMP_InputField id;
        public TMP_InputField phone;
        public TMP_InputField code;
        public Button btnClose;
        public TextMeshProUGUI textLeftTime;
        public GameObject btnBack;
        /// <summary>
        /// Seconds left before the code button works again. OnSendVcodeBtn resets it to 60 and
        /// CountCode counts it down.
        /// </summary>
        public int countDownTime = 60;
        public Button btnCode; // 验证码
        public Text btnText;
        /// <summary>
        /// Set only inside the SDK's send-code callback and cleared when CountCode finishes. Until
        /// the callback runs, OnSendVcodeBtn is not blocked.
        /// </summary>
        public bool isBtnClick = false;// 验证码按钮是否点击


        /// <summary>
        /// These mirror the input fields through their onValueChanged listeners. Every submit path
        /// reads these strings, not the fields' own text.
        /// </summary>
        string nameStr = "";
        string idStr = "";
        string phoneStr = "";
        string codeStr = "";

        void Start()
        {
            // The back button shows only when Certificate.new_certification is set. BtnBack closes
            // the window through the same close event as the other exits.
            this.btnBack.SetActive(Certificate.new_certification);
            this.fullName.onValueChanged.AddListener(OnNameTextChanged);
            this.id.onValueChanged.AddListener(OnIdTextChanged);
            this.code.onValueChanged.AddListener(OnCodeTextChanged);
            this.phone.onValueChanged.AddListener(OnPhoneTextChanged);
        }

        /// <summary>
        /// Type 0 shows step1 with the countdown, but only while the player is uncertified;
        /// otherwise it leaves both panels as they are. Type 1 shows step2. Type 3 chooses step1 or
        /// step2 by certification state. Any other value changes nothing. CertificationView calls
        /// this right after loading the popup.
        /// </summary>
        public void ShowCertification(int type = 0)
        {
            if (type == 0)
            {
                if (!Certificate.inst.isCertification)
                {
                    // The first tick comes one second later, so the SetLeftTime call below fills
                    // the label at once. The deadline is stored in milliseconds, and CountDown
                    // recomputes the remaining time from the clock each tick. For example,
                    // leftTime 300 gives end = Tick + 300000.
                    this.InvokeRepeating("CountDown", 1f, 1f);
                    this.localEndTime = Utils.Tick + Certificate.leftTime * 1000;
                    // With no time left, the player cannot dismiss the window: the close button is
                    // hidden and the back-key handler is removed.
                    if (Certificate.leftTime <= 0)
                    {
                        this.btnClose.gameObject.SetActive(false);
                        BackKey.DelBackKey(CloseWindow);
                    }
                    this.SetLeftTime(Certificate.leftTime, false);

                    step1.gameObject.SetActive(true);
                    step2.gameObject.SetActive(false);
                }
            }
            else if (type == 1)
            {
                step1.gameObject.SetActive(false);
                step2.gameObject.SetActive(true);
            }
            else if (type == 3)
            {
                if (!Certificate.inst.isCertification)
                {
                    this.InvokeRepeating("CountDown", 1f, 1f);
                    this.localEndTime = Utils.Tick + Certificate.leftTime * 1000;
                    if (Certificate.leftTime <= 0)
                    {
                        this.btnClose.gameObject.SetActive(false);
                        BackKey.DelBackKey(CloseWindow);
                    }
                    this.SetLeftTime(Certificate.leftTime, false);

                    step1.gameObject.SetActive(true);
                    step2.gameObject.SetActive(false);
                    return;
                }
                step1.gameObject.SetActive(false);
                step2.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Subscriptions follow the enabled state, so SDK and reward events reach the window only
        /// while it is shown.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("bind_sns_id_succ", OnSdkBindSnidSuccess);
            EventCenter.Listen("do_useridentify_success", OnSdkDoUserIdentifySuccess);
            EventCenter.Listen("certification_reward", OnEvtCertificationReward);
            EventCenter.Listen("bind_phone_reward", OnEvtBindPhoneReward);
        }

        private void OnDisable()
        {
            // Runs when CertificationView destroys the window, so the lobby notice appears as the
            // form goes away.
            LobbyPopNotice.inst.ShowNotice();
            EventCenter.Ignore("bind_sns_id_succ", OnSdkBindSnidSuccess);
            EventCenter.Ignore("do_useridentify_success", OnSdkDoUserIdentifySuccess);
            EventCenter.Ignore("certification_reward", OnEvtCertificationReward);
            EventCenter.Ignore("bind_phone_reward", OnEvtBindPhoneReward);
        }

        private void OnNameTextChanged(string text)
        {
            nameStr = text;
        }

        private void OnIdTextChanged(string text)
        {
            idStr = text;
        }

        private void OnCodeTextChanged(string text)
        {
            codeStr = text;
        }

        private void OnPhoneTextChanged(string text)
        {
            phoneStr = text;
        }

        public void BtnBack()
        {
            EventCenter.Trigger("certification_close");
        }

        public void OnBtnClose()
        {
            // Inside a room, an uncertified player gets the login-limit tip (code 1) instead of a
            // close. Everywhere else the button always closes.
            if (Game.roomId > 0)
            {
                if (!Certificate.inst.isCertification)
                {
                    EventCenter.Trigger("certification_tip", 1);
                    return;
                }
                EventCenter.Trigger("certification_close");
            }
            else
            {
                EventCenter.Trigger("certification_close");
            }
        }

        /// <summary>
        /// A certified player submits phone binding; anyone else submits real-name data. An ID
        /// passes if either the 15-character or the 18-character check accepts it.
        /// </summary>
        public void OnBtnReward()
        {            
            if (Certificate.inst.isCertification)
            {
                if (Utils.CheckPhoneNumberFormat(phoneStr) && Utils.CheckVerificationCodeFormat(codeStr))
                {
                    Framework4Unity.Instance.sdkInterface.binbSnid(phoneStr, codeStr, Me.userId.ToString());
                }
                else
                {
                    // A bad phone or code resets the stored mobile to 0 and clears only the cached
                    // code. The input field keeps its text until the next edit overwrites codeStr.
                    Me.mobile = 0; // 本地保存
                    codeStr = "";
                    MessageTip.Inst.Show("手机号验证码错误", 2.0f);
                }
            }
            else
            {
                if (!Utils.CheckIDCard15(idStr) && !Utils.CheckIDCard18(idStr))
                {
                    idStr = "";
                    MessageTip.Inst.Show("您输入的实名信息有误，请仔细核对输入是否正确", 2.0f);
                }
                else
                {
                    Framework4Unity.Instance.sdkInterface.DoUserIdentify(nameStr, idStr);
                }
            }
        }

        /// <summary>
        /// Marks the player certified and opens an 1800-second phone-binding window, which
        /// CertificationButton counts down in seconds. It then asks the server for the reward; the
        /// certification_reward reply closes the window.
        /// </summary>
        public void OnSdkDoUserIdentifySuccess(params object[] arr)
        {
            Certificate.inst.isCertification = true;
            Certificate.bindNumberleftTime = 1800;
            NetSender.CertificationReward();
            Framework4Unity.Instance.sdkInterface.ReportCertificate();
        }

        public void OnSdkBindSnidSuccess(params object[] arr)
        {
            // long.Parse relies on phoneStr still holding the digits that passed
            // CheckPhoneNumberFormat before binbSnid was called. It throws on any other text.
            Me.mobile = long.Parse(phoneStr); // 本地保存
            Certificate.inst.isBindPhone = true;
            NetSender.BindPhoneReward();
        }

        public void OnEvtCertificationReward(params object[] arr)
        {
            Certificate.inst.isCertification = true;
            EventCenter.Trigger("certification_close");
        }

        public void OnEvtBindPhoneReward(params object[] arr)
        {
            Certificate.inst.isBindPhone = true;
            EventCenter.Trigger("certification_close");
        }

        /// <summary>
        /// Trace from a 60 start: the call at 0s gives 59 and the call at 58s gives 1. At 59s, with
        /// countDownTime already 1, the else path restores the button, stops the timer and clears
        /// isBtnClick.
        /// </summary>
        void CountCode()
        {
            if (this.countDownTime > 1)
            {
                this.countDownTime--;
                this.btnText.text = this.countDownTime + "秒";
                return;
            }

            this.countDownTime = 0;
            this.btnCode.GetComponent<Image>().SetNormal();
            this.btnText.SetNormal();
            this.btnText.text = "发送验证码";
            this.CancelInvoke("CountCode");
            this.isBtnClick = false;
        }

        public void OnSendVcodeBtn()
        {
            if (isBtnClick) return;
            if (Utils.CheckPhoneNumberFormat(this.phoneStr))
            {
                Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(phoneStr, () =>
                {
                    this.btnCode.GetComponent<Image>().SetGray();
                    this.btnText.SetGray();
                    this.isBtnClick = true;
                    this.countDownTime = 60;
                    this.btnText.text = this.countDownTime + "秒";
                    // A zero delay makes CountCode run at once, so the "60" set just above is
                    // replaced by 59 straight away.
                    this.InvokeRepeating("CountCode", 0.0f, 1f);
                });
            }
            else
            {
                MessageTip.Inst.Show("手机号填写错误", 2.0f);
            }
        }

        /// <summary>
        /// Does the same as the certified branch of OnBtnReward, except that it leaves the cached
        /// values as they are when the format check fails.
        /// </summary>
        public void OnSendBindPhone()
        {
            if (Utils.CheckPhoneNumberFormat(this.phoneStr) && Utils.CheckVerificationCodeFormat(codeStr))
            {
                Framework4Unity.Instance.sdkInterface.binbSnid(phoneStr, this.codeStr, Me.userId.ToString());
            }
            else
            {
                MessageTip.Inst.Show("手机号验证码错误", 2.0f);
            }
        }

        /// <summary>
        /// localEndTime is the deadline in milliseconds. localLeftTime is the whole-second
        /// remainder from the last tick.
        /// </summary>
        long localLeftTime = 0;
        long localEndTime = 0;

        void CountDown()
        {
            // Integer division truncates: 1999 ms left gives 1 and is still shown, while 999 ms
            // gives 0 and ends the countdown.
            this.localLeftTime = (localEndTime - Utils.Tick) / 1000;
            if (localLeftTime >= 1.0f)
            {
                this.SetLeftTime(localLeftTime, false);
            }
            else
            {
                // When the time runs out, the window can no longer be dismissed, the same as when
                // it opened with no time left.
                this.btnClose.gameObject.SetActive(false);
                BackKey.DelBackKey(CloseWindow);

                this.textLeftTime.text = "0秒";
                CancelInvoke("CountDown");
            }
        }

        /// <summary>
        /// Formats seconds as hours, minutes and seconds. Example: 3725 gives 0 days, seconds 05,
        /// hours 1 shown as "01时", and minutes (62 % 60) = 2, so the label reads "01时02:05". For
        /// 125, the hours part is empty and minutes are 2, so it reads "02:05".
        /// </summary>
        void SetLeftTime(long seconds, bool showHourForever)
        {
            string text;
            string text2;
            string text3;
            string text4;
            int num;
            int timeByMin = 0;
            int num2;            

            timeByMin = 0;
            // The test is strict: exactly 86400 counts as 0 days, and the modulo below turns it
            // into "00:00".
            if (seconds > 86400L)
            {
                num = (int)(seconds / 86400L);
                text = num.ToString();
            }
            else
            {
                num = 0;
                text = "";
            }

            seconds %= 86400L;
            int num3 = (int)(seconds % 60L);
            if (num3 < 10)
            {
                text4 = "0" + num3;
            }
            else
            {
                text4 = num3.ToString();
            }

            num2 = (int)(seconds / 3600L);
            if (num2 == 0)
            {
                if (showHourForever)
                {
                    text2 = "00:";
                }
                else
                {
                    text2 = "";
                }
                // With no hours, minutes are not reduced mod 60. This cannot exceed 59 anyway,
                // because seconds is below 3600 here.
                timeByMin = (int)(seconds / 60L);
            }
            else
            {
                text2 = ((num2 >= 10) ? num2.ToString() : ("0" + num2)) + "时";
                timeByMin = (int)(seconds / 60L) % 60;
            }

            if (timeByMin < 10)
            {
                text3 = "0" + timeByMin;
            }
            else
            {
                text3 = timeByMin.ToString();
            }

            // When whole days remain, only the day count and a colon are shown and the rest is
            // dropped. For example, 90000 gives "1:".
            if (num > 0)
            {
                this.textLeftTime.text = text + ":";
            }
            else
            {
                this.textLeftTime.text = text2 + text3 + ":" + text4;
            }
        }
    }
}
