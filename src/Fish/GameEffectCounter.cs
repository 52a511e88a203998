/*
 * Shows an integer counter in a TextMesh and plays small scale and fade animations on its own
 * GameObject. Start writes the initial zero, and each NumberAdd raises the count, rewrites the
 * text and pulses the object once.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectCounter : MonoBehaviour
    {
        public TextMesh text;
        private int count = 0;

        void Start()
        {
            Init();
        }

        private void Init()
        {
            text.text = count.ToString();
        }

        public void NumberAdd()
        {
            count++;
            text.text = count.ToString();
            AddEffect();
        }

        public void AddEffect()
        {
            // Jumps to 1.5 times the current scale, then scales by 0.666, so one pulse ends at 1.5
            // × 0.666 ≈ 0.999 of the size it started from.
            gameObject.RunAction(GAction.Sequence(
                GAction.ScaleBy(0f,1.5f,1.5f),
                GAction.ScaleBy(1f,0.666f,0.666f)
            ));
        }

        public void DisappareEffect(float delayTime = 0f)
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delayTime),
                GAction.BlendTo(1f,0f),
                GAction.RemoveSelf()
            ));
        }

        public void AppareEffect()
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.ScaleTo(0f,0f,0f),
                GAction.ScaleTo(0.5f,1f,1f)
            ));
        }
    }
}
