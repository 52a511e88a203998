/*
 * Profile window that fills in the name, id, VIP, weapon, membership, level progress and head
 * image from Me in Start, and sends sex, name and head changes through NetSender. Results come
 * back as user_chg_* events, which are heard only while the window is enabled. They update the
 * shown name or head, or open the name-change popup.
 */
using Fish;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UserInfo : WindowBase
    {
        public Image head;
        public TextMeshProUGUI textName;
        public Text textLevel;
        public Slider slider;
        public Text textProgress;
        public TextMeshProUGUI textId;
        public TextMeshProUGUI textVip;
        public TextMeshProUGUI gunLevel;

        public TextMeshProUGUI textMember;
        
        //男女
        public Toggle boyTog;
        public Toggle girlTog;
        
        //账户升级
        public Button accountUpgrade;

        private void Start()
        {
            boyTog.onValueChanged.AddListener(OnBtnToggleBoy);
            girlTog.onValueChanged.AddListener(OnBtnToggleGirl);

            // Passes 14 as the length limit to the utility before the name is displayed.
            textName.text = Utils.CheckUserNameLengthLimit(Me.name, 14);
            textId.text = Me.userId.ToString();
            if (Me.vipLevel <= 0)
            {
                textVip.text = Config.Str("string_putongyonghu");
            }
            else
            {
                textVip.text = "VIP"+Me.vipLevel.ToString();
            }

            // Only the boy toggle is set from Me.sex; 1 matches the value OnBtnToggleBoy sends.
            boyTog.isOn = Me.sex == 1;

            gunLevel.text = Config.GetWeaponName(Me.weaponId);

            //月卡会员信息
            if (Me.isMonthMember)
            {
                textMember.text = string.Format(Config.Str("string_guizuyuekashengyu2") ,Me.monthMemRemainDays);
            }
            
            int exp = Me.exp;
            Config.UserLvel config = Config.GetUserLvel(Me.level);
            textLevel.text = "Lv"+Me.level.ToString();
            // Progress is shown within the current level by subtracting the previous level's
            // total_exp. For example, level 3 with exp 450 and a level-2 total of 300 gives 150;
            // with a level-3 exp of 400 the slider is 0.375 and the text reads 150/400. At level 1
            // the level's own total is used, and a difference of zero or less falls back to the
            // raw exp.
            int preTotal = Config.GetUserLvel((Me.level == 1) ? Me.level : Me.level - 1).total_exp;
            int exp2 = exp - preTotal > 0 ? exp - preTotal : exp;
            slider.value = exp2 * 1f / config.exp;
            textProgress.text = exp2.ToString() + "/" + config.exp.ToString();
            //实名认证：绑定手机
            if (Certificate.inst.isNeedBindNumber)
            {
                // The upgrade button appears only when phone binding is required and no mobile
                // number is stored (mobile is 0 or less).
                if (Me.mobile <= 0)
                {
                    accountUpgrade.gameObject.SetActive(true);
                }
                else
                {
                    accountUpgrade.gameObject.SetActive(false);
                }
            }
            else
            {
                accountUpgrade.gameObject.SetActive(false);
            }
            // Called directly with null to draw the head once at start; the handler ignores its
            // arguments.
            OnUserChgPurl(null);
        }


        private void OnEnable()
        {
            EventCenter.Listen("user_chg_sex", OnUserChgSex);
            EventCenter.Listen("user_chg_name", OnUserChgName);
            EventCenter.Listen("user_chg_purl", OnUserChgPurl);
            EventCenter.Listen("user_free_chg_name", OnUserFreeChgName);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("user_chg_sex", OnUserChgSex);
            EventCenter.Ignore("user_chg_name", OnUserChgName);
            EventCenter.Ignore("user_chg_purl", OnUserChgPurl);
            EventCenter.Ignore("user_free_chg_name", OnUserFreeChgName);
        }

        private void OnUserChgSex(params object[] arr)
        {
            int result = (int)arr[0];
            int sex = (int)arr[1];
        }

        private void OnUserChgName(params object[] arr)
        {
            int result = (int)arr[0];
            string name = (string)arr[1];
            int free_chg_cnt = (int)arr[2];
            // Result 0 shows the new name and 3 shows a message from config; any other result
            // changes nothing.
            if (result == 0)
            {
                textName.text = name;
            }
            else if(result == 3)
            {
                MessageBox.Inst.Show(Config.Str("string_zuanshibuzu"));
            }
        }

        private void OnUserChgPurl(params object[] arr)
        {
            //头像
            Utils.SetHeadSprite(Me.headUrl, head);
        }

        private void OnUserFreeChgName(params object[] arr)
        {
            // If Load returns null, the rest is skipped. Otherwise arr[0] of 0 calls SetIsFree(1),
            // 1 calls SetIsFree(0), and any other value leaves the popup as loaded.
            ChangeName component = UIPopup.Load<ChangeName>("ui_lobby", "user_name");
            if (component == null)
                return;
            int ret = (int)arr[0];
            if (ret == 0)
            {
                component.SetIsFree(1);
            }
            else if (ret == 1)
            {
                component.SetIsFree(0);
            }
        }

        public void OnBtnHead()
        {
            UIPopup.Load("ui_lobby", "user_info_head");
        }

        public void OnBtnChangeName()
        {
            NetSender.FreeSetName();
        }

        public void OnBtnToggleBoy(bool isOn)
        {
            if (isOn)
            {
                NetSender.ChangeSex(1);
            }
        }

        public void OnBtnToggleGirl(bool isOn)
        {
            if (isOn)
            {
                NetSender.ChangeSex(0);
            }
        }
        
        public void OnBtnAccountUpgrade()
        {
            Destroy(gameObject);
            EventCenter.Trigger("certification_open", 1, true);
        }
    }
}
