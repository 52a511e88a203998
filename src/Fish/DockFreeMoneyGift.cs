/*
 * A money-gift button in the top slot (order 1). It shows at Start when the gift is valid and its
 * module is unlocked. A free-guide event naming "DockFreeMoneyGift" shows it one second later
 * through a coroutine. The button is never hidden here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class DockFreeMoneyGift : Dock
    {
        public DockFreeMoneyGift() : base("ui_dock", "btnFreeMoneyGift", Dock.Position.Top, 1, false)
        {
        }

        void Start()
        {
            if (FreeGuideMgr.IsValidMoneyGift() && FreeGuideMgr.inst.IsUnlockGameModule("DockFreeMoneyGift"))
            {
                Show();
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_show_free_guide", OnEventShowFreeGuide);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_show_free_guide", OnEventShowFreeGuide);
        }

        void OnEventShowFreeGuide(object[] arr)
        {
            string dockName = (string)arr[0];
            if (dockName == "DockFreeMoneyGift")
            {
                // The delay runs on this MonoBehaviour, so deactivating or destroying the object
                // during the wait stops the coroutine, and Show is not called.
                StartCoroutine(DelayShowFreeGuide());
            }
        }
        IEnumerator DelayShowFreeGuide()
        {
            // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the second never
            // passes.
            var _wait = new WaitForSeconds(1);
            yield return _wait;
            Show();
        }
    }
}
