/*
 * Shows the wing prefab for one player. Init loads the wing from playerInfo.dressWing. A
 * wing_dress event for that user destroys the old wing and loads the prefab named 10000 plus the
 * new id, rotating it for seats 3 and up. Both paths then start the standby loop on every
 * SkeletonGraphic under the wing.
 */
using UnityEngine;
using Spine.Unity;

namespace Fish
{
    /// <summary>
    /// 玩家翅膀
    /// </summary>
    public class PlayerWing : MonoBehaviour
    {
        PlayerInfo playerInfo;
        int relativeSeat;
        Vector2 wingPos;
        GameObject wingGo;

        void OnEnable()
        {
            EventCenter.Listen("wing_dress", OnEventWingDress);
        }

        void OnDisable()
        {
            EventCenter.Ignore("wing_dress", OnEventWingDress);
        }

        /// <summary>
        /// Must run before any wing_dress event arrives, because the handler reads
        /// playerInfo.userId.
        /// </summary>
        public void Init(PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;

            int wingId = _playerInfo.dressWing;
            // 0 means no wing, and wingGo stays null.
            if (wingId == 0)
            {
                return;
            }

            wingGo = Asset.LoadPrefab(transform, "ui_wing", wingId.ToString());

            InitWingAnimation();
        }

        void OnEventWingDress(params object[] arr)
        {
            //装备新翅膀
            long userId = (long)arr[0];

            // arr[0] must be a boxed long, because unboxing another numeric type throws.
            if (playerInfo.userId != userId)
            {
                return;
            }

            int wingId = (int)arr[1];
            if (wingGo != null)
            {
                Destroy(wingGo);
            }

            // For example, wingId 5 loads prefab "10005", while Init uses dressWing without the
            // offset.
            wingGo = Asset.LoadPrefab(transform, "ui_wing", (10000 + wingId).ToString());
            if (wingGo == null)
            {
                return;
            }

            // Relative seats 3 and above get the wing turned 180 degrees.
            if (relativeSeat >= 3)
            {
                wingGo.transform.localEulerAngles = new Vector3(0, 0, 180);
            }

            InitWingAnimation();
        }

        void InitWingAnimation()
        {
            if (wingGo == null)
            {
                return;
            }

            SkeletonGraphic[] skeletonGraphicArray = wingGo.GetComponentsInChildren<SkeletonGraphic>();
            if (skeletonGraphicArray != null)
            {
                foreach (SkeletonGraphic skeletonGraphic in skeletonGraphicArray)
                {
                    // With a delay of 0, standby is queued on track 0 and loops.
                    skeletonGraphic.AnimationState.AddAnimation(0, "standby", true, 0);
                }
            }
        }
    }
}
