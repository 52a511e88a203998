/*
 * A link bullet that stretches from just past the fire position to the locked fish and keeps a net
 * prefab on it. It follows the same setup as BulletNode109: a fixed duration that is 166 with
 * speed-up, otherwise cooldown times 1000. LinkFish runs on init and on every Step while a fish is
 * locked. It differs in the stretch formula, and in what happens on release: once the fish is
 * gone, Step lerps the node toward the end point. MoveFreely reports a hit on the current fish and
 * then releases it.
 */
using UnityEngine;

namespace Fish
{
    public class BulletNodeLink : BulletNode
    {
        private Vector2 catchPos;
        private Transform net;
        private double time;
        protected override void InitTransform(int weaponId, Vector2 ptView, FishNode fishNode)
        {
            base.InitTransform(weaponId, ptView, fishNode);

            time = Wing.inst.speedUp ? 166 : Config.GetWeapon(weaponId).cooldown * 1000;
            LinkFish();

            string netName = "net_108_violent";
            net = Asset.LoadPrefab<Transform>(transform.parent, "ui_fire", netName);
            net.localPosition = catchPos;

        }

        /// <summary>
        /// With no fish, the node slides from srcPoint to the last anchor instead of re-linking.
        /// </summary>
        protected override void Step(float alpha)
        {
            if (fishNode == null)
            {
                cachedTrans.localPosition = Vector2.Lerp(srcPoint, dstPoint, alpha);
            }
            else
            {
                LinkFish();
                if (net)
                {
                    net.localPosition = catchPos;
                }
            }
        }

        /// <summary>
        /// Recomputes the link each call, because the fish moves between frames.
        /// </summary>
        private void LinkFish()
        {
            if (fishNode == null)
                return;

            dstPoint = fishNode.GetAnchor();
            Vector2 endPos = Position.View2UI(dstPoint);
            Vector2 firePos = Position.GetFirePositionUI(seatId);
            Vector2 startPos = Position.UI2View(firePos);
            // Starts the link one unit from the fire position, toward the fish.
            Vector2 dir = (endPos - firePos).normalized;
            startPos += dir;
            // The stretch is shorter than the full distance. For example, 740 units gives (740 -
            // 100) / 640 = 1.0.
            float distance = Vector2.Distance(endPos, firePos) - 100;
            float scaleY = distance / 640;
            transform.localScale = new Vector3(1, scaleY, 1);

            transform.localPosition = startPos;

            catchPos = dstPoint;
        }

        // 移动鱼群
        protected override void MoveToFish()
        {
            // 碰撞检测
            enableCollide = false;

            // 获取当前点和终点
            srcPoint = cachedTrans.localPosition;
            dstPoint = fishNode.GetAnchor();

            srcTick = Utils.Tick;
            dstTick = srcTick + (long)time;
        }

        /// <summary>
        /// Always reports through GameView.inst, then releases the fish so later Steps take the
        /// lerp branch. It does nothing if no fish is locked.
        /// </summary>
        public override void MoveFreely()
        {
            if (fishNode)
            {
                GameView.inst.BulletHit(seatId, bulletId, fishNode.fishId, dir);
                fishNode = null;
            }
        }

        protected override void DieEffect()
        {
        }
    }
}
