/*
 * Plays a particle effect where the primary button or a touch goes down, unless other code claims
 * that press. The static flags are shared by every instance. Update records the press and moves
 * the first child's RectTransform to the pointer through Position.Screen2UI.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UITouchEffect : MonoBehaviour
    {
        ParticleSystem particle;
        RectTransform rt;

        public static bool mouseButtonDown;
        public static bool colliderTouched;

        void Start()
        {
            Transform trans = transform.GetChild(0);
            particle = trans.GetComponent<ParticleSystem>();
            rt = trans.GetComponent<RectTransform>();
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseButtonDown = true;
                rt.anchoredPosition = Position.Screen2UI(Input.mousePosition);
            }
        }

        void LateUpdate()
        {
            // colliderTouched is expected to be set by other code during the same frame's Update.
            // Both flags are cleared afterwards, so a press counts for one frame only.
            if (mouseButtonDown && !colliderTouched)
            {
                particle.Play();
            }

            mouseButtonDown = false;
            colliderTouched = false;
        }
    }
}
