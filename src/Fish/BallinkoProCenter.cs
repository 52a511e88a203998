/*
 * Plays named animator states, one layer per reward peg, with an optional sound chosen by layer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoProCenter:MonoBehaviour
    {
        public Animator animator;

        /// <summary>
        /// Layer 2 gets the pop sound, layers 0 and 1 share the synthesis sound, and other layers
        /// get none; the state always restarts from normalized time 0.
        /// </summary>
        public void PlayBallEffect(string effectName,int layer = 0, bool isNeedEffect = true)
        {
            if (isNeedEffect)
            {
                if (layer == 2)
                {
                    Audio.PlayEffect("activity_ballinkoheat_bounce_middle_pop");
                }
                else if (layer == 1)
                {
                    Audio.PlayEffect("activity_ballinkoheat_item_synthesis");
                }
                else if (layer == 0)
                {
                    Audio.PlayEffect("activity_ballinkoheat_item_synthesis");
                }
            }            
            animator.Play(effectName, layer, 0f);
        }
    }
}
