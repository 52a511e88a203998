/*
 * Drives a panel for setting up automatic firing, locking and fury. Start copies the current
 * AutoFire.inst settings into the index fields, adds a listener to every child toggle of the four
 * groups and sets the starting values of the two sliders. After that, the toggle, slider and
 * button handlers change only local state. Each change goes through CheckButtonText, which picks
 * the start button label and the isAuto flag. Nothing reaches AutoFire.inst until OnBtnStart
 * writes every value back, raises the matching events and destroys the panel. A remaining-time
 * readout and three masks follow month membership, the auto-fire end time and VIP level.
 */
using System;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    public class AutoFireView : MonoBehaviour
    {
        /// <summary>
        /// For the fire, lock and fury groups, child index 1 means on and 0 means off, matching the
        /// 0/1 index fields. Start switches on the child whose index equals the stored flag or
        /// mode.
        /// </summary>
        public UIToggleGroup groupAutoFire;
        public UIToggleGroup groupAutoLock;
        public UIToggleGroup groupAutoFury;
        public UIToggleGroup groupLockType;

        /// <summary>
        /// Slider values are whole counts of lock and fury uses. They are read back with an int
        /// cast and held to the number the player owns.
        /// </summary>
        public Slider sliderLock;
        public Slider sliderFury;

        public Button btnLockSub;
        public Button btnLockAdd;
        public Button btnFurySub;
        public Button btnFuryAdd;
        public Image lockSub;
        public Image lockAdd;
        public Image lockHandler;
        public Image lockProBg;
        public Image lockPro;
        public Image furySub;
        public Image furyAdd;
        public Image furyHandler;
        public Image furyProBg;
        public Image furyPro;


        private int autoIndex; //是:1,否:0
        private int lockIndex;
        private int furyIndex;
        /// <summary>
        /// Index of the selected lock-type toggle. It is cast to and from AutoFire.AutoMode.
        /// </summary>
        private int autoMode;

        /// <summary>
        /// Counts chosen by the player. Only the OnSlide and OnBtn handlers change them, and
        /// OnBtnStart copies them into AutoFire.inst.autoLockNum and autoFuryNum.
        /// </summary>
        private int sliderLockNum;
        private int sliderFuryNum;

        public TextMeshProUGUI btnText;
        /// <summary>
        /// Set by CheckButtonText. OnBtnStart passes it on as the argument of on_show_auto_fire.
        /// </summary>
        private bool isAuto;

        public TextMeshProUGUI textLock;
        public TextMeshProUGUI textFury;
        public TextMeshProUGUI textTime;
        /// <summary>
        /// mask1 is shown while no auto-fire time remains. mask2 and mask3 are shown unless the
        /// player is a month member with VIP level at least 3 and at least 4, respectively.
        /// </summary>
        public GameObject mask1;
        public GameObject mask2;
        public GameObject mask3;

        /// <summary>
        /// Indexed 0 to 3 for the fire, lock, fury and lock-type highlights, so it needs at least
        /// four entries.
        /// </summary>
        public GameObject[] toggleEffect = null;

        /// <summary>
        /// Pairs with OnDisable so that the gift purchase handler is registered only while the
        /// panel is enabled.
        /// </summary>
        void OnEnable()
        {
            EventCenter.ListenCS("noble_gift_buy", OnEvtNobleGiftBuy);
        }

        void OnDisable()
        {
            EventCenter.IgnoreCS("noble_gift_buy", OnEvtNobleGiftBuy);
        }

        /// <summary>
        /// Runs when the countdown reaches zero. It hides the auto-fire indicator, clears
        /// AutoFire.inst.isAutoFire at once, and calls OnToggleAutoFire(0, true) so that autoIndex
        /// and the button text go back to the off state.
        /// </summary>
        void UpdateView()
        {
            mask1.SetActive(true);
            mask2.SetActive(!Me.isMonthMember || Me.vipLevel < 3);
            mask3.SetActive(!Me.isMonthMember || Me.vipLevel < 4);
            EventCenter.Trigger("on_show_auto_fire", false);
            AutoFire.inst.isAutoFire = false;
            OnToggleAutoFire(0, true);
        }

        void CheckMonthMemberAndAutoFireLeftTime()
        {
            // Remaining seconds are the whole month-card days plus whatever is left before
            // auto_fire_end_ts, and a past end time counts as 0. For example, 2 days and 500
            // seconds give 172800 + 500 = 173300.
            long leftTime = (Me.monthMemRemainDays * 24 * 3600) + (Me.auto_fire_end_ts - Utils.GetTimeStamp() <= 0 ? 0 : Me.auto_fire_end_ts - Utils.GetTimeStamp());
            if (leftTime > 0)
            {
                mask1.SetActive(false);
                textTime.gameObject.SetActive(true);
                // Above one day the readout shows whole days rounded up, so 173300 / 86400 ≈ 2.006
                // shows 3. One day or less switches to a countdown that updates every second.
                if (leftTime > 86400)
                {
                    StringBuilder sb = new StringBuilder($"剩余时间:");
                    sb.Append(Mathf.CeilToInt(leftTime / 86400.0f).ToString());
                    sb.Append("天");
                    textTime.text = sb.ToString();
                }
                else
                {
                    textTime.text = Utils.FormatCountdown(leftTime);
                    // Cancelling first stops repeated calls, such as those from the gift purchase
                    // event, from stacking several per-second timers.
                    CancelInvoke("FireViewTime");
                    InvokeRepeating("FireViewTime", 1f, 1f);
                    textTime.text = new StringBuilder("剩余时间:").Append(Utils.FormatCountdown(leftTime)).ToString();
                }
            }
            else
            {
                textTime.gameObject.SetActive(false);
                mask1.SetActive(true);
            }
            // The masks are refreshed on both branches, because their VIP and membership rules do
            // not depend on the remaining time.
            mask2.SetActive(!Me.isMonthMember || Me.vipLevel < 3);
            mask3.SetActive(!Me.isMonthMember || Me.vipLevel < 4);
        }

        /// <summary>
        /// The arguments are ignored. Every noble_gift_buy event simply recomputes the time readout
        /// and the masks.
        /// </summary>
        void OnEvtNobleGiftBuy(string st, params object[] arr)
        {
            CheckMonthMemberAndAutoFireLeftTime();
        }

        /// <summary>
        /// The listeners are added before isOn is set. Unity raises onValueChanged when isOn
        /// changes, so the handlers below can already run here and set the effects, slider states
        /// and button text.
        /// </summary>
        void Start()
        {
            // Flags are turned into 0/1 indices so they can be compared directly with the child
            // indices of each toggle group.
            autoIndex = AutoFire.inst.isAutoFire ? 1 : 0;
            lockIndex = AutoFire.inst.isAutoLock ? 1 : 0;
            furyIndex = AutoFire.inst.isAutoFury ? 1 : 0;
            autoMode = (int)AutoFire.inst.autoMode;
            CheckMonthMemberAndAutoFireLeftTime();
            groupAutoFire.Refresh();
            for (int i = 0; i < groupAutoFire.transform.childCount; i++)
            {
                var index = i;
                Toggle toggle = groupAutoFire.transform.GetChild(i).GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(delegate (bool value)
                {
                    OnToggleAutoFire(index, value);
                });
                if (index == autoIndex)
                {
                    toggle.isOn = true;
                }
                else
                {
                    toggle.isOn = false;
                }
            }
            // Unlike the fire and mode loops, the lock and fury loops only switch the matching
            // toggle on and leave the other children as they are.
            groupAutoLock.Refresh();
            for (int i = 0; i < groupAutoLock.transform.childCount; i++)
            {
                var index = i;
                Toggle toggle = groupAutoLock.transform.GetChild(i).GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(delegate (bool value)
                {
                    OnToggleAutoLock(index, value);
                });
                if (index == lockIndex)
                {
                    toggle.isOn = true;
                }
            }
            groupAutoFury.Refresh();
            for (int i = 0; i < groupAutoFury.transform.childCount; i++)
            {
                var index = i;
                Toggle toggle = groupAutoFury.transform.GetChild(i).GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(delegate (bool value)
                {
                    OnToggleAutoFury(index, value);
                });
                if (index == furyIndex)
                {
                    toggle.isOn = true;
                }
            }
            groupLockType.Refresh();
            for (int i = 0; i < groupLockType.transform.childCount; i++)
            {
                var index = i;
                Toggle toggle = groupLockType.transform.GetChild(i).GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(delegate (bool value)
                {
                    OnToggleAutoMode(index, value);
                });
                if (index == autoMode)
                {
                    toggle.isOn = true;
                }
                else
                {
                    toggle.isOn = false;
                }
            }

            // Each slider starts at the smaller of the configured default and the owned count. For
            // example, a default of 10 with 4 owned gives 4.
            sliderLock.value = Mathf.Min(AutoFire.inst.defaultLock, HandlerPlayerProperty.inst.locking);
            sliderFury.value = Mathf.Min(AutoFire.inst.defaultFury, HandlerPlayerProperty.inst.fury);
            // Rows whose feature is off start greyed and non-interactive.
            if (!AutoFire.inst.isAutoLock)
            {
                SetSliderGray(0);
            }
            if (!AutoFire.inst.isAutoFury)
            {
                SetSliderGray(1);
            }
            CheckButtonText();
        }
        /// <summary>
        /// Per-second tick started by CheckMonthMemberAndAutoFireLeftTime. It recomputes the same
        /// sum, and at zero it stops itself and resets the panel through UpdateView.
        /// </summary>
        private void FireViewTime()
        {
            long leftTime = (Me.monthMemRemainDays * 24 * 3600) + (Me.auto_fire_end_ts - Utils.GetTimeStamp() <= 0 ? 0 : Me.auto_fire_end_ts - Utils.GetTimeStamp());
            if (leftTime > 0)
            {
                if (leftTime > 86400)
                {
                    StringBuilder sb = new StringBuilder(Config.Str("string_shengyushijian"));
                    sb.Append(Mathf.CeilToInt(leftTime / 86400.0f).ToString());
                    sb.Append("天");
                    textTime.text = sb.ToString();
                }
                else
                {
                    textTime.text = new StringBuilder(Config.Str("string_shengyushijian")).Append(Utils.FormatCountdown(leftTime)).ToString();
                }
            }
            else
            {
                CancelInvoke("FireViewTime");
                textTime.gameObject.SetActive(false);
                UpdateView();
            }
        }

        /// <summary>
        /// An index past the last child is ignored instead of throwing.
        /// </summary>
        void SetToggle(UIToggleGroup uiToggleGroup, int index, bool isOn = true)
        {
            if (index < uiToggleGroup.transform.childCount)
            {
                uiToggleGroup.transform.GetChild(index).GetComponent<Toggle>().isOn = isOn;
            }
        }

        /// <summary>
        /// autoIndex changes only when a different index is reported. The off event of the toggle
        /// being deselected carries the current index, so it leaves the state alone. The effect
        /// shows only for index 1 switching on.
        /// </summary>
        void OnToggleAutoFire(int idx, bool isOn)
        {
            if (autoIndex != idx)
            {
                autoIndex = idx;
                CheckButtonText();
            }
            if (idx == 1 && isOn)
            {
                toggleEffect[0].SetActive(true);
            }
            else
            {
                toggleEffect[0].SetActive(false);
            }

        }

        /// <summary>
        /// Turning lock on selects child 0 of the fury group. That raises OnToggleAutoFury(0,
        /// true), which greys the fury slider, so lock and fury are not left on together. Turning
        /// lock off greys the lock slider and resets its value.
        /// </summary>
        void OnToggleAutoLock(int idx, bool isOn)
        {
            if (lockIndex != idx)
            {
                lockIndex = idx;
                CheckButtonText();
                if (lockIndex == 1)
                {
                    SetToggle(groupAutoFury, 0, true);
                    SetSliderNormal(0);
                }
                else
                {
                    SetSliderGray(0);
                }
            }
            if (idx == 1 && isOn)
            {
                toggleEffect[1].SetActive(true);
            }
            else
            {
                toggleEffect[1].SetActive(false);
            }
        }

        /// <summary>
        /// Mirror of OnToggleAutoLock. Turning fury on switches the lock group to child 0, which
        /// greys the lock slider. Child 0 raises no further switch, so the two handlers do not
        /// loop.
        /// </summary>
        void OnToggleAutoFury(int idx, bool isOn)
        {
            if (furyIndex != idx)
            {
                furyIndex = idx;
                CheckButtonText();
                if (furyIndex == 1)
                {
                    SetToggle(groupAutoLock, 0, true);
                    SetSliderNormal(1);
                }
                else
                {
                    SetSliderGray(1);
                }
            }
            if (idx == 1 && isOn)
            {
                toggleEffect[2].SetActive(true);
            }
            else
            {
                toggleEffect[2].SetActive(false);
            }
        }

        /// <summary>
        /// Only the toggle being switched on changes autoMode, and the off event of the previous
        /// choice is ignored. The highlight moves in steps of 127 from -254, so idx 0, 1 and 2
        /// place it at -254, -127 and 0. It is shown only when lock or fury is on with a positive
        /// count.
        /// </summary>
        void OnToggleAutoMode(int idx, bool isOn)
        {
            if (autoMode != idx)
            {
                if (isOn)
                {
                    autoMode = idx;
                }
            }
            if (isOn)
            {
                toggleEffect[3].transform.localPosition = new Vector3(-254 + 127 * idx, 0, 0);
                toggleEffect[3].SetActive((lockIndex == 1 && sliderLockNum > 0) || (furyIndex == 1 && sliderFuryNum > 0));
            }

        }

        /// <summary>
        /// Sprites come from the atlas_auto atlas. SetSliderNormal uses the names ending in _nml
        /// and SetSliderGray those ending in _dis.
        /// </summary>
        void SetSprite(Image image, string url)
        {
            image.sprite = Asset.LoadSprite("atlas_auto", url);
        }

        /// <summary>
        /// idx 0 is the lock row and any other value is the fury row. The slider value is left
        /// unchanged.
        /// </summary>
        void SetSliderNormal(int idx)
        {
            if (idx == 0)
            {
                sliderLock.interactable = true;
                btnLockSub.enabled = true;
                btnLockAdd.enabled = true;
                SetSprite(lockSub, "guaji_minusbtn_nml");
                SetSprite(lockAdd, "guaji_addbtn_nml");
                SetSprite(lockHandler, "guaji_loading_block01");
                SetSprite(lockProBg, "guaji_loading_bg01");
                SetSprite(lockPro, "guaji_loading_bg");
            }
            else
            {
                btnFurySub.enabled = true;
                btnFuryAdd.enabled = true;
                sliderFury.interactable = true;
                SetSprite(furySub, "guaji_minusbtn_nml");
                SetSprite(furyAdd, "guaji_addbtn_nml");
                SetSprite(furyHandler, "guaji_loading_block01");
                SetSprite(furyProBg, "guaji_loading_bg01");
                SetSprite(furyPro, "guaji_loading_bg");
            }
        }

        /// <summary>
        /// Besides disabling the row, it resets the slider value to min(default, owned), the same
        /// starting value Start uses.
        /// </summary>
        void SetSliderGray(int idx)
        {
            if (idx == 0)
            {
                sliderLock.interactable = false;
                btnLockSub.enabled = false;
                btnLockAdd.enabled = false;
                sliderLock.value = Mathf.Min(AutoFire.inst.defaultLock, HandlerPlayerProperty.inst.locking);
                SetSprite(lockSub, "guaji_minusbtn_dis");
                SetSprite(lockAdd, "guaji_addbtn_dis");
                SetSprite(lockHandler, "guaji_loading_block02");
                SetSprite(lockProBg, "guaji_loading_bg02");
                SetSprite(lockPro, "guaji_loading_dis");
            }
            else
            {
                btnFurySub.enabled = false;
                btnFuryAdd.enabled = false;
                sliderFury.interactable = false;
                sliderFury.value = Mathf.Min(AutoFire.inst.defaultFury, HandlerPlayerProperty.inst.fury);
                SetSprite(furySub, "guaji_minusbtn_dis");
                SetSprite(furyAdd, "guaji_addbtn_dis");
                SetSprite(furyHandler, "guaji_loading_block02");
                SetSprite(furyProBg, "guaji_loading_bg02");
                SetSprite(furyPro, "guaji_loading_dis");
            }
        }

        /// <summary>
        /// A value above the owned lock count is clamped back to that count, and the slider becomes
        /// non-interactive until OnUpHandler or OnExitHandler re-enables it. For example, with 5
        /// owned, dragging to 8 sets both the value and the label to 5. Only the in-range branch
        /// updates sliderLockNum.
        /// </summary>
        public void OnSlideLock()
        {
            int num = (int)sliderLock.value;
            if (num > HandlerPlayerProperty.inst.locking)
            {
                sliderLock.interactable = false;
                sliderLock.value = HandlerPlayerProperty.inst.locking;
                textLock.text = string.Format("{0}:{1}", Config.Str("string_zidongguajisuodingshengyu"), HandlerPlayerProperty.inst.locking);
            }
            else
            {
                textLock.text = string.Format("{0}:{1}", Config.Str("string_zidongguajisuodingshengyu"), num);
                sliderLockNum = num;
            }

        }

        /// <summary>
        /// Stops silently only when the count already exceeds maxValue. At or above the owned count
        /// it shows a tip and leaves the count alone; for example, with 3 owned and a count of 3
        /// nothing changes. The button text is refreshed in every case that gets past the first
        /// check.
        /// </summary>
        public void OnBtnLockAdd()
        {
            if (sliderLockNum > sliderLock.maxValue)
            {
                return;
            }
            if (sliderLockNum >= HandlerPlayerProperty.inst.locking)
            {
                MessageTip.Inst.Show(Config.Str("string_zidongguajisuodingbuzu") ?? "", 2);
            }
            else
            {
                sliderLockNum++;
                sliderLock.value = sliderLockNum;
            }
            CheckButtonText();
        }
        /// <summary>
        /// This button never takes the count below 1, so a count of 1 stays 1.
        /// </summary>
        public void OnBtnLockSub()
        {

            if (sliderLockNum > 1)
            {
                sliderLockNum--;
                sliderLock.value = sliderLockNum;
                CheckButtonText();
            }
        }

        /// <summary>
        /// Applies the same clamp as OnSlideLock, against the owned fury count, and also shows a
        /// shortage tip.
        /// </summary>
        public void OnSlideFury()
        {
            int num = (int)sliderFury.value;
            if (num > HandlerPlayerProperty.inst.fury)
            {
                sliderFury.interactable = false;
                sliderFury.value = HandlerPlayerProperty.inst.fury;
                textFury.text = string.Format("{0}:{1}", Config.Str("string_zidongguajikuangbaoshengyu"), HandlerPlayerProperty.inst.fury);
                MessageTip.Inst.Show(Config.Str("string_zidongguajikuangbaobuzu"), 2);
            }
            else
            {
                textFury.text = string.Format("{0}:{1}", Config.Str("string_zidongguajikuangbaoshengyu"), num);
                sliderFuryNum = num;
            }

        }

        /// <summary>
        /// Follows the same rules as OnBtnLockAdd, checked against the owned fury count.
        /// </summary>
        public void OnBtnFuryAdd()
        {
            if (sliderFuryNum > sliderFury.maxValue)
            {
                return;
            }
            if (sliderFuryNum >= HandlerPlayerProperty.inst.fury)
            {
                MessageTip.Inst.Show(Config.Str("string_zidongguajikuangbaobuzu"), 2);
            }
            else
            {
                sliderFuryNum++;
                sliderFury.value = sliderFuryNum;
            }
            CheckButtonText();
        }
        /// <summary>
        /// Uses the same floor of 1 as OnBtnLockSub.
        /// </summary>
        public void OnBtnFurySub()
        {
            if (sliderFuryNum > 1)
            {
                sliderFuryNum--;
                sliderFury.value = sliderFuryNum;
                CheckButtonText();
            }
        }

        /// <summary>
        /// Start is offered when auto fire is on, or when lock or fury is on with a positive count.
        /// For example, lock on with a count of 0 and everything else off keeps the confirm label
        /// and sets isAuto to false.
        /// </summary>
        void CheckButtonText()
        {
            if (autoIndex == 1 || (lockIndex == 1 && sliderLockNum > 0) || (furyIndex == 1 && sliderFuryNum > 0))
            {
                btnText.text = Config.Str("string_guajishezhikaishiguaji");
                isAuto = true;
            }
            else
            {
                btnText.text = Config.Str("string_guajishezhiqueding");
                isAuto = false;
            }
        }

        /// <summary>
        /// If gold is below the current weapon's cost, the panel closes without applying anything.
        /// Otherwise the chosen values are written to AutoFire.inst, where lock and fury count as
        /// enabled only with a positive count. The start events then follow those stored flags.
        /// </summary>
        public void OnBtnStart()
        {
            if (HandlerPlayerProperty.inst.gold < Game.players.me.curWeapon.costGold)
            {
                Destroy(gameObject);
                return;
            }
            AutoFire.inst.autoLockNum = sliderLockNum;
            AutoFire.inst.autoFuryNum = sliderFuryNum;
            AutoFire.inst.isAutoFire = autoIndex == 1;
            AutoFire.inst.isAutoLock = lockIndex == 1 && AutoFire.inst.autoLockNum > 0;
            AutoFire.inst.isAutoFury = furyIndex == 1 && AutoFire.inst.autoFuryNum > 0;
            AutoFire.inst.autoMode = (AutoFire.AutoMode)autoMode;

            Game.play.isSkillAuto = AutoFire.inst.isAutoFire;

            if (AutoFire.inst.isAutoLock)
            {
                EventCenter.Trigger("on_start_auto_lock");
            }
            if (AutoFire.inst.isAutoFury)
            {
                EventCenter.Trigger("on_start_auto_fury");
            }
            // isAuto holds the result of the most recent CheckButtonText call.
            if (isAuto)
            {
                EventCenter.Trigger("on_show_auto_fire", true);
            }
            else
            {
                EventCenter.Trigger("on_show_auto_fire", false);
            }
            Destroy(gameObject);
        }
        public void OnBtnMonthCard()
        {
            UIPopup.Load("ui_shop", "member");
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }
        /// <summary>
        /// Re-enables both sliders after OnSlideLock or OnSlideFury clamped one and made it
        /// non-interactive. OnExitHandler does the same, so either pointer event restores them.
        /// </summary>
        public void OnUpHandler()
        {
            CheckButtonText();
            sliderFury.interactable = true;
            sliderLock.interactable = true;
        }

        public void OnExitHandler()
        {
            CheckButtonText();
            sliderFury.interactable = true;
            sliderLock.interactable = true;
        }

        /// <summary>
        /// idx 0 to 3 pick the fire, lock, fury and lock-mode texts for the same popup, with each
        /// '#' in the body replaced by a newline. Any other value opens nothing, and a failed load
        /// is skipped by the null check.
        /// </summary>
        public void OnBtnDesc(int idx)
        {
            AutoFireDesc desc;
            switch (idx)
            {
                case 0:
                    desc = UIPopup.Load<AutoFireDesc>("ui_auto_fire", "auto_fire_desc");
                    if (desc)
                    {
                        desc.Init(Config.Str("string_zidongkaihuomiaoshubiaoti"), Config.Str("string_zidongkaihuomiaoshu").Replace('#', '\n'));
                    }
                    break;
                case 1:
                    desc = UIPopup.Load<AutoFireDesc>("ui_auto_fire", "auto_fire_desc");
                    if (desc)
                    {
                        desc.Init(Config.Str("string_zidongsuodingmiaoshubiaoti"), Config.Str("string_zidongsuodingmiaoshu").Replace('#', '\n'));
                    }
                    break;
                case 2:
                    desc = UIPopup.Load<AutoFireDesc>("ui_auto_fire", "auto_fire_desc");
                    if (desc)
                    {
                        desc.Init(Config.Str("string_zidongkuangbaomiaoshubiaoti"), Config.Str("string_zidongkuangbaomiaoshu").Replace('#', '\n'));
                    }
                    break;
                case 3:
                    desc = UIPopup.Load<AutoFireDesc>("ui_auto_fire", "auto_fire_desc");
                    if (desc)
                    {
                        desc.Init(Config.Str("string_zhinengsuodingguize"), Config.Str("string_zhinengsuoding").Replace('#', '\n'));
                    }
                    break;
            }
        }
    }
}
