/*
 * Fills the player info card with avatar, VIP level, name, level, user id and the multiple of the
 * player's highest unlocked weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class PlayerInfoPanel : MonoBehaviour
    {
        public Image head;
        public Text vip;
        public TextMeshProUGUI name;
        public TextMeshProUGUI level;
        public TextMeshProUGUI weapon;
        public TextMeshProUGUI uid;

        public void Set(PlayerInfo playerInfo)
        {
            Utils.SetHeadSprite(playerInfo.purl, head);
            vip.text = string.Format("VIP{0}", playerInfo.vipLv);
            name.text = playerInfo.name;
            level.text = playerInfo.level.ToString();
            weapon.text = playerInfo.maxWeapon.multiple.ToString();
            uid.text = playerInfo.userId.ToString();
        }
    }
}
