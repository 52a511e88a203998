/*
 * Shows the corsair level overview panel: the total gain, and a countdown that starts from
 * data.leftSeconds and ticks every frame in Update. The countdown displays hours, minutes and
 * seconds, or whole days once the hours go past 24.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class CorsairLevel : MonoBehaviour
    {
        public Text totalGainText;
        public Text timeCounterText;
        private GameCorsairData data = GameCorsairData.inst;

        private float Timer;
        /// <summary>
        /// Set once when the timer reaches zero; after that the text stays at its last value.
        /// </summary>
        private bool isTimeOver;

        void Start()
        {
            //总奖励
            totalGainText.text = Utils.GetGainNumberString(data.totalGain);
            Timer = data.leftSeconds;
            //倒计时
            timeCounterText.text = GetSecondTimeString((int)Timer);
        }

        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            Destroy(gameObject);
        }

        void Update()
        {
            SetSecondText();
        }

        void SetSecondText()
        {
            //倒计时
            if (Timer <= 0)
            {
                if (!isTimeOver)
                {
                    isTimeOver = true;
                }
                return;
            }
            Timer -= Time.deltaTime;
            timeCounterText.text = GetSecondTimeString((int)Timer);
        }

        private string GetSecondTimeString(int timer)
        {
            string result;
            int s = timer % 60;
            int m = timer / 60;
            int h = m / 60;
            //先进行时分秒的分割
            m %= 60;

            result = NumToStr(h) + " : " + NumToStr(m) + " : " + NumToStr(s);
            //超过24小时，转换成天
            if (h > 24)
            {
                result = (h / 24) + "天";
            }
            return result;
        }

        private string NumToStr(int num)
        {
            if (num < 10)
            {
                return "0" + num;
            }
            else
            {
                return num.ToString();
            }
        }

    }
}
