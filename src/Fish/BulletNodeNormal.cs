/*
 * Standard bullet. Step places it at the interpolated point between the path's start and end.
 * While a fish is locked, the end is re-read from the fish anchor every frame and the sprite is
 * re-aimed with Rotate. DieEffect spawns the hit prefab of the player's cannon at the bullet's
 * position, picking the fury or normal variant from the player's state.
 */
using UnityEngine;

namespace Fish
{
    public class BulletNodeNormal : BulletNode
    {
        protected override void Step(float alpha)
        {
            if (fishNode == null)
            {
                //在没有鱼的情况下；可能是别人的技能打到鱼了;直接按设置动画结束
                cachedTrans.localPosition = Vector2.Lerp(srcPoint, dstPoint, alpha);
            }
            else
            {
                // Re-reading the anchor each frame lets the bullet curve after a moving fish while
                // still arriving when alpha reaches 1.
                dstPoint = fishNode.GetAnchor();
                Vector2 ptView = Vector2.Lerp(srcPoint, dstPoint, alpha);
                cachedTrans.localPosition = ptView;

                Rotate(dstPoint - srcPoint);
            }
        }

        protected override void DieEffect()
        {
            // 特效
            string effectName;
            // The player is looked up by seatId, so the effect follows the shooter's cannon, not
            // the local player's.
            if (Game.players.Get(seatId).isFury)
            {
                effectName = Config.GetCannon(Game.players.Get(seatId).cannonId).fury_bullet_node;
                // In fury, cannon 109 with a positive "109" entry in rareGunDict uses net_default
                // instead of the configured prefab.
                if (Game.players.Get(seatId).cannonId == 109 && Game.players.Get(seatId).rareGunDict["109"] > 0)
                {
                    effectName = "net_default";
                }
            }
            else
            {
                effectName = Config.GetCannon(Game.players.Get(seatId).cannonId).fire_bullet_node;
            }
            Asset.LoadPrefab<Transform>(transform.parent, "ui_fire", effectName).localPosition = cachedTrans.localPosition;
        }
    }
}
