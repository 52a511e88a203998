/*
 * Once AutoSpin resets the rotation to zero, Update turns the model about its local Y at spinSpeed
 * degrees per second; at 30 a full turn takes 12 seconds.
 */
using UnityEngine;

namespace Fish
{
    // 神器模型: 自动旋转展示
    public class ArtifactModels : MonoBehaviour
    {
        public float spinSpeed = 30f;
        private bool spinning;

        public void AutoSpin()
        {
            transform.localEulerAngles = Vector3.zero;
            spinning = true;
        }

        void Update()
        {
            if (spinning)
            {
                transform.Rotate(0, Time.deltaTime * spinSpeed, 0, Space.Self);
            }
        }
    }
}
