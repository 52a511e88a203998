/*
 * Rolls a text number through a series of target values. Init stores the targets, their durations
 * and the step count, and Start picks how many trailing digits to freeze and begins rolling. Each
 * frame Update interpolates from the previous target to the current one. When a segment ends the
 * exact value is shown with a pulse, and RollingEnd loads the next target and restarts after
 * textFlashTime until step segments are done. Init must run before Start, since Start reads the
 * first target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    //捕获boss滚动数字
    public class GameEffectRollingNumberSection : MonoBehaviour
    {
        public TextMesh text;
        /// <summary>
        /// 我是哪个座位号
        /// </summary>
        [HideInInspector]
        public int seatId;
        /// <summary>
        /// 滚动数值组
        /// </summary>
        [HideInInspector]
        public int[] gains;
        /// <summary>
        /// 数值滚动的耗时组
        /// </summary>
        [HideInInspector]
        public float[] floatNumberTimes;

        private bool startRotate;
        private float textFlashTime = 0.8f;
        private int step;
        private float timer;
        /// <summary>
        /// Rolling values are rounded down to a multiple of this, so only the leading digits change
        /// while counting.
        /// </summary>
        private int tailLenth = 10000;
        private float floatNumberTime;
        private int gain;
        private int preGain;
        private int stepCounter;

        private void Start()
        {
            // Based on the first target only: 1234567 has 7 digits, so tailLenth is 1000 and a
            // mid-roll 456789 shows as 456000.
            int gainLength = gain.ToString().Length;
            if (gainLength > 4)
            {
                tailLenth = (int)Mathf.Pow(10, gainLength - 4);
            }
            else
            {
                tailLenth = 1;
            }
            StartRolling();
        }
        /// <summary>
        /// 传入数值滚动对象的步数 数值组和耗时组
        /// </summary>
        /// <param name="gains"></param>
        /// <param name="floatNumberTimes"></param>
        /// <param name="step"></param>
        public void Init(int[] gains, float[] floatNumberTimes, int step)
        {
            this.gains = gains;
            this.floatNumberTimes = floatNumberTimes;
            this.step = step;
            // The first segment rolls from preGain's default of 0 up to gains[0].
            gain = gains[0];
            floatNumberTime = floatNumberTimes[0];
        }

        /// <summary>
        /// 数值计时滚动更新
        /// </summary>
        private void Update()
        {
            if (!startRotate)
            {
                return;
            }
            // Once the segment's time is used up, the exact target replaces the rounded value
            // before the pulse and the hand-off.
            if (timer >= floatNumberTime)
            {
                text.text = Utils.GetGainNumberString(this.gain);
                _NumberTextRollingEnd();
                startRotate = false;
                timer = 0f;
                RollingEnd();
                return;
            }
            timer += Time.deltaTime;
            var progress = timer / floatNumberTime;
            var num = (int)Mathf.Lerp(preGain, gain, progress);
            // Integer division followed by multiplication drops the lower digits.
            num = num / tailLenth * tailLenth;
            text.text = Utils.GetGainNumberString(num);
        }
        /// <summary>
        /// 滚动结束--步数累加--滚动下一步数值组
        /// </summary>
        void RollingEnd()
        {
            // step must not exceed the lengths of gains and floatNumberTimes, or the lookups below
            // go out of range.
            stepCounter++;//累加步数--如果没到步数最大值则滚动下组数值
            if (stepCounter >= step)
            {
                return;
            }
            preGain = gain;
            gain = gains[stepCounter];
            floatNumberTime = floatNumberTimes[stepCounter];
            // Waits 0.8 s, while the pulse plays, before rolling the next segment.
            Invoke("StartRolling", textFlashTime);
        }
        /// <summary>
        /// 开始滚动
        /// </summary>
        void StartRolling()
        {
            startRotate = true;
        }
        /// <summary>
        /// 滚动结束上方数字动画
        /// </summary>
        void _NumberTextRollingEnd()
        {
            var scaleTime = textFlashTime;
            // stepCounter still indexes the segment just finished here, so the pulse doubles to
            // 1.6 s only when that segment is the last entry of gains.
            if (stepCounter == gains.Length - 1)
            {
                scaleTime *= 2;
            }
            text.gameObject.RunAction(
                 GAction.Sequence(
                GAction.ScaleBy(0f, 2f, 2f),
                GAction.ScaleBy(scaleTime, 0.5f, 0.5f)
             ));
        }
    }
}
