/*
 * Picks a local pose for a fish sprite based on the direction its parents face. Setup shows the
 * alternate angles and scales when the inherited facing points left, and the default pose
 * otherwise.
 */
using UnityEngine;

namespace Fish
{
    [ExecuteInEditMode]
    public class FishAdapter : MonoBehaviour
    {
        public Vector3 angles = Vector3.zero;
        public Vector3 scales = Vector3.one;

        public void Setup()
        {
            // The local rotation is reset first, so the world angle read next reflects only the
            // parents.
            transform.localEulerAngles = Vector3.zero;
            float angleZ = (transform.eulerAngles.z + 360f) % 360f;
            // The +360 and %360 normalise the angle. For example, a world angle of 180 picks the
            // configured pose; 0 or 300 picks identity.
            if (angleZ > 90f && angleZ < 270f)
            {
                transform.localEulerAngles = angles;
                transform.localScale = scales;
            }
            else
            {
                transform.localEulerAngles = Vector3.zero;
                transform.localScale = Vector3.one;
            }
        }
    }
}
