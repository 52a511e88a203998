/*
 * Plays one of three fire-effect states on a Ballinko button's Animator. PlayEffectSelect
 * crossfades on layer 0 with zero transition time, so the switch is immediate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class BallinkoButton : MonoBehaviour
    {
        public Animator ani;
        public Text textIdx;
        public int idx = 0;

        public void PlayEffectShowNum()
        {
            ani.Play("a_ballinko_heat_fire_change02");
        }

        public void PlayEffectSelect()
        {
            ani.CrossFade("a_ballinko_heat_fire", 0, 0);
        }

        public void SetDefault()
        {
            ani.Play("a_ballinko_heat_fire_change01");
        }
    }
}
