/*
 * Turns the transform each frame by the rotate Euler angles until Pause is called, and Resume
 * starts it again. The rate is per frame, because Time.deltaTime is not applied.
 */
using UnityEngine;

namespace Fish
{
    public class EffectRotate : MonoBehaviour 
    {
        public Vector3 rotate = Vector3.zero;
        bool isPause;
        void Update () {
            if(rotate != Vector3.zero && !isPause)
            {
                this.transform.Rotate (rotate);
            }
        }

        public void Pause()
        {
            isPause = true;
        }

        public void Resume()
        {
            isPause = false;
        }



    }
}
