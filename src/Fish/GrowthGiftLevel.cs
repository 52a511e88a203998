/*
 * One row of the growth gift window for a level after level 0. SetData stores the package and
 * level ids, shows the multiple, sets the get button from the level stat and lays out up to three
 * reward items. OnBtnGet sends the stored ids to claim that level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GrowthGiftLevel : MonoBehaviour
    {
        public Text multiple;

        public Button btnGet;
        public Text txtGet;

        public GameObject[] items;
        public Image[] icons;
        public Text[] counts;

        private int packageId;
        private int levelId;
        
        public void SetData(int packageId, MsgGrowthGiftInfo.Level level)
        {
            this.packageId = packageId;
            this.levelId = level.levelId;
            multiple.text = Utils.AbbrWan(level.multiple);

            // Stat 1 enables the get button. Stat 0 grays it with the string_weidacheng label, and
            // any other stat grays it with string_yilingqu.
            if (level.stat == 1)
            {
                Utils.SetNormal(btnGet.GetComponent<Image>());
                Utils.SetNormal(txtGet);
                btnGet.enabled = true;
                txtGet.text = Config.Str("string_lingqu");
            }
            else
            {
                Utils.SetGray(btnGet.GetComponent<Image>());
                Utils.SetGray(txtGet);
                btnGet.enabled = false;
                txtGet.text = level.stat == 0 ? Config.Str("string_weidacheng") : Config.Str("string_yilingqu");
            }

            // One item goes in the middle slot, and two fill the first two slots. Any other count
            // fills all three, so items, icons and counts need three entries and level.items needs
            // at least three.
            if (level.items.Count == 1)
            {
                items[0].SetActive(false);
                items[1].SetActive(true);
                items[2].SetActive(false);
                SetItem(level.items[0], 1);
            }
            else if (level.items.Count == 2)
            {
                items[0].SetActive(true);
                items[1].SetActive(true);
                items[2].SetActive(false);
                SetItem(level.items[0], 0);
                SetItem(level.items[1], 1);
            }
            else
            {
                items[0].SetActive(true);
                items[1].SetActive(true);
                items[2].SetActive(true);
                SetItem(level.items[0], 0);
                SetItem(level.items[1], 1);
                SetItem(level.items[2], 2);
            }
        }

        private void SetItem(MsgGiftItem item, int index)
        {
            string resName = "";
            // Item ids 101, 102 and 3111 use fixed icons from atlas_icon; other ids take their
            // icon name from Config.GetItemIcon.
            if (item._id == 101)
            {
                resName = "icon_gold2";
            }
            else if (item._id == 102)
            {
                resName = "icon_diamond2";
            }
            else if (item._id == 3111)
            {
                resName = "icon_crystal";
            }
            else
            {
                resName = Config.GetItemIcon(item._id);
            }
            icons[index].sprite = Asset.LoadSprite("atlas_icon", resName);
            // Counts are shortened by Utils.AbbrWan before display.
            counts[index].text = Utils.AbbrWan(item._count);
        }

        public void OnBtnGet()
        {
            NetSender.GrowthGiftGet(packageId, levelId);
        }
    }
}
