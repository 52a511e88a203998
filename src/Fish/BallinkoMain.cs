/*
 * Root controller of the Ballinko screen. Start picks the intro animation from
 * Ballinko.inst.gameType, and four EventCenter events drive the rest while the object is enabled.
 * The close event destroys the object, the paid-effect and pro events play the same animation, and
 * a tip prefab loads four seconds after the paid-effect event and is removed by the pro event. On
 * disable it unsubscribes, stops a sound and resets the shared Ballinko state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class BallinkoMain : MonoBehaviour
    {
        /// <summary>
        /// Matched against the int gameType: 1 plays the pro intro, and any other value, including
        /// the -1 that Release leaves, plays the normal one.
        /// </summary>
        private enum BallinkoType
        {
            Free = 0,
            Paid = 1
        };

        public Animator ani;

        public BallinkoNormal pro;
        public BallinkoNormal normal;

        public GameObject ballinkoTip;

        void Start()
        {
            if (Ballinko.inst.gameType == (int)BallinkoType.Paid)
            {
                ani.Play("a_ballinko_heat_pro");
            }
            else
            {
                ani.Play("a_ballinko_heat");
            }

        }

        private void OnEnable()
        {
            // Every Listen here has a matching Ignore in OnDisable with the same handler, so no
            // subscription outlives the enabled period.
            EventCenter.Listen("evt_ballinko_show_paid_effect", OnEvtBallinkoEnd);
            EventCenter.Listen("evt_ballinko_close", OnEvtBallinkoClose);
            EventCenter.Listen("evt_ballinko_show_reward", OnEvtBallinkoShowReward);
            EventCenter.Listen("evt_ballinko_show_pro", OnEvtBallinkoBuySuccess);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_ballinko_show_paid_effect", OnEvtBallinkoEnd);
            EventCenter.Ignore("evt_ballinko_close", OnEvtBallinkoClose);
            EventCenter.Ignore("evt_ballinko_show_reward", OnEvtBallinkoShowReward);
            EventCenter.Ignore("evt_ballinko_show_pro", OnEvtBallinkoBuySuccess);

            Audio.StopEffect("activity_free_coin_effect");

            // Destroying the object through the close event runs OnDisable first, so closing the
            // screen also wipes the shared state.
            Ballinko.inst.Release();
        }

        private void OnEvtBallinkoClose(params object[] arr)
        {
            Destroy(gameObject);
        }

        private void DelayForTip()
        {
            ballinkoTip = Asset.LoadPrefab(transform, "ui_ballinko_heat", "ballinko_tip");
        }
        private void OnEvtBallinkoEnd(params object[] arr)
        {
            // Both branches play the same state, so the game type makes no difference here.
            if (Ballinko.inst.gameType == (int)BallinkoType.Free)
            {
                ani.Play("a_ballinko_jinjie");
            }
            else
            {
                ani.Play("a_ballinko_jinjie");
            }

            // Invoke by name: DelayForTip runs four seconds later only if this component still
            // exists.
            Invoke(nameof(DelayForTip), 4f);
        }

        private void OnEvtBallinkoShowReward(params object[] arr)
        {
            Asset.LoadPrefab(transform, "ui_ballinko_heat", "ballinko_pro_reward");
        }



        private void OnEvtBallinkoBuySuccess(params object[] arr)
        {
            if (Ballinko.inst.gameType == (int)BallinkoType.Free)
            {
                ani.Play("a_ballinko_jinjie");
            }
            else
            {
                ani.Play("a_ballinko_jinjie");
            }
            // Removes the tip only if one has loaded; clearing the field prevents a second Destroy
            // on a later event.
            if (ballinkoTip != null)
            {
                GameObject.Destroy(ballinkoTip);
                ballinkoTip = null;
            }
        }
    }
}
