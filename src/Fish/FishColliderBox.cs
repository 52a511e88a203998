/*
 * Box hit test centred on cachedTrans. Awake precomputes half-extents, scaled by the lossy scale
 * at that moment, along with squared distances used for quick accepts and rejects. The point test
 * rejects far points, accepts points close to the centre, and otherwise rotates the offset into
 * box space and checks it against the half-extents. The segment test treats the box as its XY
 * bounding circle, widened by the width argument.
 */
using UnityEngine;

namespace Fish
{
    public class FishColliderBox : FishCollider
    {
        public Transform cachedTrans;
        public Vector3 size;
        //
        private float sx;
        private float sy;
        private float sz;
        private float sqrDistMax;
        private float sqrDistMaxXY;
        private float sqrDistMin;
        //
        private void Awake()
        {
            Vector3 scale = cachedTrans.lossyScale;
            sx = size.x * 0.5f * scale.x;
            sy = size.y * 0.5f * scale.y;
            sz = size.z * 0.5f * scale.z;
            // Squared half-diagonal. For example, half-extents 3, 4 and 0 give 25.
            sqrDistMax = sx * sx + sy * sy + sz * sz;
            float m = Mathf.Min(Mathf.Min(sx, sy), sz);
            sqrDistMin = m * m;
            sqrDistMaxXY = sx * sx + sy * sy;
        }

        public override bool CheckCollision(Vector3 ptWorld)
        {
            Vector3 delta = ptWorld - cachedTrans.position;
            float sqrDistXY = delta.x * delta.x + delta.y * delta.y;
            // Points farther in XY than the half-diagonal cannot be inside, whatever the rotation.
            if (sqrDistXY > sqrDistMax)
            {
                return false;
            }
            // Points within the smallest half-extent are inside at any rotation.
            if (sqrDistXY <= sqrDistMin)
            {
                return true;
            }
            //
            Vector3 local = ptWorld - cachedTrans.position;
            // Depth is dropped before the inverse rotation, so the z tested below comes only from
            // that rotation.
            local.z = 0;
            local = Quaternion.Inverse(cachedTrans.rotation) * local;
            float x = local.x;
            float y = local.y;
            float z = local.z;
            if (x > -sx && x < sx && y > -sy && y < sy)
            {
                if ((sz <= 0) || (z > -sz && z < sz))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            Vector2 v1 = cachedTrans.position - (Vector3)ptA;
            Vector2 v2 = cachedTrans.position - (Vector3)ptB;
            float proj = Vector2.Dot(v1, (ptB - ptA).normalized);
            float projIn = Vector2.Dot(v2, (ptB - ptA).normalized);
            // A hit needs the centre's perpendicular distance to the line to be under the widened
            // radius, and A and B to lie on opposite sides of the centre. For example,
            // half-extents 3 and 4 with width 1 give a squared limit of 25 + 1 = 26.
            if (v1.SqrMagnitude() - proj * proj < (sqrDistMaxXY + width * width) && Mathf.Sign(proj) != Mathf.Sign(projIn))
            {
                return true;
            }
            return false;
        }
    }
}
