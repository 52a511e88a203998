/*
 * Growth gift window listing GrowthGiftData's packages as toggles and showing the selected one.
 * Init builds a toggle per package. It then selects the first package that is not bought, or the
 * first bought one with a level whose stat is not 2. Turning a toggle on runs OnSelectPackage,
 * which fills the prices, the level 0 gold and buttons, and a row per later level. A
 * growth_gift_info event redraws the current selection, and the buttons send get or buy requests
 * for it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GrowthGift : WindowBase
    {
        public Transform packageRoot;

        public Transform levelRoot;

        public Text titlePrice;

        public Text titleReward;

        public Text gold;                   // 金币数量

        public Button btnGet;               // 领取按钮
        public Text txtGet;                 // 领取按钮文字

        public GameObject btnBuy;           // 购买按钮
        public Text price;                  // 购买按钮价格

        private int selectIndex;
        
        void Start()
        {
            Init();
        }

        void OnEnable()
        {
            EventCenter.Listen("growth_gift_info", OnEventGrowthGiftInfo);
        }

        void OnDisable()
        {
            EventCenter.Ignore("growth_gift_info", OnEventGrowthGiftInfo);
        }

        // 初始化礼包
        private void Init()
        {
            List<MsgGrowthGiftInfo.Package> packages = GrowthGiftData.inst.packages;
            if (packages == null)
            {
                return;
            }
            
            UIScrollView scrollView = packageRoot.GetComponent<UIScrollView>();
            scrollView.Clear(false);

            for (int i = 0, l = packages.Count; i < l; i++)
            {
                var package = packages[i];
                GameObject obj = scrollView.Copy(i);
                obj.transform.Find("Background/Text").GetComponent<TextMeshProUGUI>().text = package.packageName;
                // The loop variable is copied so each listener keeps its own package index rather
                // than the value i holds after the loop.
                int index = i;
                Toggle toggle = obj.GetComponent<Toggle>();
                // Toggles start off so that only SelectPackage below turns one on and fires its
                // listener.
                toggle.isOn = false;
                toggle.onValueChanged.AddListener(delegate(bool value)
                {
                    OnSelectPackage(index, value);
                });
            }
            packageRoot.GetComponent<UIToggleGroup>().Refresh();

            // Example: with package 0 bought and all its levels at stat 2, and package 1 not
            // bought, package 1 is selected. If every package is bought and fully at stat 2, none
            // is selected.
            for (int i = 0, l = packages.Count; i < l; i++)
            {
                MsgGrowthGiftInfo.Package package = packages[i];

                if (!package.bought)
                {
                    // 未购买
                    SelectPackage(i);
                    break;
                }

                foreach (MsgGrowthGiftInfo.Level level in package.levels)
                {
                    if (level.stat != 2)
                    {
                        // 已经购买了，但还有没领取的
                        SelectPackage(i);
                        return;
                    }
                }
            }
        }

        private void OnEventGrowthGiftInfo(params object[] arr)
        {
            // Reselects the remembered index so updated data in GrowthGiftData is redrawn.
            OnSelectPackage(selectIndex, true);
        }
        
        
        private void SelectPackage(int index)
        {
            // Indexes past the built toggles are ignored.
            if (index < packageRoot.childCount)
            {
                packageRoot.GetChild(index).GetComponent<Toggle>().isOn = true;
            }
        }

        // 选择某个礼包
        private void OnSelectPackage(int index, bool isOn)
        {
            // A toggle group also reports the toggle being turned off; only the one turned on
            // redraws.
            if (!isOn)
            {
                return;
            }
            
            selectIndex = index;

            MsgGrowthGiftInfo.Package package = GrowthGiftData.inst.packages[index];

            titlePrice.text = package.price.ToString();
            titleReward.text = package.value.ToString();
            
            // Level 0 drives the top gold amount and the buy and get buttons; levels from 1 on
            // become rows below.
            MsgGrowthGiftInfo.Level level = package.levels[0];
            gold.text = Utils.GetGainNumberString(level.items[0]._count);
            price.text = package.price.ToString();

            // Stat 0 shows the buy button; stat 2 grays and disables the get button, and any other
            // stat enables it.
            btnBuy.SetActive(level.stat == 0);

            if (level.stat == 2)
            {
                Utils.SetGray(btnGet.GetComponent<Image>());
                Utils.SetGray(txtGet);
                btnGet.interactable = false;
                txtGet.text = Config.Str("string_yilingqu");
            }
            else
            {
                Utils.SetNormal(btnGet.GetComponent<Image>());
                Utils.SetNormal(txtGet);
                btnGet.interactable = true;
                txtGet.text = Config.Str("string_lingqu");
            }

            UIScrollView scrollView = levelRoot.GetComponent<UIScrollView>();
            scrollView.Clear(false);

            // Row i-1 shows level i, so a package with four levels gets three rows.
            for (int i = 1, l = package.levels.Count; i < l; i++)
            {
                MsgGrowthGiftInfo.Level levelTimes = package.levels[i];
                GrowthGiftLevel growthGiftlevel = scrollView.Copy(i - 1).GetComponent<GrowthGiftLevel>();
                growthGiftlevel.SetData(package.packageId, levelTimes);
            }

        }

        public void OnBtnGet()
        {
            MsgGrowthGiftInfo.Package package = GrowthGiftData.inst.packages[selectIndex];
            // Stat 0 on level 0 shows a message and sends nothing; otherwise level id 0 is
            // requested.
            if (package.levels[0].stat == 0)
            {
                MessageBox.Inst.Show(Config.Str("string_xiangoumailibao"));
                return;
            }
            NetSender.GrowthGiftGet(package.packageId, 0);
        }

        public void OnBtnBuy()
        {
            MsgGrowthGiftInfo.Package package = GrowthGiftData.inst.packages[selectIndex];

            // When conch is below the price, the conch shop opens and a BI report is sent instead
            // of the buy request.
            if (package.price > HandlerPlayerProperty.inst.conch)
            {
                Shop.ShowWindow("conch", true);
                BI.Inst.ReportBi(120075);
            }
            else
            {
                NetSender.SendFishMsg("growth_gift", "buy", "packageId", package.packageId);
            }
        }
    }
}
