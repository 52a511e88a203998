/*
 * Chooses a fish for auto lock. It collects the fish on screen and takes the first id in
 * treasureTarget, or else in matchTarget, that is on screen; failing that, it takes the highest
 * scoring fish. It triggers auto_lock_fish with the fish id and seat, and when no fish is found it
 * retries every second while Wing.inst.autoLock stays true.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 自动锁定
    /// </summary>
    public class PlayerWingAutoLock : MonoBehaviour
    {
        /// <summary>
        /// Set once in Start, so it keeps the local seat from that moment.
        /// </summary>
        int seatId;

        void Start()
        {
            seatId = Game.seatId;
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        void OnEventAutoLock(params object[] arr)
        {
            int type = (int)arr[0];
            // Only type 0 starts a search, 0.1 s later; Invoke calls the method by name.
            if (type == 0)
            {
                Invoke("_OnEventAutoLock", 0.1f);
            }
        }

        void _OnEventAutoLock()
        {
            if (Wing.inst.autoLock == false)
            {
                return;
            }

            List<FishNode> fishes = GameView.inst.GetFishesInScreen();
            List<int> fishIds = new List<int>();
            List<int> fishResIds = new List<int>();
            List<int> fishScore = new List<int>();

            foreach (var fish in fishes)
            {
                fishIds.Add(fish.fishId);
                fishResIds.Add(fish.fishResId);
                fishScore.Add(Config.GetFish(fish.fishResId).score);
            }

            int lockTargetFishId = 0;
            List<int> targetFishResIds = null;

            // treasureTarget takes precedence over matchTarget, and within a list the earlier
            // resource ids come first.
            if (treasureTarget.Count > 0)
            {
                targetFishResIds = treasureTarget;
            }
            else if (matchTarget.Count > 0)
            {
                targetFishResIds = matchTarget;
            }

            if (targetFishResIds != null)
            {
                for (int i = 0; i < targetFishResIds.Count; i++)
                {
                    // IndexOf returns the first on-screen fish of that resource, so when two of
                    // the same kind are present, the one earlier in GetFishesInScreen wins.
                    int idx = fishResIds.IndexOf(targetFishResIds[i]);
                    if (idx != -1)
                    {
                        lockTargetFishId = fishIds[idx];
                        break;
                    }
                }
            }

            //如果场景内不存在目标鱼
            if (lockTargetFishId == 0)
            {
                // Starting from -1 lets a fish scoring 0 be picked, and the strict > keeps the
                // first fish on a tie; an empty screen leaves the id at 0.
                int maxScore = -1;
                for (int i = 0, iMax = fishResIds.Count; i < iMax; i++)
                {
                    int score = fishScore[i];
                    if (score > maxScore)
                    {
                        maxScore = score;
                        lockTargetFishId = fishIds[i];
                    }
                }
            }

            // Fires even when the id is 0.
            EventCenter.Trigger("auto_lock_fish", lockTargetFishId, seatId);

            if (lockTargetFishId == 0)
            {
                // The retry loop ends once a fish is found or autoLock is turned off.
                Invoke("_OnEventAutoLock", 1.0f);
            }
        }

        List<int> treasureTarget = new List<int>();
        List<int> matchTarget = new List<int>();
    }
}
