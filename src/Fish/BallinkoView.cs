/*
 * While enabled, it listens for evt_ballinko_show and loads either the pro or the normal heat
 * popup prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{

    public class BallinkoView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("evt_ballinko_show", OnEvtBallinkoStart);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_ballinko_show", OnEvtBallinkoStart);
        }

        void OnEvtBallinkoStart(params object[] arr)
        {
            // Only the exact string "Pro" picks the pro popup, and a null argument falls through
            // to the normal one. An empty array or a non-string first argument throws.
            if((string)arr[0] == "Pro")
            {
                UIPopup.Load("ui_ballinko_heat", "ballinko_heat_pro");
            }
            else
            {
                UIPopup.Load("ui_ballinko_heat", "ballinko_heat");
            }
        }
    }

}
