/*
 * Counts calls to OnAnimPlayEnd and raises EVT_ANIM_LIUGUANG_PLAY on the second one only; enabling
 * or disabling resets the count, so the event fires at most once per activation.
 */
using UnityEngine;

namespace Fish
{
    public class NewbieLiuguangAnim : MonoBehaviour
    {
        int loopCount;
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnEnable()
        {
            loopCount = 0;
        }

        void OnDisable()
        {
            loopCount = 0;
        }

        public void OnAnimPlayEnd()
        {
            loopCount++;
            if(loopCount == 2)
            {
                EventCenter.Trigger("EVT_ANIM_LIUGUANG_PLAY");
            }
        }

    }
}
