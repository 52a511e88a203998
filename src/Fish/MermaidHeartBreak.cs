/*
 * Replays a heart's break animation from the start when MermaidGame's ink arrives.
 */
using UnityEngine;

namespace Fish {
public class MermaidHeartBreak : MonoBehaviour
{
    public Animator ani;
    void Start()
    {
        
    }

    public void PlayMermaidHeartBreak()
    {
        ani.Play("mermaid_life",0,0f);
    }

}
}
