/*
 * Base behaviour for dialog windows. On Awake it registers CloseWindow with the back-key handler
 * and darkens an optional child "mask" image. It also plays a pop-in scale on an "anchor" child
 * and makes sure a touch-enabled SortingNode is present. CloseWindow destroys the window, and
 * OnDestroy unregisters the back-key handler, which keeps the two registration calls paired.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fish
{

    public class WindowBase : MonoBehaviour
    {
        [HideInInspector]
        public GameObject anchor = null;

        void Awake()
        {
            BackKey.RegisterBackKey(CloseWindow);

            var mask = gameObject.transform.Find("mask");
            if (mask != null)
            {
                var image = mask.GetComponent<Image>();
                var color = image.color;
                // The existing colour is replaced entirely by black with alpha 240/255 (about
                // 0.94).
                color = new Color(0f, 0f, 0f, 240f / 255);
                image.color = color;
            }


            if (anchor == null)
            {
                Transform transAnchor = gameObject.transform.Find("anchor");
                if (transAnchor != null)
                {
                    anchor = transAnchor.gameObject;
                }
            }

            if (anchor != null)
            {
                // The anchor starts at scale 0.2 and overshoots to 1.1 over 2/15 s (about 0.13 s).
                // It settles to 1 over 1/6 s and then calls OnShown, about 0.3 s in total.
                anchor.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

                anchor.RunAction(GAction.Sequence(
                   GAction.ScaleTo(2f / 15, 1.1f, 1.1f).Ease(EaseType.QuadOut),
                   GAction.ScaleTo(1f / 6, 1, 1).Ease(EaseType.QuadIn),
                   GAction.CallFunc(OnShown)
                ));
            }

            if (gameObject.GetComponent<SortingNode>() == null)
            {
                gameObject.AddComponent<SortingNode>().needTouch = true;
            }
            Audio.PlayEffect("window_show");
        }

        public void CloseWindow()
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }

            Audio.PlayEffect("window_hide");
        }

        /// <summary>
        /// Override this to act once the pop-in finishes. Windows without an anchor get no call
        /// from Awake.
        /// </summary>
        protected virtual void OnShown()
        {
        }

        void OnDestroy()
        {
            BackKey.DelBackKey(CloseWindow);
        }
    }

}
