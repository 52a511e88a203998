/*
 * VIP window with two modes: a horizontal list of nine VipCell entries showing the player's
 * progress to the next level, and a detail view for a single level, reached by clicking a cell.
 * Start builds the description table, spawns the cells and fills in the progress. OnClickVipItem,
 * OnBtnAdd and OnBtnSub refresh the detail view for vipId, and OnBtnBack returns to the list. The
 * click event is only handled while the window is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace Fish
{
    public class VipView : WindowBase
    {
        public ScrollRect scrollView;

        //Vip进度
        public Slider slideVip;
        public Text textCurVip;
        public Text textNextVip;
        public Text textMoreCharge;
        public Text textVip;
        public TextMeshProUGUI textHigh;
        public GameObject vipInfo;
        
        //Vip详情
        public GameObject vipDetail;
        public Text vipName;
        public Image gunIcon;
        public static TextMeshProUGUI des1;
        public static TextMeshProUGUI des2;
        public static TextMeshProUGUI des3;
        public static TextMeshProUGUI des4;
        public static TextMeshProUGUI des5;
        public static TextMeshProUGUI des6;
        public static TextMeshProUGUI des7;
        public Text textVipExp;
        public Button btnLeft;
        public Button btnRight;
        
        public int vipId;
        public int maxVip = 9;
        public int minVip = 1;

        public GameObject pos1;
        public GameObject pos2;

        public GameObject hw_node;
        public GameObject fish_node; 

        public TextMeshProUGUI[] textDes = new TextMeshProUGUI[5];
        
        /// <summary>
        /// Keys 1 to 9 are VIP levels and the values are config string keys for each level's weapon
        /// name; any level outside 1 to 9 makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<int ,string> vipGunName = new Dictionary<int, string>
        {
            { 1, "string_vip1pao" },
            { 2, "string_vip2pao" },
            { 3, "string_vip3pao" },
            { 4, "string_vip4pao" },
            { 5, "string_vip5pao" },
            { 6, "string_vip6pao" },
            { 7, "string_vip7pao" },
            { 8, "string_vip8pao" },
            { 9, "string_vip9pao" }
        };
        public static Dictionary<int, string> vipGunIcon = new Dictionary<int, string>
        {
            { 1, "weapon_11" },
            { 2, "weapon_12" },
            { 3, "weapon_13" },
            { 4, "weapon_14" },
            { 5, "weapon_15" },
            { 6, "weapon_16" },
            { 7, "weapon_17" },
            { 8, "weapon_18" },
            { 9, "weapon_19" }
        };

        /// <summary>
        /// Static and rebuilt in each Start, so it holds the data of the window opened last. Each
        /// entry is the config text of a vipConfig value split on '|', one part per description
        /// line.
        /// </summary>
        public static Dictionary<int, string[]> vipDes = new Dictionary<int, string[]>();
        private void Start()
        {
            vipDes.Clear();
            foreach (var item in GameConfig.inst.vipConfig)
            {
                string[] vipDesArr = Config.Str(item.Value).Split('|');
                vipDes.Add(item.Key, vipDesArr);
            }
            // Sets the content's right offset to 1998 to hold nine cells spaced 222 apart, with
            // cell x running from 119 at index 0 to 119 + 222 * 8 = 1895.
            scrollView.content.offsetMax = new Vector2(1998, 0);
            for (int i = 0; i < 9; i++)
            {
                VipCell c = Asset.LoadPrefab<VipCell>(scrollView.content.transform, "ui_lobby", "vip_cell");
                c.transform.localPosition = new Vector3(119 + 222 * i, 0, 1);
                // Cells receive levels 1 to 9, which match the table keys.
                c.SetItemData(i + 1);
            }
            // Level 9 is treated as the top: the progress block is hidden and the rest of Start is
            // skipped.
            if(Me.vipLevel == 9)
            {
                textHigh.gameObject.SetActive(true);
                vipInfo.gameObject.SetActive(false);
                return;
            }
            else
            {
                textHigh.gameObject.SetActive(false);
                vipInfo.gameObject.SetActive(true);
            }
            textCurVip.text = "VIP" + Me.vipLevel;
            textNextVip.text = "VIP" + (Me.vipLevel + 1);
            hw_node.SetActive(false);
            fish_node.SetActive(true);
            // Exp values are divided by 10 with integer division for display. For example, vipExp
            // 250 and vipExpNext 1000 give a slider of 0.25, 75 more to charge and the text
            // 25/100.
            slideVip.value = Me.vipExp * 1f / Me.vipExpNext;
            textMoreCharge.text = ((Me.vipExpNext - Me.vipExp) / 10).ToString();
            textVip.text = "VIP" + (Me.vipLevel + 1);
            textVipExp.text = (Me.vipExp / 10) + "/" + (Me.vipExpNext / 10);

            textMoreCharge.transform.localPosition = new Vector3(-280.87f, -223, 0);
            textVip.transform.localPosition = new Vector3(-104.7f, -223, 0);
        }

        private void OnEnable()
        {
            EventCenter.Listen("click_vip_item", OnClickVipItem);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("click_vip_item", OnClickVipItem);
        }

        public void OnBtnShop()
        {
            CloseWindow();
            Shop.ShowWindow("conch");
            // Reports BI event 120073 after opening the conch shop tab.
            BI.Inst.ReportBi(120073);
        }

        public void OnBtnBack()
        {
            scrollView.gameObject.SetActive(true);
            vipDetail.gameObject.SetActive(false);
        }

        private void OnClickVipItem(params object[] arr)
        {
            int id = (int)arr[0];
            vipId = id;
            scrollView.gameObject.SetActive(false);
            vipDetail.gameObject.SetActive(true);
            vipName.text = string.Format(Config.Str("string_VvipXtexuan"), id);
            gunIcon.sprite = Asset.LoadSprite("atlas_weapon", vipGunIcon[id]);
            string[] strs = vipDes[id];
            // Only the first textDes.Length parts are shown (5 slots by default); extra parts are
            // dropped and unused slots are hidden.
            for (int i = 0; i < textDes.Length; i++)
            {
                if (i < strs.Length)
                {
                    textDes[i].text = strs[i];
                    textDes[i].gameObject.SetActive(true);
                }
                else
                {
                    textDes[i].gameObject.SetActive(false);
                }
                    
            }
            // Hiding the right arrow at level 9 and the left arrow at level 1 keeps OnBtnAdd and
            // OnBtnSub within the table keys.
            if(vipId == 9)
            {
                btnRight.gameObject.SetActive(false);
            }
            else
            {
                btnRight.gameObject.SetActive(true);
            }
            if (vipId > 1)
            {
                btnLeft.gameObject.SetActive(true);
            }
            else
            {
                btnLeft.gameObject.SetActive(false);
            }
        }

        public void OnBtnAdd()
        {
            // vipId stays within 1 to 9 only because btnRight is hidden at level 9; vipGunIcon has
            // no key above 9.
            vipId += 1;
            vipName.text = string.Format(Config.Str("string_VvipXtexuan"), vipId);
            gunIcon.sprite = Asset.LoadSprite("atlas_weapon", vipGunIcon[vipId]);
            string[] strs = vipDes[vipId];
            for (int i = 0; i < textDes.Length; i++)
            {
                if (i < strs.Length)
                {
                    textDes[i].text = strs[i];
                    textDes[i].gameObject.SetActive(true);
                }
                else
                {
                    textDes[i].gameObject.SetActive(false);
                }
            }
            // Only the arrow changes this step can cause are made here; the other arrow keeps its
            // current state.
            if (vipId == 9)
                btnRight.gameObject.SetActive(false);
            if (vipId > 1)
                btnLeft.gameObject.SetActive(true);
        }

        public void OnBtnSub()
        {
            // The guard stops vipId from dropping below 1.
            if (vipId > 1)
            {
                vipId -= 1;
                vipName.text = string.Format(Config.Str("string_VvipXtexuan"), vipId);
                gunIcon.sprite = Asset.LoadSprite("atlas_weapon", vipGunIcon[vipId]);
                string[] strs = vipDes[vipId];
                for (int i = 0; i < textDes.Length; i++)
                {
                    if (i < strs.Length)
                    {
                        textDes[i].text = strs[i];
                        textDes[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        textDes[i].gameObject.SetActive(false);
                    }
                }
                if (vipId == 1)
                    btnLeft.gameObject.SetActive(false);
                if (vipId < 9)
                    btnRight.gameObject.SetActive(true);
            }
        }
    }
}
