/*
 * Declares an empty MonoBehaviour that carries no data or behaviour of its own.
 */
using UnityEngine;

namespace Fish
{

    public class GameEffectPositionNode : MonoBehaviour
    {
    }

}
