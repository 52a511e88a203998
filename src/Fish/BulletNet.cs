/*
 * Destroys its own game object two seconds after it starts.
 */
using UnityEngine;

namespace Fish
{
    public class BulletNet : MonoBehaviour
    {
        void Start()
        {
            Destroy(gameObject, 2f);
        }
    }
    
}
