/*
 * Entry component for one spawned fish. Init passes the spawn data to a FishController for
 * movement and a FishView for visuals, and marks the fish alive. Collision and range queries
 * answer false unless the fish is both alive and on screen. Mark, anchor and prediction calls
 * forward to the controller when it exists. Die clears all marks, flags the fish dead and lets the
 * controller and view play out the death. It then destroys the object at once for ReachPathEnd, or
 * after 3 seconds for other reasons.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 单鱼入口点
    /// </summary>
    public class FishNode : MonoBehaviour
    {
        /// <summary>
        /// Copied in Init so owners such as GameView can read the ids directly.
        /// </summary>
        [HideInInspector]
        public int fishResId;
        [HideInInspector]
        public int fishId;
        
        /// <summary>
        /// Spacing this fish takes in GameView's z stacking; GenFish adds it before and after the
        /// fish's own z.
        /// </summary>
        public float zDepth;

        public FishController controller;
        public FishView fishView;
        public FishCollider[] colliders;

        /// <summary>
        /// True from Init until Die; it gates the collision and range checks, so a dying fish
        /// cannot be hit during its removal delay.
        /// </summary>
        private bool isAlive;

        public void Init(int fishResId, int fishId, int pathId, double enterTime, double frozenTime, bool isSingleMode = false)
        {
            this.fishResId = fishResId;
            this.fishId = fishId;
            this.controller.Init(fishResId, fishId, pathId, enterTime, frozenTime, isSingleMode);
            this.fishView.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            this.isAlive = true;
        }

        public virtual void SetZ(float z)
        {
            // Only the view child moves in z; the root keeps the path position set by the
            // controller.
            fishView.transform.localPosition = new Vector3(0, 0, z);
        }

        public bool CheckCollision(Vector3 ptView)
        {
            if (!controller.isInScreen || !isAlive) return false;
            for (int i = 0, size = colliders.Length; i < size; i++)
            {
                // Null or destroyed colliders are skipped; the first collider that reports a hit
                // returns true.
                if (colliders[i] && colliders[i].CheckCollision(ptView))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            if (!controller || !controller.isInScreen || !isAlive) return false;
            for (int i = 0, size = colliders.Length; i < size; i++)
            {
                if (colliders[i] && colliders[i].CheckCollision(ptA, ptB, width))
                {
                    return true;
                }
            }
            return false;
        }

        // 判断是否在给定的范围内（根据中心坐标，按圆形范围判断，此坐标点系统使用世界坐标）
        public bool CheckInRange(Vector2 ptWorld, float radiusSquared)
        {
            if (!controller || !controller.isInScreen || !isAlive) return false;
            // Squared distances avoid a square root; the node's world position is used, not the
            // anchor.
            return Utils.DistanceSquared(this.transform.position, ptWorld) < radiusSquared;
            
        }

        public Vector2 GetAnchor()
        {
            if (controller)
            {
                return controller.GetAnchor();
            }
            // With no controller the origin is returned.
            return new Vector2(0, 0);
        }

        public void SetLockMark(bool isAnim)
        {
            if (controller)
            {
                controller.SetLockMark(isAnim);
            }
        }

        public void ClearLockMark()
        {
            if (controller)
            {
                controller.ClearLockMark();
            }
        }

        public void SetMatchMark()
        {
            if (controller)
            {
                controller.SetMatchMark();
            }
        }

        public void ClearMatchMark()
        {
            if (controller)
            {
                controller.ClearMatchMark();
            }
        }

        public void SetTargetMark()
        {
            if (controller)
            {
                controller.SetTargetMark();
            }
        }

        public void ClearTargetMark()
        {
            if (controller)
            {
                controller.ClearTargetMark();
            }
        }

        public Vector2 CalcNextPosition(float time)
        {
            if (controller)
            {
                return controller.CalcNextPosition(time);
            }
            return new Vector2(0, 0);
        }

        public virtual void OnBulletHit()
        {
            fishView.OnBulletHit();
        }

        public void Freeze()
        {
            controller.Freeze();
            fishView.Freeze();
        }

        public void Unfreeze(double frozenTime, double unfrozenTime)
        {
            // Reactivates the game object before movement and the view resume.
            gameObject.SetActive(true);
            controller.Unfreeze(frozenTime, unfrozenTime);
            fishView.Unfreeze();
        }

        /// <summary>
        /// Stops movement only; the view is not frozen, unlike Freeze.
        /// </summary>
        public void StopMove()
        {
            controller.Freeze();
        }

        public void ContinueMove(double frozenTime, double unfrozenTime)
        {
            gameObject.SetActive(true);
            controller.Unfreeze(frozenTime, unfrozenTime);
        }

        public void Die(int reason, int seatId=0, List<MsgCommonItem> items=null, float dirx=0, float diry=0)
        {
            // Marks are cleared and isAlive dropped before the death effects, so no further hits
            // or marks apply to this fish.
            ClearLockMark();
            ClearMatchMark();
            ClearTargetMark();
            this.isAlive = false;
            controller.Die(reason, dirx, diry);
            fishView.Die(reason, seatId, items);
            if (reason == (int)FishDieReason.ReachPathEnd)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Destroy(this.gameObject, 3);
            }
        }
    }
}
