/*
 * While enabled, listens for weapon_upgrade and loads the forge_tip prefab under this transform
 * when the local seat upgrades from one specific weapon id.
 */
using UnityEngine;

namespace Fish
{
    public class GameUIForgeView : MonoBehaviour
    {
        public void OnBtnForge()
        {
        }

        private void OnEnable()
        {
            EventCenter.Listen("weapon_upgrade", OnShowForgeTip);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("weapon_upgrade", OnShowForgeTip);
        }

        private void OnShowForgeTip(params object[] arr)
        {
            int seatId = (int)arr[0];
            int oldWeaponId = (int)arr[1];
            // The first event argument is cast to the seat id and the second to the previous
            // weapon id.
            if(seatId == Game.seatId && oldWeaponId == 2136)
            {
                Asset.LoadPrefab<GameUIForgeTip>(transform, "ui_game_ui", "forge_tip");
            }
        }
    }
}
