/*
 * Keeps one explosion area's serialized center offset and size.
 */
using UnityEngine;

namespace Fish
{
    // 鱼身上的金币爆炸点: 擒杀BOSS后在这些点(相对节点位置的中心, 大小)爆出金币
    public class FishGoldExplodeNode : MonoBehaviour
    {
        public Vector2 center = Vector2.zero;
        public float size = 1f;
    }
}
