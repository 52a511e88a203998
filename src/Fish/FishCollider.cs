/*
 * Base hit test with a point overload and a segment overload. Both return false here, so
 * subclasses supply the actual shape.
 */
using UnityEngine;

namespace Fish
{
    public class FishCollider : MonoBehaviour
    {
        public virtual bool CheckCollision(Vector3 ptWorld)
        {
            return false;
        }

        public virtual bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
        {
            return false;
        }
    }
}
