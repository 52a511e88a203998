/*
 * Counts a big-win amount up on a text label. Start plays the sound, schedules removal after
 * durTime plus three seconds and picks a rounding step. Update then lerps from zero to gain over
 * durTime. Once the time is up it writes the exact gain a single time, and changeOver stops all
 * further work.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class GameEffectBigwin : MonoBehaviour 
    {
        public Text text;
        private int cur_num = 0;//当前钱
        public int gain = 600000;
        private float alpha = 0f;
        private float timer = 0f;
        private float durTime = 2f;
        private bool changeOver = false;
        int frameCount = 0;
        int tailLenth = 1;

        public int evtId;
        public int boxId;

        private void Start () {
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(durTime + 3f),
                    GAction.RemoveSelf()
                )
            );
            Audio.PlayEffect ("bigwin");

            // This keeps only the top four digits moving. For gain 600000 (six digits) the step is
            // 10^(6-4) = 100, so the shown values are multiples of 100. A gain of four digits or
            // fewer uses step 1.
            var tempLength = gain.ToString().Length;
            if(tempLength > 4)
            {
                tailLenth = (int)Mathf.Pow (10, tempLength - 4);
            }else
            {
                tailLenth = 1;
            }
            
        }

        private void Update()
        {
            if(changeOver)
                return;
            
            // Past durTime the text is written from gain itself, so the rounded ramp never leaves
            // a cut-down value on screen.
            if(timer > durTime)
            {
                text.text = Utils.GetGainNumberString(gain);
                changeOver = true;
                return;
            }

            timer += Time.deltaTime;

            frameCount ++;
            // The text is refreshed only on even frames, while the timer still advances on every
            // frame.
            if(frameCount % 2 != 0)
            {
                return;
            }

            alpha = timer / durTime;
            cur_num = (int)Mathf.Lerp(0f,gain,alpha);
            //节省点性能

            cur_num = cur_num / tailLenth * tailLenth;
            text.text = Utils.GetGainNumberString(cur_num);
            frameCount = 0;
        }

        private void scaleFlash()
        {
        }
    }
}
