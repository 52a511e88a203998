/*
 * Upgrades the player's weapon level by spending four kinds of crystal and, optionally, raw
 * crystal. InitData reads bag counts and the forge config for Me.weaponId and fills the cost and
 * ability labels. OnBtnForge checks stock, disables the button and sends the request. The
 * "weapon_forge" result sets isSuccess and info and starts ShowForgeEffect, a timed chain of
 * Invoke callbacks that spawns and clears particles, shakes the preview, and then either starts
 * the success animation or restores the button through OnForgeFail.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class ForgeView : MonoBehaviour
    {
        public Button btnForge;
        public Image selected;
        public Text curForgeWeapon;
        public Text forgeText;
        public TMPro.TextMeshProUGUI forgeFailText;
        public Text redNum;
        public Text blueNum;
        public Text yellowNum;
        public Text purpleNum;
        public TMPro.TextMeshProUGUI weaponFunction1;
        public TMPro.TextMeshProUGUI weaponFunction2;
        public Text labRawCrystalNum;
        public Text textRawNum;
        public Text curWeapon;

        public Text needDiamondText;
        /// <summary>
        /// Message shown by OnForgeFail. It starts as the generic failure text and is replaced from
        /// msg.errorInfo when a failure arrives.
        /// </summary>
        public string info = Config.Str("string_duanzaoshibai");
        public GameObject battery;
        /// <summary>
        /// 0 or 1, sent as-is with the forge request. OnBtnUseRawCrystal toggles it, and it is
        /// reset to 0 after a success or a reason-2 failure.
        /// </summary>
        public int isUseRawCrystal;

        public int curForgeWeaponId;

        public int testGunId = 1;

        private WeaponBase weapon;
        /// <summary>
        /// True only for the first InitData that reaches the cost check, so shortage bubbles pop
        /// once per panel instance. It is not reset in OnEnable.
        /// </summary>
        private bool isShow = true;
        public Animator ani;

        /// <summary>
        /// Set when the result arrives and read 2 s later by OnForgeEffect to choose the ending.
        /// </summary>
        public bool isSuccess;

        public GameObject bub1;
        public GameObject bub2;
        public GameObject bub3;
        public GameObject bub4;

        public Transform bg;
        public Transform btn1;
        public Transform btn2;
        public Transform btn3;
        public Transform btn4;

        /// <summary>
        /// Effect objects created by OnAddParticleStage1 and destroyed in later stages of the
        /// effect chain.
        /// </summary>
        GameObject btnObj1;
        GameObject btnObj2;
        GameObject btnObj3;
        GameObject btnObj4;

        GameObject particle1;
        GameObject particle2;

        void InitData()
        {
            // A missing bag entry counts as zero of that crystal.
            BagItemInfo obj1 = Bag.inst.GetItemInfoById(3114); //红
            BagItemInfo obj2 = Bag.inst.GetItemInfoById(3112); //蓝
            BagItemInfo obj3 = Bag.inst.GetItemInfoById(3113); //黄
            BagItemInfo obj4 = Bag.inst.GetItemInfoById(3111); //紫

            haveRed = obj1 == null ? 0 : obj1.count;
            haveBlue = obj2 == null ? 0 : obj2.count;
            haveYellow = obj3 == null ? 0 : obj3.count;
            havePurple = obj4 == null ? 0 : obj4.count;

            // At the maximum level, costs show as "--", the ability line is hidden and the manji
            // objects are swapped. The method returns before the costs are read, so they keep
            // their earlier values.
            if (Me.weaponId >= PlayerInfo.WeaponInfo.maxWeaponId)
            {
                redNum.text = string.Format("{0}/--", haveRed);
                blueNum.text = string.Format("{0}/--", haveBlue);
                yellowNum.text = string.Format("{0}/--", haveYellow);
                purpleNum.text = string.Format("{0}/--", havePurple);
                curForgeWeapon.text = "--";
                curWeapon.text = Config.GetWeapon(Me.weaponId).multiple.ToString();
                needDiamondText.text = "0";
                weaponFunction1.gameObject.SetActive(false);
                manji.SetActive(false);
                manjiSp.SetActive(true);
                return;
            }
            // The forge row is keyed by the current weapon id. A null row stops here, leaving the
            // labels as they were.
            Config.Forge j_forge = Config.GetForge(Me.weaponId);
            if (j_forge == null) return;

            selected.gameObject.SetActive(false); //隐藏原料值选择
            // weapon_unlock is the id reached by forging, and its multiple is shown as the target
            // next to the current one.
            Config.Weapon j_weapon = Config.GetWeapon(j_forge.weapon_unlock);
            if (j_weapon == null) return;


            curForgeWeapon.text = j_weapon.multiple.ToString();
            curWeapon.text = Config.GetWeapon(Me.weaponId).multiple.ToString();
            costRed = j_forge.redcrystal;
            costBlue = j_forge.bluecrystal;
            costYellow = j_forge.yellowcrystal;
            costPurple = j_forge.purplecrystal;
            labRawCrystalNum.text = j_forge.eldstone.ToString();

            // For example, needing 5 while holding 3 shows a red "3" and a white "/5", plus a
            // bubble if isShow is still true.
            CheckLabNum(redNum, costRed, haveRed, bub1, isShow);
            CheckLabNum(blueNum, costBlue, haveBlue, bub2, isShow);
            CheckLabNum(yellowNum, costYellow, haveYellow, bub3, isShow);
            CheckLabNum(purpleNum, costPurple, havePurple, bub4, isShow);
            isShow = false;

            // 20 is the same diamond amount that OnEvtWeaponForge subtracts locally.
            if (HandlerPlayerProperty.inst.diamond < 20)
            {
                needDiamondText.color = Color.red;
            }


            // The ability line is shown only when room 28010 exists in RoomList. At weaponId 2136
            // the current bonus is written as 0% and the method returns. Otherwise the current
            // bonus comes from GetWeaponForge.
            if (RoomList.inst.GetRoomInfo(28010) != null)
            {
                if (Me.weaponId == 2136)
                {
                    weaponFunction1.text = "<color=#F3E51D>炮台能力:</color><color=#46FFFFFF>竞技场结算加成提升" +
                                           j_forge.score_multiple +
                                           "%</color>  <color=#77EF52FF>(当前提升0%)</color>";
                    return;
                }
                weaponFunction1.text = "<color=#F3E51D>炮台能力:</color><color=#46FFFFFF>竞技场结算加成提升" +
                                       j_forge.score_multiple + "%</color>  <color=#77EF52FF>(当前提升" +
                                       Config.GetWeaponForge(Me.weaponId).scoreMultiple + "%)</color>";
            }
            else
            {
                weaponFunction1.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// havaNum below needNum draws the owned count in red and may pop the bubble. Otherwise
        /// both parts are drawn white.
        /// </summary>
        void CheckLabNum(Text text, int needNum, int havaNum, GameObject gObject, bool isShowBub)
        {
            if (havaNum < needNum)
            {
                if (isShowBub)
                {
                    ShowBub(gObject);
                }

                text.text = "<color=#ea3232>" + havaNum + "</color><color=white>/" + needNum + "</color>";
            }
            else
            {
                text.text = "<color=white>" + havaNum + "</color><color=white>/" + needNum + "</color>";
            }
        }

        /// <summary>
        /// The preview loads the equipped cannon and falls back to "cannon_1" when that load
        /// returns null. OnDisable destroys it, so each enable builds a fresh one.
        /// </summary>
        private void OnEnable()
        {
            /* 初始化 */
            InitData();
            BagItemInfo jb = Bag.inst.GetItemInfoById(3115);
            textRawNum.text = jb == null ? "0" : (jb.count).ToString();
            weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_" + Weapon.inst.gunCrgId);
            if (weapon == null) weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_" + 1);
            EventCenter.Listen("weapon_forge", OnEvtWeaponForge);
            EventCenter.Listen("get_gift_store", OnEvtGiftStore);
        }

        private void OnDisable()
        {
            if (weapon != null)
            {
                GameObject.Destroy(weapon.gameObject);
                weapon = null;
            }

            EventCenter.Ignore("weapon_forge", OnEvtWeaponForge);
            EventCenter.Ignore("get_gift_store", OnEvtGiftStore);
        }

        private void OnEvtGiftStore(object[] arr)
        {
            InitData();
        }

        /* 点击锻造 */
        public void OnBtnForge()
        {
            if (Me.weaponId >= PlayerInfo.WeaponInfo.maxWeaponId)
            {
                MessageTip.Inst.Show(Config.Str("string_zuigaobeilvwufaduanzao"), 2f);
                return;
            }

            // Any single shortage blocks forging and offers the shop. Confirming the box opens the
            // gift page through ShowShopView.
            if (haveRed < costRed || haveBlue < costBlue || haveYellow < costYellow || havePurple < costPurple)
            {
                MessageBox.Inst.ShowWithChangeBtnText(ShowShopView, null, Config.Str("string_shuijingbuzu2"),
                    Config.Str("string_qianwangshangcheng"));
                return;
            }

            Audio.PlayEffect("forge_battery");
            
            // The button stays disabled until OnForgeFail, OnForgeSuccess or SkipEffect re-enables
            // it.
            btnForge.enabled = false;
            Utils.SetGray(btnForge.GetComponent<Image>());
            Utils.SetGray(forgeText); //锻造
            Utils.SetGray(forgeFailText); //锻造消耗

            // Inside a room the fish-room variant of the request is sent.
            if (Game.roomId > 0)
            {
                NetSender.WeaponForgeFish(isUseRawCrystal);
            }
            else
            {
                NetSender.WeaponForge(isUseRawCrystal);
            }
        }

        void ShowShopView()
        {
            Shop.ShowWindowWithScrollGift("gift", false, true);
        }

        /* 点击原料值 */
        public void OnBtnUseRawCrystal()
        {
            // labRawCrystalNum holds the eldstone cost from InitData, and textRawNum holds the bag
            // count. With a cost of 3 and 2 in the bag, a box appears and the option stays off.
            if (isUseRawCrystal == 0)
            {
                //原石不足时，进行弹窗提示
                if (int.Parse(this.labRawCrystalNum.text) > int.Parse(textRawNum.text))
                {
                    MessageBox.Inst.Show(Config.Str("string_yuanjingshibuzu"));
                    return;
                }
                //消耗原料值
                isUseRawCrystal = 1;
                forgeFailText.gameObject.SetActive(false);
                selected.gameObject.SetActive(true);
                // The label sits at y 4 while the cost text is hidden and returns to y 15
                // otherwise. These pairs are repeated wherever the option is reset.
                forgeText.transform.localPosition = new Vector3(0, 4, 0);
            }
            else
            {
                //不消耗原料值
                isUseRawCrystal = 0;
                forgeFailText.gameObject.SetActive(true);
                selected.gameObject.SetActive(false);
                forgeText.transform.localPosition = new Vector3(0, 15, 0);
            }
        }


        /// <summary>
        /// arr[0] must be a MsgWeaponForge. Any nonzero reason is a failure: reason 2 also clears
        /// the raw-crystal option, and reason 1 subtracts 20 diamonds. A success stores msg.level
        /// as the new weaponId and also subtracts 20. Both paths play the same effect, and
        /// isSuccess picks its ending.
        /// </summary>
        public void OnEvtWeaponForge(object[] arr)
        {
            MsgWeaponForge msg = (MsgWeaponForge) arr[0];

            //如果锻造失败了，就对原料值进行恢复
            if (msg.reason != 0)
            {
                if (msg.reason == 2)
                {
                    isUseRawCrystal = 0;
                    forgeFailText.gameObject.SetActive(true);
                    selected.gameObject.SetActive(false);
                    forgeText.transform.localPosition = new Vector3(0, 15, 0);
                }
                ShowForgeEffect();
                msg.errorInfo.TryGetValue(msg.reason, out info);
                isSuccess = false;
                if(msg.reason==1)
                {
                    HandlerPlayerProperty.inst.SubtractDiamond(20);
                }

            }
            else if (msg.reason == 0)
            {
                Me.weaponId = msg.level;
                isSuccess = true;
                isUseRawCrystal = 0;
                forgeFailText.gameObject.SetActive(true);
                selected.gameObject.SetActive(false);
                forgeText.transform.localPosition = new Vector3(0, 15, 0);
                HandlerPlayerProperty.inst.SubtractDiamond(20);
                ShowForgeEffect();
            }
        }

        /// <summary>
        /// Timeline: gem effects at 0.1 s, shake at 0.53 s, outcome at 2 s, cleanup at 2.5 s.
        /// Invoke finds these methods by name, so renaming one breaks the chain without a compile
        /// error.
        /// </summary>
        private void ShowForgeEffect()
        {
            Invoke("OnAddParticleStage1", 0.1f);
            Invoke("OnAddParticleStage2", 0.53f);
            Invoke("OnForgeEffect", 2);
            Invoke("OnForgeEffectEnd", 2.5f);
        }

        void OnAddParticleStage1()
        {
            particle1 = Asset.LoadPrefab(bg, "ui_effect", "paotai_juli_eff_fly");

            btnObj1 = Asset.LoadPrefab(btn1, "ui_effect", "baoshi_1");
            btnObj2 = Asset.LoadPrefab(btn2, "ui_effect", "baoshi_2");
            btnObj3 = Asset.LoadPrefab(btn3, "ui_effect", "baoshi_3");
            btnObj4 = Asset.LoadPrefab(btn4, "ui_effect", "baoshi_4");
        }

        void OnAddParticleStage2()
        {
            var v3 = weapon.transform.localPosition;
            // Random.Range with int bounds returns -1 or 0, so d is -1 or 1.
            var d = Random.Range(-1, 1) >= 0 ? 1 : -1;
            var a1 = GAction.MoveBy(0.04f, new Vector3(-d * 1, d * 1)).Ease(EaseType.BounceIn);
            var a2 = GAction.MoveBy(0.04f, new Vector3(d * 2, 0)).Ease(EaseType.BounceIn);
            var a3 = GAction.MoveBy(0.04f, new Vector3(-d * 1, -d * 2)).Ease(EaseType.BounceIn);
            var a4 = GAction.MoveBy(0.04f, new Vector3(-d * 1, 0)).Ease(EaseType.BounceIn);
            // Each four-step pass moves by (-d, -d) in 0.16 s. Nine passes take 1.44 s, and the
            // final MoveTo returns the preview to v3.
            var aa = GAction.Sequence(a1, a2, a3, a4);
            var repeat = GAction.Repeat(aa, 9);
            var bounce = GAction.MoveTo(0.03f, v3).Ease(EaseType.BackInOut);
            GameObjectExtension.RunAction(weapon.gameObject, GAction.Sequence(repeat, bounce));

            particle2 = Asset.LoadPrefab(bg, "ui_effect", "paotai_juli_eff_main");

            // Unity's object truth test also skips objects that were already destroyed.
            if (btnObj1)
            {
                GameObject.Destroy(btnObj1);
                btnObj1 = null;
            }

            if (btnObj2)
            {
                GameObject.Destroy(btnObj2);
                btnObj2 = null;
            }

            if (btnObj3)
            {
                GameObject.Destroy(btnObj3);
                btnObj3 = null;
            }

            if (btnObj4)
            {
                GameObject.Destroy(btnObj4);
                btnObj4 = null;
            }

            if (particle1)
            {
                GameObject.Destroy(particle1);
                particle1 = null;
            }
        }

        /// <summary>
        /// Success sets aniType to 1, and OnForgeSuccess later resets it to 0. Failure restores the
        /// panel at once through OnForgeFail.
        /// </summary>
        void OnForgeEffect()
        {
            Debug.Log("OnForgeEffect:"+isSuccess);
            if (isSuccess)
            {
                ani.SetInteger("aniType", 1);
            }
            else
            {
                OnForgeFail();
            }
        }

        void OnForgeEffectEnd()
        {
            if (particle2)
            {
                GameObject.Destroy(particle2);
                particle2 = null;
            }
        }

        /// <summary>
        /// Re-enables the button, resets the animator, reloads all counts, and refreshes privileges
        /// 0.4 s later.
        /// </summary>
        void OnForgeSuccess()
        {
            Debug.Log("OnForgeSuccess");
            btnForge.enabled = true;
            Utils.SetNormal(btnForge.GetComponent<Image>());
            Utils.SetNormal(forgeText); //锻造
            Utils.SetNormal(forgeFailText); //锻造消耗
            ani.SetInteger("aniType", 0);
            InitData();

            BagItemInfo jb = Bag.inst.GetItemInfoById(3115);
            textRawNum.text = jb == null ? "0" : (jb.count).ToString();
            Invoke("RefreshPrivilege", 0.4f);
        }

        /// <summary>
        /// Shows info, which the failed result may have replaced, then reloads counts.
        /// </summary>
        void OnForgeFail()
        {
            Debug.Log("OnForgeFail");
            btnForge.enabled = true;
            Utils.SetNormal(btnForge.GetComponent<Image>());
            Utils.SetNormal(forgeText); //锻造
            Utils.SetNormal(forgeFailText); //锻造消耗
            MessageTip.Inst.Show(this.info, 2f);

            BagItemInfo obj5 = Bag.inst.GetItemInfoById(3115);
            textRawNum.text = obj5 == null ? "0" : (obj5.count).ToString();
            InitData();
        }


        /// <summary>
        /// Shows the bubble, runs two fades around a delay of 5, then hides it again.
        /// </summary>
        public void ShowBub(GameObject gObject)
        {
            GameObjectExtension.RunAction(gObject, GAction.Sequence(GAction.Show(), GAction.FadeTo(1, 1), GAction.DelayTime(5),
                GAction.FadeTo(0.5f, 0), GAction.Hide()));
        }


        /// <summary>
        /// Does the same restore as OnForgeSuccess.
        /// </summary>
        public void SkipEffect()
        {
            Debug.Log("SkipEffect");
            btnForge.enabled = true;
            Utils.SetNormal(btnForge.GetComponent<Image>());
            Utils.SetNormal(forgeText); //锻造
            Utils.SetNormal(forgeFailText); //锻造消耗
            ani.SetInteger("aniType", 0);
            InitData();

            BagItemInfo jb = Bag.inst.GetItemInfoById(3115);
            textRawNum.text = jb == null ? "0" : (jb.count).ToString();
            Invoke("RefreshPrivilege", 0.4f);
        }

        private void RefreshPrivilege()
        {
            privilege.Refresh();
        }

        /// <summary>
        /// Filled by InitData and compared with the owned counts in OnBtnForge.
        /// </summary>
        private int costRed = 0;
        private int costBlue = 0;
        private int costYellow = 0;
        private int costPurple = 0;

        private int haveRed = 0;
        private int haveBlue = 0;
        private int haveYellow = 0;
        private int havePurple = 0;

        /// <summary>
        /// manji is hidden and manjiSp shown when the maximum level is reached.
        /// </summary>
        public GameObject manji;
        public GameObject manjiSp;

        public WeaponPrivilege privilege;
    }
}
