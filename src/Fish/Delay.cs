/*
 * Hides its GameObject on Start and switches it back on after delayTime seconds through a named
 * Invoke.
 */
using UnityEngine;

namespace Fish
{
    public class Delay : MonoBehaviour
    {
        public float delayTime = 1f;
        private void Start () {
            gameObject.SetActive (false);
            Invoke("DelayFunc", delayTime);
        }

        private void DelayFunc()
        {
            gameObject.SetActive (true);
        }
    }
}
