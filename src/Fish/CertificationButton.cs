/*
 * Drives the certification button's timer label. If the player is uncertified, it counts down
 * Certificate.leftTime and opens the form at 1800 s, at 600 s and at zero. If certified, it counts
 * down Certificate.bindNumberleftTime and destroys the button when that runs out. Each tick writes
 * the remainder back to the static Certificate field, so other components that read it later see
 * the current value. ResetCount switches a running button to the phone-binding timer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class CertificationButton : MonoBehaviour
    {
        public Text leftTime;
        long localLeftTime = 0;
        long localEndTime = 0;

        /// <summary>
        /// The first tick runs at once, with a zero delay. A counter that is already spent just
        /// shows "00:00" and starts no timer.
        /// </summary>
        void Start()
        {
            if (Certificate.inst.isCertification)
            {
                if (Certificate.bindNumberleftTime > 0)
                {
                    this.localEndTime = Utils.Tick + Certificate.bindNumberleftTime * 1000;
                    this.SetLeftTime(Certificate.bindNumberleftTime, false);
                    this.InvokeRepeating("CountDownBindNumber", 0.0f, 1f);
                }
                else
                {
                    leftTime.text = "00:00";
                }
            }
            else
            {
                if (Certificate.leftTime > 0)
                {
                    this.localEndTime = Utils.Tick + Certificate.leftTime * 1000;
                    this.SetLeftTime(Certificate.leftTime, false);
                    this.InvokeRepeating("CountDown", 0.0f, 1f);
                }
                else
                {
                    leftTime.text = "00:00";
                }
            }
        }

        /// <summary>
        /// Cancels both timers first so that only the phone-binding countdown runs afterwards.
        /// </summary>
        public void ResetCount()
        {
            CancelInvoke("CountDown");
            CancelInvoke("CountDownBindNumber");
            this.localEndTime = Utils.Tick + Certificate.bindNumberleftTime * 1000;
            this.SetLeftTime(Certificate.bindNumberleftTime, false);
            this.InvokeRepeating("CountDownBindNumber", 0.0f, 1f);
        }

        /// <summary>
        /// Opens step1 (type 0) for uncertified players and step2 (type 1) for certified ones,
        /// through CertificationView.
        /// </summary>
        public void OnButtonClick()
        {
            if (!Certificate.inst.isCertification)
            {
                EventCenter.Trigger("certification_open", 0);
            }else{
                EventCenter.Trigger("certification_open", 1);
            }
        }

        void CountDown()
        {
            this.localLeftTime = (localEndTime - Utils.Tick) / 1000;
            
            // The write-back keeps Certificate.leftTime current for DockCert and for a
            // Certification window opened later.
            Certificate.leftTime = (int)localLeftTime;
            if (!Certificate.inst.isCertification)
            {
                if (localLeftTime >= 1.0f){
                    // The form pops up automatically when exactly 1800 or 600 whole seconds
                    // remain.
                    if(Certificate.leftTime == 1800){
                        EventCenter.Trigger("certification_open", 0);
                    }
                    if(Certificate.leftTime == 600){
                        EventCenter.Trigger("certification_open", 0);
                    }
                    this.SetLeftTime(localLeftTime, false);
                }
                else
                {
                    // When time runs out uncertified, the timer stops but the button stays. The
                    // form opens, and Certification then hides its own close button.
                    leftTime.text = "00:00";
                    this.CancelInvoke("CountDown");
                    EventCenter.Trigger("certification_open", 0);
                }
            }
            else
            {
                if (localLeftTime >= 1.0f)
                {
                    this.SetLeftTime(localLeftTime, false);
                }
                else
                {
                    leftTime.text = "00:00";
                    this.CancelInvoke("CountDown");
                    // A certified player's button removes itself once its countdown reaches zero.
                    Destroy(gameObject);
                }
            }
        }

        void CountDownBindNumber()
        {
            this.localLeftTime = (localEndTime - Utils.Tick) / 1000;
            
            // Same write-back as CountDown, but for the phone-binding window that
            // OnSdkDoUserIdentifySuccess started at 1800.
            Certificate.bindNumberleftTime = (int)localLeftTime;
            if (localLeftTime >= 1.0f)
            {
                this.SetLeftTime(localLeftTime, false);
            }
            else
            {
                leftTime.text = "00:00";
                this.CancelInvoke("CountDown");
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Same formatting as Certification.SetLeftTime, except that whole days show as the count
        /// followed by "天". For example, 90000 gives "1天".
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

            if (num > 0)
            {
                this.leftTime.text = text + "天";
            }
            else
            {
                this.leftTime.text = text2 + text3 + ":" + text4;
            }
        }
    }
}
