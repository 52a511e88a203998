/*
 * Gives its object a random whole-degree z rotation from 0 to 359 on start.
 */
using UnityEngine;

namespace Fish
{
    public class BulletRandomRotate : MonoBehaviour
    {
        void Start()
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Random.Range(0, 360)));
        }
    }
    
}
