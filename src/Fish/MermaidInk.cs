/*
 * Ink blot that plays its witch animation after an optional delay in seconds; MermaidGame passes 0
 * or 1.
 */
using UnityEngine;

namespace Fish {
public class MermaidInk : MonoBehaviour
{
    public Animator ani;

    public void PlayMermaidInk(float delay =0)
    {
        gameObject.RunAction(GAction.Sequence(
            GAction.DelayTime(delay),
        GAction.CallFunc(() => {
            ani.Play("mermaid_coin_animate_witch_black", 0, 0f);
            }))
            );
    }

}
}
