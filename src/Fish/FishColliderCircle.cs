/*
 * Circle hit test centred on cachedTrans, with the radius scaled once in Awake by the x lossy
 * scale. The point test compares squared XY distance with the squared radius. The segment test
 * reports a hit when Utils.GetIntersectPoint finds that the segment crosses the circle's diameter
 * at right angles to it.
 */
using UnityEngine;

namespace Fish
{
    public class FishColliderCircle : FishCollider
    {
        public Transform cachedTrans;
        public float radius;
        // 
        private float _radius;
        private float sqrRadius;

        private void Awake()
        {
            Vector3 scale = cachedTrans.lossyScale;
            // Only the x scale is used. For example, radius 1 at scale 2 gives 2, and sqrRadius 4.
            _radius = radius * scale.x;
            sqrRadius = _radius * _radius;
        }

        public override bool CheckCollision(Vector3 ptWorld)
        {
            Vector3 delta = ptWorld - cachedTrans.position;
            return delta.x * delta.x + delta.y * delta.y <= sqrRadius;
        }

        public override bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            //有向线段的方向单位向量方方向矩形右侧的垂直向量
            Vector2 vecNormal = (ptB - ptA).normalized;
            // Rotating the direction by 90 degrees and scaling by the radius gives the diameter's
            // half-vector, at right angles to A to B.
            Vector2 vecTrans = new Vector2(vecNormal.y, -vecNormal.x) * _radius;
            //移动后的半径向量
            Vector2 ptTss = (Vector2)cachedTrans.position + vecTrans;
            Vector2 ptTssR = (Vector2)cachedTrans.position - vecTrans;

            Vector2 ptIntersect = default(Vector2);
            return Utils.GetIntersectPoint(ptA, ptB, ptTss, ptTssR, ref ptIntersect);
        }
    }
}
