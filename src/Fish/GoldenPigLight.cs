/*
 * Sets the Animator's aniType integer parameter to the given animation type.
 */
using UnityEngine;

namespace Fish
{
    public class GoldenPigLight : MonoBehaviour
    {
        public Animator ani;
        public void SetAnimator(int type)
        {
            ani.SetInteger("aniType", type);
        }
    }
}
