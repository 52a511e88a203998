/*
 * Spins a compass needle several full turns so that it lands on a given direction, then tells the
 * owning CorsairMain it is done and hides itself. Init turns the direction into a target z angle
 * and starts a short wind-up sway. The last step of that sway sets isRotate, and only then does
 * FixedUpdate ease the needle from zero toward the target over rotateTime seconds. When the time
 * runs out, OnFinishRotateEffect plays a settling wobble, waits one second and calls
 * corsairMain.OnFinishCompass before deactivating the object.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// 指南针
    /// </summary>
    public class CorsairCompass : MonoBehaviour
    {
        public Transform needleTran;  //指针

        /// <summary>
        /// Three full turns, 1.5 seconds of spin and a 10 degree overshoot together set the target
        /// angle in Init and the length of FixedUpdate's spin.
        /// </summary>
        private const int rotateNumber = 3;
        private const float rotateTime = 1.5f;
        private const float interiaAngle = 10;

        private bool isRotate;
        private float timer = 0;
        private Vector3 dstAngle = Vector3.zero;
        public CorsairMain corsairMain;


        void Start()
        {

        }

        public void Init(Vector2 dir)
        {
            // Pointing the needle's up axis at dir lets Unity work out the matching z Euler angle.
            // The target is that angle plus three turns and the overshoot: for dir (-1, 0), z is
            // 90 and the target is 3*360+10+90 = 1180.
            needleTran.up = dir;
            float angle = needleTran.localEulerAngles.z;
            dstAngle.z = rotateNumber * 360 + interiaAngle + angle;
            needleTran.up = Vector2.zero;
            StartRotate();
        }

        public void StartRotate()
        {
            OnStartRotateEffect();
        }

        //PS: 物体的移动动画要放在FixedUpdate，可以帮助渲染帧率不稳定的时候不会影响到物体的移动速度
        void FixedUpdate()
        {
            if (!isRotate)
            {
                return;
            }

            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so the spin
            // length does not depend on render frame rate.
            timer += Time.deltaTime;

            // Once elapsed time passes rotateTime the spin stops and the timer resets, so a later
            // StartRotate begins from zero. The needle keeps the last angle written below.
            if (timer > rotateTime)
            {
                isRotate = false;
                timer = 0;

                OnFinishRotateEffect();
                return;
            }

            // Progress runs from 0 to 1 over rotateTime, and CalcAngleSlerp then bends it so the
            // needle starts fast and slows down.
            float delta = timer / rotateTime;
            delta = CalcAngleSlerp(delta);  //计算当前的曲线性转角度数值， 让其先快后慢的旋转

            // Lerp works on the raw Euler numbers, so values above 360 still produce whole extra
            // turns. At half time the eased progress is 0.75, so a 1180 target gives 885 degrees.
            needleTran.localEulerAngles = Vector3.Lerp(new Vector3(0, 0, 0), dstAngle, delta);
        }

        public void OnStartRotateEffect()
        {
            // Sways back 15 degrees, plays the spin sound, swings forward 15 degrees, and only
            // then lets FixedUpdate start spinning.
            needleTran.gameObject.RunAction(GAction.Sequence(
                GAction.RotateBy(0.3f, -15).Ease(EaseType.QuadOut),
                GAction.CallFunc(() => { Audio.PlayEffect("corsair_xuanzhuan"); })
                , GAction.RotateBy(0.2f, 15).Ease(EaseType.QuadIn),
                GAction.CallFunc(() => { isRotate = true; })
                ));
        }

        void OnFinishRotateEffect()
        {
            // The wobble gets smaller each time (-15, +7.5, -2.5 degrees), which nets a 10 degree
            // turn back. After a one second pause, the callback reports completion and deactivates
            // the compass.
            needleTran.gameObject.RunAction(GAction.Sequence(
                   GAction.RotateBy(0.35f, -15).Ease(EaseType.QuadInOut),
                   GAction.RotateBy(0.25f, 7.5f).Ease(EaseType.QuadInOut),
                   GAction.RotateBy(0.15f, -2.5f).Ease(EaseType.QuadOut),
                   GAction.DelayTime(1f),
                   GAction.CallFunc(() => { corsairMain.OnFinishCompass(); this.gameObject.SetActive(false); })
                    ));
        }

        private float CalcAngleSlerp(float x)
        {
            // -(x-1)^2+1 maps 0 to 0, 0.5 to 0.75 and 1 to 1. Its slope falls from 2 at the start
            // to 0 at the end, which gives the fast-then-slow spin.
            return -Mathf.Pow(x - 1, 2) + 1;
        }
    }
}
