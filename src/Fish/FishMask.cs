/*
 * Each frame after movement, copies the world x and y of up to two targets into the renderer's
 * material so the mask shader can cut holes there. A missing target leaves its last values in
 * place.
 */
using UnityEngine;

namespace Fish
{
    // BOSS出场的暗色遮罩: 每帧把两个目标(鱼身, 光圈)的位置交给遮罩材质, 遮罩在目标处镂空
    public class FishMask : MonoBehaviour
    {
        public Transform target1;
        public Transform target2;

        private Renderer render;

        private void Awake()
        {
            render = GetComponent<Renderer>();
        }

        private void LateUpdate()
        {
            if (render == null)
            {
                return;
            }
            // Renderer.material gives this renderer its own material instance, so the values do
            // not reach other objects sharing the material.
            Material mat = render.material;
            if (target1 != null)
            {
                mat.SetFloat("_Target1X", target1.position.x);
                mat.SetFloat("_Target1Y", target1.position.y);
            }
            if (target2 != null)
            {
                mat.SetFloat("_Target2X", target2.position.x);
                mat.SetFloat("_Target2Y", target2.position.y);
            }
        }
    }
}
