/*
 * Spawns timed clones of its own GameObject. Start schedules the repeat method after
 * StartDelayTime and deactivates the original. Each call clones the object under the same parent,
 * with the clone's Repeat disabled, destroys the clone after DestoryTime, reactivates the original
 * and reschedules itself after InvokeTime.
 */
using UnityEngine;

namespace Fish
{
    public class Repeat : MonoBehaviour
    {
        private int repatCounter;

        public bool RepeatForever;

        public float StartDelayTime;

        public int RepeatTime = 4;

        public float InvokeTime = 1.0f;

        public float DestoryTime = 1.0f;

        // Use this for initialization
        void Start()
        {
            if (!RepeatForever)
            {
                Invoke("RepeatFunc", StartDelayTime);
            }
            else
            {
                Invoke("RepeatForeverFunc", StartDelayTime);
            }

            gameObject.SetActive(false);
        }

        private void RepeatFunc()
        {
            // For example, with RepeatTime 4, four clones are made and then rescheduling stops.
            if (repatCounter >= RepeatTime)
            {
                return;
            }
            gameObject.SetActive(true);
            var clone = Object.Instantiate(gameObject, transform.parent);
            // A disabled behaviour never gets Start, so clones neither hide themselves nor spawn
            // clones.
            clone.GetComponent<Repeat>().enabled = false;
            Destroy(clone, DestoryTime);
            repatCounter++;

            Invoke("RepeatFunc", InvokeTime);
        }
        private void RepeatForeverFunc()
        {
            var clone = Object.Instantiate(gameObject, transform.parent);
            clone.GetComponent<Repeat>().enabled = false;

            Destroy(clone, DestoryTime);
            gameObject.SetActive(true);
            Invoke("RepeatForeverFunc", InvokeTime);
        }
    }
}
