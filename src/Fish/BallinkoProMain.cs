/*
 * Drives the heat popup. Start chooses the normal or pro view and its animation from
 * Ballinko.inst.gameTypePro. While the component is enabled, it listens for ballinko and socket
 * events and answers them by playing animations and sounds, loading tip or reward prefabs, or
 * destroying its own GameObject. It shares state with the other popups through the Ballinko.inst
 * fields gameTypePro, remain_buy_count, buyCount and isSocketReconnect.
 */
using Fish;
using UnityEngine;
namespace Fish
{
    public class BallinkoProMain : MonoBehaviour
    {
        /// <summary>
        /// The values match the int held in gameTypePro: 0 means Free and 1 means Paid.
        /// </summary>
        private enum BallinkoType
        {
            Free = 0,
            Paid
        }

        public Animator ani;
        public BallinkoPro normal;
        public BallinkoPro pro;
        public GameObject ballinkoTip;

        void Start()
        {
            if (Ballinko.inst.gameTypePro == (int)BallinkoType.Free)
            {
                ani.Play("a_ballinko_heat_normal");
                normal.InitView();
            }
            else
            {
                ani.Play("a_ballinko_heat_pro");
                Audio.PlayEffect("activity_ballinkoheat_pro_inter");
                pro.InitView();
            }

            // BallinkoProUnlock.OnBtnOK sets this flag before a purchase; when it is set, the tip
            // prefab is loaded at once instead of after an animation delay.
            if (Ballinko.inst.isSocketReconnect)
            {
                DelayForTip();
            }
            Audio.PlayEffect("activity_free_coin_effect");
            Audio.PlayEffect("activity_ballinkoheatt_inter");
        }

        void OnEnable()
        {
            // Every Listen here has a matching Ignore in OnDisable with the same handler. Show_pro
            // and buy_result share one handler, and both socket outcomes share another.
            EventCenter.Listen("evt_ballinko_show_reward", OnEvtBallinkoShowReward);
            EventCenter.Listen("evt_ballinko_show_pro", OnEvtBallinkoBuySuccess);
            EventCenter.Listen("evt_ballinko_close", OnEvtBallinkoClose);
            EventCenter.Listen("evt_ballinko_show_nofree", OnEvtBallinkoNofree);
            EventCenter.Listen("evt_ballinko_show_paid_effect", OnEvtBallinkoPaidEffect);
            EventCenter.Listen("evt_ballinko_buy_result", OnEvtBallinkoBuySuccess);
            EventCenter.Listen("socket_connect_success", OnSocketConnnectError);
            EventCenter.Listen("socket_connect_failed", OnSocketConnnectError);
        }
        void OnDisable()
        {
            EventCenter.Ignore("evt_ballinko_close", OnEvtBallinkoClose);
            EventCenter.Ignore("evt_ballinko_show_nofree", OnEvtBallinkoNofree);
            EventCenter.Ignore("evt_ballinko_show_reward", OnEvtBallinkoShowReward);
            EventCenter.Ignore("evt_ballinko_show_pro", OnEvtBallinkoBuySuccess);
            EventCenter.Ignore("evt_ballinko_show_paid_effect", OnEvtBallinkoPaidEffect);
            EventCenter.Ignore("evt_ballinko_buy_result", OnEvtBallinkoBuySuccess);
            EventCenter.Ignore("socket_connect_success", OnSocketConnnectError);
            EventCenter.Ignore("socket_connect_failed", OnSocketConnnectError);
            // Resetting buyCount here limits the count that BallinkoProUnlock increments and reads
            // to the lifetime of one popup.
            Ballinko.inst.buyCount = 0;
            Audio.StopEffect("activity_free_coin_effect");
            LobbyPopNotice.inst.ShowNotice();
        }

        void OnSocketConnnectError(object[] parms)
        {
            Destroy(gameObject); //连接session 数据获取成功 删除链接弹框
        }

        void OnEvtBallinkoNofree(params object[] arr)
        {
            if (pro != null)
            {
                pro.InitView();
            }
        }

        void OnEvtBallinkoPaidEffect(params object[] arr)
        {
            BallinkoType tyupe = (BallinkoType)Ballinko.inst.gameTypePro;
            // The upgrade animation plays only while remain_buy_count is positive; otherwise the
            // whole popup is destroyed.
            if (Ballinko.inst.remain_buy_count > 0)
            {
                if (tyupe == BallinkoType.Free)
                {
                    ani.Play("a_ballinko_heat_jinjie");
                    Audio.PlayEffect("activity_ballinkoheat_change_topro");
                    // Invoke finds DelayForTip by its name as a string, so renaming that method
                    // stops the tip from loading, with no compile error.
                    Invoke("DelayForTip", 4.0f);
                }
                else
                {
                    // In paid mode the animation starts at 0.75 of its normalized length, so the
                    // tip waits 3 seconds instead of the Free path's 4.
                    ani.Play("a_ballinko_heat_jinjie", 0, 0.75f);
                    Audio.PlayEffect("activity_ballinkoheat_pro_inter");
                    Invoke("DelayForTip", 3f);
                }
                if (pro != null)
                {
                    pro.textGold.text = pro.AbbrWan(Ballinko.inst.chipNumPro);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void OnEvtBallinkoClose(params object[] arr)
        {
            Destroy(gameObject);
        }

        void DelayForTip()
        {
            // The loaded tip is stored so that OnEvtBallinkoBuySuccess can destroy it later.
            ballinkoTip = Asset.LoadPrefab(transform, "ui_ballinko_heat", "ballinko_tip");
        }

        void OnEvtBallinkoShowReward(params object[] arr)
        {
            Asset.LoadPrefab(transform, "ui_ballinko_heat", "ballinko_pro_reward");
        }

        void OnEvtBallinkoBuySuccess(params object[] arr)
        {
            // The mode is set to Paid (1) before the check, so the branch below runs on every
            // call.
            Ballinko.inst.gameTypePro = 1;
            if (Ballinko.inst.gameTypePro == (int)BallinkoType.Paid)
            {
                ani.Play("a_ballinko_heat_pro");
                Audio.PlayEffect("activity_ballinkoheat_pro_inter");
                if (ballinkoTip != null)
                {
                    Destroy(ballinkoTip);
                    // The reference is cleared after Destroy so a later call does not try to
                    // destroy the same tip again.
                    ballinkoTip = null;
                }
            }
        }
    }

}
