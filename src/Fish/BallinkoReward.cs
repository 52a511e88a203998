/*
 * Free-round reward popup. It shows the chip amount, adds it straight to gold, raises
 * show_paid_effect when the player collects, and asks for pop notices when destroyed outside a
 * game.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{

    public class BallinkoReward : MonoBehaviour
    {
        public Text textChip;

        private void Awake()
        {
            Audio.PlayEffect("reward");
        }

        private void Start()
        {
            textChip.text = "x" + Utils.GetGainNumberString(Ballinko.inst.chipNum);
            // The gold is added at once rather than through a delayed property event; the cast to
            // int truncates.
            HandlerPlayerProperty.inst.AddGold((int)Ballinko.inst.chipNum);
        }

        public void OnBtnReceive()
        {
            EventCenter.Trigger("evt_ballinko_show_paid_effect");
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            // check_pop_notice is raised only when no game is playing.
            if (!Game.playing)
            {
                EventCenter.Trigger("check_pop_notice");
            }
        }
    }

}
