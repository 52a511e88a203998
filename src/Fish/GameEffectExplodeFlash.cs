/*
 * When it starts, places a flash at pt, grows it to 1.5 scale, then shrinks it to 0.1 while fading
 * it out, and removes it.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectExplodeFlash : MonoBehaviour
    {
        public Vector2 pt;

        void Start()
        {
            transform.localPosition = pt;
            gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.1f,1.5f,1.5f),
                GAction.Spawn(
                    GAction.ScaleTo(0.16666667f,0.1f,0.1f),
                    GAction.FadeTo(0.16666667f,0f)
                ),
                GAction.RemoveSelf()
            ));
        }
    }
}
