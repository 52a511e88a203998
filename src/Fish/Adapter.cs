/*
 * Resizes the object it sits on so that a scene laid out for 1136 by 640 fits the current screen,
 * in the editor as well as in play. Start fixes the design ratio and the screen's height-to-width
 * ratio, then runs five fitting steps, each acting only if its component is present. Update reruns
 * every step whenever the screen size changes. The sprite, plane and collider steps size
 * themselves from Camera.main's orthographic size, so they follow what the main camera's own
 * Adapter has set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    [ExecuteInEditMode]
    public class Adapter : MonoBehaviour
    {
        float designRatio;
        float screenRatio;
        /// <summary>
        /// Both start at 0, so the first Update always sees a change and refits once more after
        /// Start.
        /// </summary>
        int oldScreenWidth;
        int oldScreenHeight;

        void Start()
        {
            designRatio = 640f / 1136f;
            screenRatio = (float)Screen.height / (float)Screen.width;

            ScaleCamera();
            FitSpriteRenderer();
            MoveRectTransform();
            StretchPlane();
            StretchBox2d();
        }

        void ScaleCamera()
        {
            Camera camera = GetComponent<Camera>();
            if (camera != null)
            {
                // A screen wider than 1136:640 keeps the visible height at 6.4 units (size 3.2). A
                // narrower one raises the height so the visible width stays 11.36 units: ratio
                // 0.75 gives size 0.75*1136/200 = 4.26 and width 8.52/0.75 = 11.36.
                if (designRatio > screenRatio)
                {
                    camera.orthographicSize = 640f / 200f;
                }
                else
                {
                    camera.orthographicSize = screenRatio * 1136f / 200f;
                }
            }
        }

        void FitSpriteRenderer()
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                float spriteWidth = sprite.sprite.bounds.size.x;
                float spriteHeight = sprite.sprite.bounds.size.y;
                // Visible height is twice the orthographic size, and the width is that height over
                // the ratio. For example, size 3.2 on a 2:1 screen gives 6.4 by 12.8, and the
                // sprite is stretched to it regardless of its own aspect.
                float height = Camera.main.orthographicSize * 2;
                float width = height / screenRatio;
                transform.localScale = new Vector2(width / spriteWidth, height / spriteHeight);
            }
        }

        void MoveRectTransform()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                // Places the pivot at the bottom-left of the root Canvas, measured from its
                // centre. Find returns null without a root object named Canvas, and the chained
                // call then throws.
                float sceneWidth = GameObject.Find("/Canvas").GetComponent<Canvas>().GetComponent<RectTransform>().rect.width;
                float sceneHeight = GameObject.Find("/Canvas").GetComponent<Canvas>().GetComponent<RectTransform>().rect.height;
                rectTransform.localPosition = new Vector2(-sceneWidth * 0.5f, -sceneHeight * 0.5f);
            }
        }

        void StretchPlane()
        {
            if (GetComponent<MeshFilter>() != null && Camera.main != null)
            {
                float height = Camera.main.orthographicSize * 2;
                float width = height / screenRatio;
                // X and Z are scaled so a mesh 10 units across in each direction covers the
                // visible area; Y stays 1.
                transform.localScale = new Vector3(width / 10, 1, height / 10);
            }
        }

        void StretchBox2d()
        {
            if (GetComponent<BoxCollider2D>() != null)
            {
                float height = Camera.main.orthographicSize * 2;
                float width = height / screenRatio;
                // The box is treated as 11.36 by 6.4 units at scale 1, so on a screen with the
                // design ratio both factors come out to 1.
                transform.localScale = new Vector3(width / (1136 / 100f), height / (640 / 100f), 1);
            }
        }

        void Update()
        {
            if (Screen.width != oldScreenWidth || Screen.height != oldScreenHeight)
            {
                oldScreenWidth = Screen.width;
                oldScreenHeight = Screen.height;
                screenRatio = (float)Screen.height / (float)Screen.width;
                ScaleCamera();
                FitSpriteRenderer();
                MoveRectTransform();
                StretchPlane();
                StretchBox2d();
            }
        }
    }
}
