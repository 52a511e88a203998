/*
 * Prize wheel divided into 22.5° slots. OnStartRotate plays the button press animation and start
 * effect, then after about 1.3 s calls OnStartRotatePanel. That method sets the target angle for
 * the given index, disables the start button and wobbles the wheel before Update takes over. For
 * eight seconds Update eases the wheel from 180° to the target and swings the needle as slots
 * pass. Afterwards the finish effect shows, and one second later the closing sound plays and the
 * bottom panel appears.
 */
namespace Fish
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class RouletteController : MonoBehaviour
    {
        public Button startBtn;
        public Transform turntableTran;
        public Transform needleTran;
        private int itemId;
        /// <summary>
        /// Degrees per slot; 360 / 22.5 gives 16 slots.
        /// </summary>
        private float angleInterval = 22.5f;
        private const int interval = 16;
        //旋转时间间隔
        private float rotateTime = 8f;
        //是否开始旋转
        private bool isStart;
        //计时器
        private float timer;
        //目标角度
        private Vector3 destAngle;
        //播放的圈数
        private int TurnNum = 3;
        //计数器
        private int needleCounter;

        /// <summary>
        /// Panel angle from the previous frame, used to turn each frame's change into needle
        /// movement.
        /// </summary>
        private float preNeedleAngle;
        public GameObject bottomPanelGo;
        public GameObject finishEffect;
        public GameObject startEffect;

        public GameObject BtnEffectGo;
        public GameObject BtnNormalGo;


        private void Start()
        {
            Audio.PlayEffect("activity_free_coin_roulette_appare", false, null);
        }
        /// <summary>
        /// 开始选择道具
        /// </summary>
        /// <param name="index"></param>
        public void OnStartRotate(int index)
        {
            OnStartRotateEffect(index);
        }
        /// <summary>
        /// 开始旋转
        /// </summary>
        /// <param name="index">指向奖励的索引</param>
        public void OnStartRotatePanel(int index)
        {
            // Index 4 gives 90 − 1080 = −990°, which is three full turns plus 90°.
            destAngle = new Vector3(0, 0, CalcStopAngle(index));
            startBtn.enabled = false;
            // The 20° forward-and-back wobble ends where it started, and only then does isStart
            // let Update begin the spin.
            turntableTran.gameObject.RunAction(GAction.Sequence(
                GAction.RotateBy(0.4f, 20f).Ease(EaseType.QuadOut),
                GAction.RotateBy(0.2f, -20f).Ease(EaseType.QuadIn),
                GAction.CallFunc(() =>
                {
                    isStart = true;
                })));

            Audio.PlayEffect("activity_free_coin_roulette_rotate", false, null);
        }
        /// <summary>
        /// 计算指针停止的角度
        /// </summary>
        /// <returns></returns>
        private float CalcStopAngle(int index)
        {
            return (angleInterval * index - TurnNum * 360);
        }

        private void Update()
        {
            if (isStart)
            {
                timer += Time.deltaTime;
                // Timer and needle count are reset here so the next spin starts counting from
                // zero.
                if (timer > rotateTime)
                {
                    isStart = false;
                    timer = 0;
                    needleCounter = 0;
                    OnFinishRotateEffect();
                }
                else
                {
                    var ratio = timer / rotateTime;
                    ratio = CalcAngleSlerp(ratio);
                    // Lerping Euler vectors moves z linearly, so the wheel travels the full 1170°
                    // from 180 to −990 instead of the short way.
                    turntableTran.localEulerAngles = Vector3.Lerp(new Vector3(0f, 0f, 180f), destAngle, ratio);
                    // The needle gets the same eased progress as a positive angle growing from 0
                    // to −destAngle.z.
                    CalcNeedleRotate(Mathf.Lerp(0, -destAngle.z, ratio));
                }

            }
        }
        /// <summary>
        /// When the panel passes 0.45 of a slot beyond the slots already counted, the needle is
        /// kicked to sqrt(delta × 400); a 4° step gives 40°. While the needle's z lies in 0-180,
        /// each frame pulls it back by that frame's delta, so it falls back toward rest.
        /// </summary>
        private void CalcNeedleRotate(float panelAngle)
        {
            var currAngle = panelAngle - preNeedleAngle;
            if ((needleCounter + 0.45f) * angleInterval <= panelAngle)
            {
                needleCounter++;
                needleTran.localEulerAngles = new Vector3(0, 0, Mathf.Sqrt(currAngle * 400f));
            }
            if (needleTran.localEulerAngles.z >= 0f && needleTran.localEulerAngles.z <= 180f)
            {
                needleTran.localEulerAngles -= new Vector3(0, 0, currAngle);
            }

            preNeedleAngle = panelAngle;
        }
        /// <summary>
        /// 显示转盘完成效果
        /// </summary>
        public void OnFinishRotateEffect()
        {
            finishEffect.SetActive(true);
            this.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1f), GAction.CallFunc
                (
                    () =>
                    {
                        Audio.PlayEffect("activity_free_coin_roulette_over", false, null);
                        bottomPanelGo.SetActive(true);
                    }
                )));
        }
        /// <summary>
        /// 显示开始效果
        /// </summary>
        public void OnStartRotateEffect(int index)
        {
            BtnEffectGo.SetActive(false);
            BtnNormalGo.SetActive(true);
            BtnNormalGo.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.3f, 0.7f, 0.7f, 1),
                GAction.ScaleTo(0.2f, 1, 1, 1),
                GAction.CallFunc(() => { startEffect.SetActive(true); }),
                GAction.DelayTime(0.8f),
                GAction.CallFunc(() => { OnStartRotatePanel(index); })
                ));
        }
        /// <summary>
        /// Cubic ease-out (x−1)³+1 maps 0 to 0, 0.5 to 0.875 and 1 to 1, so most of the turn
        /// happens early and the wheel slows to a stop.
        /// </summary>
        private float CalcAngleSlerp(float x)
        {
            return (x - 1) * (x - 1) * (x - 1) + 1;
        }
    }
}
