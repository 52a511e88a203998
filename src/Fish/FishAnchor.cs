/*
 * Holds the marker effects for one point on a fish. The lock, match and target markers are each
 * loaded lazily as children of cachedTrans, created at most once, and destroyed and forgotten by
 * their Clear methods. Each marker's local scale is the inverse of the anchor's lossy scale, so it
 * keeps its own size whatever the fish's scale. Every frame, Update pins the markers to the
 * anchor's world position, shifted by zDepth on z, and resets their rotation so they do not turn
 * with the fish. ShowMark and HideMark only toggle markers that already exist.
 */
using UnityEngine;

namespace Fish
{
    public class FishAnchor : MonoBehaviour
    {
        public Transform cachedTrans;
        /// <summary>
        /// Subtracted from each marker's world z every frame.
        /// </summary>
        public float zDepth;

        private Transform lockMark;
        private Transform matchMark;
        private Transform targetMark;

        /// <summary>
        /// 创建锁定标记（一次性播放）
        /// </summary>
        public void SetLockMark(bool isAnim)
        {
            if (lockMark == null)
            {
                lockMark = Asset.LoadPrefab<Transform>(cachedTrans, "effect", "lock_mark");
                // Cancels the parent's scale. For example, a lossy scale of 2 gives 0.5.
                float sx = 1.0f / cachedTrans.lossyScale.x;
                float sy = 1.0f / cachedTrans.lossyScale.y;
                float sz = 1.0f / cachedTrans.lossyScale.z;
                lockMark.localScale = new Vector3(sx, sy, sz);
                GameObject effCache = lockMark.GetChild(0).gameObject;
                // Only the first call uses isAnim. With it, the effect starts at ten times its
                // size and shrinks to normal in 0.4 s while rotating 180 degrees every 3 s,
                // repeated 100 times. Without it, the rotation repeats forever.
                if (isAnim)
                {
                    effCache.transform.localScale = new Vector3(10, 10, 10);
                    effCache.RunAction(
                        GAction.Spawn(
                            GAction.ScaleTo(0.4f, 1, 1, 1),
                            GAction.Repeat(GAction.RotateBy(3f, 180), 100)
                        )
                    );
                }
                else
                {
                    effCache.RunAction(
                        GAction.RepeatForever(GAction.RotateBy(3f, 180))
                    );
                }
            }
        }

        /// <summary>
        /// 销毁锁定标记
        /// </summary>
        public void ClearLockMark()
        {
            if (lockMark != null)
            {
                Destroy(lockMark.gameObject);
                lockMark = null;
            }
        }

        /// <summary>
        /// 创建附近鱼的标记
        /// </summary>
        public void SetMatchMark()
        {
            if (matchMark == null)
            {
                matchMark = Asset.LoadPrefab<Transform>(cachedTrans, "effect", "match_mark");
                float sx = 1.0f / cachedTrans.lossyScale.x;
                float sy = 1.0f / cachedTrans.lossyScale.y;
                float sz = 1.0f / cachedTrans.lossyScale.z;
                matchMark.localScale = new Vector3(sx, sy, sz);
                matchMark.GetChild(0).gameObject.RunAction(
                    GAction.RepeatForever(GAction.RotateBy(3, 180))
                );
            }
        }

        /// <summary>
        /// 清除附近鱼的标记
        /// </summary>
        public void ClearMatchMark()
        {
            if (matchMark != null)
            {
                Destroy(matchMark.gameObject);
                matchMark = null;
            }
        }

        /// <summary>
        /// 创建目标位置标记
        /// </summary>
        public void SetTargetMark()
        {
            if (targetMark == null)
            {
                targetMark = Asset.LoadPrefab<Transform>(cachedTrans, "effect", "target_mark");
                float sx = 1.0f / cachedTrans.lossyScale.x;
                float sy = 1.0f / cachedTrans.lossyScale.y;
                float sz = 1.0f / cachedTrans.lossyScale.z;
                targetMark.localScale = new Vector3(sx, sy, sz);
            }
        }

        /// <summary>
        /// 清除目标位置标记
        /// </summary>
        public void ClearTargetMark()
        {
            if (targetMark != null)
            {
                Destroy(targetMark.gameObject);
                targetMark = null;
            }
        }

        /// <summary>
        /// Does nothing for markers that were never created or have been cleared.
        /// </summary>
        public void ShowMark()
        {
            if (lockMark != null) lockMark.gameObject.SetActive(true);
            if (matchMark != null) matchMark.gameObject.SetActive(true);
            if (targetMark != null) targetMark.gameObject.SetActive(true);
        }

        public void HideMark()
        {
            if (lockMark != null) lockMark.gameObject.SetActive(false);
            if (matchMark != null) matchMark.gameObject.SetActive(false);
            if (targetMark != null) targetMark.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clearing cachedTrans lets FishAnchorGroup's null check treat this anchor as gone.
        /// </summary>
        private void OnDestroy()
        {
            cachedTrans = null;
        }

        private void Update()
        {
            if (lockMark != null)
            {
                // Markers are re-positioned in world space each frame, so they track the fish even
                // while it rotates.
                lockMark.position = cachedTrans.position - new Vector3(0, 0, zDepth);
                lockMark.rotation = Quaternion.identity;
            }

            if (matchMark != null)
            {
                matchMark.position = cachedTrans.position - new Vector3(0, 0, zDepth);
                matchMark.rotation = Quaternion.identity;
            }

            if (targetMark != null)
            {
                // The target marker also sits 0.5 units above the anchor.
                targetMark.position = cachedTrans.position - new Vector3(0f, -0.5f, zDepth);
                targetMark.rotation = Quaternion.identity;
            }
        }
    }
}
