/*
 * Computes the horizontal safe-area margin that other UI code reads through the static leftSpace
 * and rightSpace, and keeps the app in landscape. Start fills the margin once; Update polls the
 * device orientation every frame and, on a change, recomputes the margin, puts it on the side the
 * orientation selects and fires the device_orientation event so listeners can re-layout.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UI : MonoBehaviour
    {
        public static Transform canvas;
        public static Transform popup;
        public static Transform popTop;
        public static Transform view;
        public static Transform Effect, EffectUpperRoot;

        public static float leftSpace, rightSpace;

        void Start()
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            var safeArea = Screen.safeArea;
            // A zero width or NaN values mean no usable safe area, so both margins are zero.
            if(safeArea.width == 0 || float.IsNaN(safeArea.x) || float.IsNaN(safeArea.width))
            {
                leftSpace = rightSpace = 0;
            }
            else
            {
                // Scales the left inset by the safe-area width over the screen width, then clamps
                // to 0..55; e.g. x=132, width=2172, Screen.width=2436 gives about 117.7, clamped
                // to 55.
                leftSpace = safeArea.x * safeArea.width / Screen.width;
                leftSpace = Mathf.Clamp(leftSpace, 0, 55);
                rightSpace = 0;
            }

            Debug.LogWarningFormat("Orientation={0} x={1}, width={2} left={3}", Input.deviceOrientation, safeArea.x,
                safeArea.width, leftSpace);
        }

        /// <summary>
        /// Starts at the enum default, Unknown, so the first frame reporting a real orientation
        /// triggers the recompute.
        /// </summary>
        private DeviceOrientation orientation;

        void Update()
        {
            if (orientation != Input.deviceOrientation)
            {
                orientation = Input.deviceOrientation;
                var safeArea = Screen.safeArea;
                if(safeArea.width == 0 || float.IsNaN(safeArea.x) || float.IsNaN(safeArea.width))
                {
                    leftSpace = rightSpace = 0;
                }
                else
                {
                    var margin = safeArea.x * safeArea.width / Screen.width;
                    margin = Mathf.Clamp(margin, 0, 55);
                    // Other orientations, such as FaceUp, keep the previous left and right values.
                    if (orientation == DeviceOrientation.LandscapeLeft)
                    {
                        leftSpace = margin;
                        rightSpace = 0;
                    }
                    else if (orientation == DeviceOrientation.LandscapeRight)
                    {
                        leftSpace = 0;
                        rightSpace = margin;
                    }
                }

                Debug.LogWarningFormat("Update Orientation={0} x={1}, width={2} left={3}", Input.deviceOrientation,
                    safeArea.x, safeArea.width, leftSpace);
                EventCenter.Trigger("device_orientation");
            }
        }
    }
}
