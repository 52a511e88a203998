/*
 * Shows par only while the bag holds enough of each of four crystal items to pay the forge cost of
 * the player's current weapon. Counts are refreshed on every bag_item_change event, listened to
 * from Start until OnDestroy. Until the first event arrives, par keeps the state the scene gave
 * it. Pressing the button sets Equipment.showForge, sends WeaponUnclockHall and hides par.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameUIForge : MonoBehaviour
    {
        public GameObject par;
        private int costRed;
        private int costBlue;
        private int costYellow;
        private int costPurple;

        private int haveRed;
        private int haveBlue;
        private int haveYellow;
        private int havePurple;

        private BagItemInfo itemRed;
        private BagItemInfo itemBlue;
        private BagItemInfo itemYellow;
        private BagItemInfo itemPurple;

        private Config.Forge forgeInfo;

        public void OnBtnForge()
        {
            Equipment.showForge = true;
            NetSender.WeaponUnclockHall();
            par.SetActive(false);
        }

        private void Start()
        {
            EventCenter.Listen("bag_item_change", OnEvtItemChange);
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("bag_item_change", OnEvtItemChange);
        }

        private void OnEvtItemChange(params object[] arr)
        {
            forgeInfo = Config.GetForge(Me.weaponId);
            // If the current weapon has no forge entry, par's visibility is left unchanged.
            if (forgeInfo == null) return;

            costRed = forgeInfo.redcrystal;
            costBlue = forgeInfo.bluecrystal;
            costYellow = forgeInfo.yellowcrystal;
            costPurple = forgeInfo.purplecrystal;

            itemRed = Bag.inst.GetItemInfoById(3114);
            itemBlue = Bag.inst.GetItemInfoById(3112);
            itemYellow = Bag.inst.GetItemInfoById(3113);
            itemPurple = Bag.inst.GetItemInfoById(3111);

            // An item missing from the bag counts as zero owned.
            haveRed = (itemRed == null) ? 0 : itemRed.count;
            haveBlue = (itemBlue == null) ? 0 : itemBlue.count;
            haveYellow = (itemYellow == null) ? 0 : itemYellow.count;
            havePurple = (itemPurple == null) ? 0 : itemPurple.count;

            par.SetActive(IsShow());
        }

        private bool IsShow()
        {
            // Every colour must be covered. For example, costs 5/0/0/2 with 5/3/0/1 owned fail on
            // purple and hide par.
            return haveRed >= costRed &&
                   haveBlue >= costBlue &&
                   haveYellow >= costYellow &&
                   havePurple >= costPurple;
        }
    }
}
