/*
 * Starts single mode by calling Game.InitSingleMode once in Start; its other methods are empty.
 */
using UnityEngine;

namespace Fish
{
    public class PlayerGuideSingleMode : MonoBehaviour
    {
        private void Start()
        {
            Game.InitSingleMode();
        }

        private void Update()
        {
        }

        private void CacheTrack()
        {
        }
    }
}
