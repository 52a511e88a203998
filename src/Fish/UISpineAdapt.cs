/*
 * Scales the RectTransform uniformly so that it covers the first Canvas found, in the editor too.
 * It first fits the canvas height, then fits the width instead when the canvas is relatively
 * wider, so the larger scale wins and any overflow is cropped.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Fish
{
    [ExecuteInEditMode]
    public class UISpineAdapt : MonoBehaviour
    {
        private RectTransform bg;

        void Start()
        {
            bg = GetComponent<RectTransform>();

            Adapt();
        }

        private void Adapt()
        {
            Canvas canvas = (Canvas)FindObjectOfType(typeof(Canvas));
            var w = canvas.GetComponent<RectTransform>().rect.width;
            var h = canvas.GetComponent<RectTransform>().rect.height;
            var scale = h / bg.sizeDelta.y;
            bg.localScale = new Vector3(scale, scale, 1);
            // For example, a 1136x640 canvas and a 1024x640 element give scale 1 from the height;
            // since 1.775 > 1.6, the width fit of 1136/1024 ≈ 1.11 replaces it.
            if (w / h > bg.sizeDelta.x / bg.sizeDelta.y)
            {
                scale = w / bg.sizeDelta.x;
                bg.localScale = new Vector3(scale, scale, 1);
            }
        }
    }
}
