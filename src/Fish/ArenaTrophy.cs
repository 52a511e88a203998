/*
 * Pulses the trophy's scale with chained GAction steps: 0.1 s up to 1.2 and 0.1 s back, repeated
 * times over.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 竞技比赛积分旁的奖杯: 得分时闪动
    /// </summary>
    public class ArenaTrophy : MonoBehaviour
    {
        public void ShowTrophyAnimation(int times)
        {
            // Stopping actions and resetting the scale first makes a repeat call restart the pulse
            // instead of stacking one on another.
            gameObject.StopAllActions();
            transform.localScale = Vector3.one;
            gameObject.RunAction(GAction.Repeat(GAction.Sequence(
                GAction.ScaleTo(0.1f, 1.2f, 1.2f).Ease(EaseType.QuadOut),
                GAction.ScaleTo(0.1f, 1f, 1f).Ease(EaseType.QuadIn)), times));
        }
    }
}
