/*
 * One entry in the VIP list. SetItemData fills in the name, weapon icon and weapon name for a
 * level, which must be a key from 1 to 9 in VipView's tables, and a click raises click_vip_item
 * with that level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Fish;

namespace Fish
{
    public class VipCell : MonoBehaviour
    {
        public Text vipName;
        public Image gunIcon;
        public TextMeshProUGUI gunName;

        public int idx;
        
        public void SetItemData(int index)
        {
            idx = index;
            vipName.text = string.Format(Config.Str("string_VvipXtexuan"), index);
            gunIcon.sprite = Asset.LoadSprite("atlas_weapon", VipView.vipGunIcon[index]);
            gunName.text = Config.Str(VipView.vipGunName[index]);
        }

        public void OnBtnItem()
        {
            EventCenter.Trigger("click_vip_item", idx);
        }
    }
}
