/*
 * Chooses a looping loading animation on track 0 by screen width over height. A ratio from 1.7 to
 * 1.8, such as 16:9 at 1.78, plays main_start. Anything narrower plays the ipad variant, scaled to
 * the canvas. Anything wider plays the iPhoneX variant.
 */
using UnityEngine.UI;
using UnityEngine;
using Spine.Unity;

namespace Fish
{
    public class UISpineAdaptLoading : MonoBehaviour
    {
        SkeletonGraphic spine;
        void Start()
        {
            spine = GetComponent<SkeletonGraphic>();
            float screenRatio = (float)Screen.width / (float)Screen.height;
            if (screenRatio >= 1.7f && screenRatio <= 1.8f)
                spine.AnimationState.SetAnimation(0, "main_start", true);
            else if (screenRatio < 1.7f)
            {
                spine.AnimationState.SetAnimation(0, "main_start_ipad", true);
                // Scale is the root Canvas height over 640, so a height of 768 gives 1.2. Find
                // returns null without a root object named Canvas.
                float scale = GameObject.Find("/Canvas").GetComponent<Canvas>().GetComponent<RectTransform>().rect.height / 640;
                spine.transform.localScale = new Vector3(scale, scale, 1);               
            }
            else
                spine.AnimationState.SetAnimation(0, "main_start_iPhoneX", true);
        }
    }
}
