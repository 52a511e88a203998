/*
 * Drives the weapon-upgrade widget beside the local player's cannon. Init reads the unlock config
 * for the current weapon and shows current diamonds against the unlock cost, the next weapon's
 * multiple and the gold reward. Diamond changes open the panel. Update closes it after 3 seconds
 * unless the upgrade is affordable, in which case it stays open with an effect and a guide hint.
 * Tapping the panel sends the upgrade request; the server's "weapon_upgrade" event then loads the
 * next config and plays the reward effects. Weapon ids of 2136 and above remove the widget.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameWeaponUpgrade : MonoBehaviour
    {
        public Animator animator;
        public Text textDiamond;
        public Text textMulpitle;
        public Text textGold;
        public Slider slider;
        public GameObject effectGo;

        public GameObject diamonGo;
        public GameObject goldGo;
        public GameObject guideGo;

        private long diamondNum;

        /// <summary>
        /// Unlock entry for the weapon currently held. Every cost and reward text reads from it,
        /// and it is replaced after each upgrade.
        /// </summary>
        Config.WeaponUnlock config;

        private bool isShow = false;

        /// <summary>
        /// Seconds since the panel was last opened or refreshed; Update compares it with 3.
        /// </summary>
        private float timer;

        void OnEnable()
        {
            EventCenter.Listen("diamond_info_change", OnEventDiamondChanged);
            EventCenter.Listen("weapon_upgrade", OnEventWeaponUpgrade);
            Init();
        }

        void OnDisable()
        {
            EventCenter.Ignore("diamond_info_change", OnEventDiamondChanged);
            EventCenter.Ignore("weapon_upgrade", OnEventWeaponUpgrade);
        }

        void Init()
        {
            var myPlayer = Game.players.Get(Game.seatId);
            var me = myPlayer.curWeapon;
            int curWeapon = me.weaponId;
            if (curWeapon >= 2136)
            {
                Destroy(gameObject);
            }
            config = Config.GetWeaponUnlock(curWeapon); //升级配表
            diamondNum = HandlerPlayerProperty.inst.diamond; //玩家钻石数
            textDiamond.text = diamondNum + "/" + config.unlockCost; //玩家钻石和魔炮升级钻石比较
            textMulpitle.text = Config.GetWeapon(config.nextWeaponId).multiple.ToString(); //炮倍数
            // Ratio of owned diamonds to cost, e.g. 30 of 100 gives 0.3 and the text "30/100".
            slider.value = diamondNum * 1.0f / config.unlockCost;
            textGold.text = Utils.GetGainNumberString(config.unlockAward); ; // 奖励金币
            // When affordable the panel opens right away and the gold reward view, effect and
            // guide hint replace the diamond view.
            if (config.unlockCost <= diamondNum)
            {
                PanelAppare();
                goldGo.SetActive(true);
                diamonGo.SetActive(false);

                effectGo.SetActive(true);
                ShowGuideHint();
            }
            else
            {
                diamonGo.SetActive(true);
                goldGo.SetActive(false);
                effectGo.SetActive(false);
                HideGuideHint();
            }
        }

        void OnEventDiamondChanged(params object[] arr)
        {
            // The user id arrives boxed as a long, so it is unboxed to long before narrowing to
            // int.
            int userId = (int)(long)arr[0];
            if (userId != Me.userId)
            {
                return;
            }
            long myDiamond = (long)arr[1];
            
            // Events that do not change the stored count are ignored, so the panel does not reopen
            // needlessly.
            if (diamondNum == myDiamond)
            {
                return;
            }

            // The value shown is read from the player property store, not from the event argument.
            diamondNum = HandlerPlayerProperty.inst.diamond;
            
            textDiamond.text = diamondNum + "/" + config.unlockCost;
            slider.value = diamondNum * 1.0f / config.unlockCost;
            textGold.text = Utils.GetGainNumberString(config.unlockAward);
           
            if (!isShow)
            {
                PanelAppare();
            }

            // Restarts the 3-second auto-hide count, so every diamond change keeps the panel open
            // for another 3 seconds.
            timer = 0.0f;
            
            if (config.unlockCost <= diamondNum)
            {
                goldGo.SetActive(true);
                diamonGo.SetActive(false);
                effectGo.SetActive(true);
                ShowGuideHint();
            }
            else
            {
                diamonGo.SetActive(true);
                goldGo.SetActive(false);
                effectGo.SetActive(false);
                HideGuideHint();
            }
        }

        void OnEventWeaponUpgrade(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != Game.seatId)
            {
                return;
            }
            int weaponId = (int)arr[1];
            if (weaponId == 2136)
            {
                Destroy(gameObject);
                return;
            }
            // Read before config is replaced, so the effect shows the reward of the upgrade that
            // just finished, not the next one.
            int gain = config.unlockAward;
            //升级完后的配置
            config = Config.GetWeaponUnlock(weaponId);
            textDiamond.text = diamondNum + "/" + config.unlockCost;
            textMulpitle.text = Config.GetWeapon(config.nextWeaponId).multiple.ToString();
            slider.value = diamondNum * 1.0f / config.unlockCost;
            textGold.text = Utils.GetGainNumberString(config.unlockAward);
            WeaponUpgradeEffect(gain);

            // These three weapon ids also open the unlock-room popup with the new weapon id.
            switch (weaponId)
            {
                case 2114:
                case 2127:
                case 2134:
                    UIPopup.Load("ui_game_ui", "unlock_fishroom").GetComponent<UnlockFishRoomBox>().Init(weaponId);
                    break;
                default:
                    break;
            }
        }

        // 解锁档位跳转
        private void GotoNextRoom()
        {
            // Sets the room to enter and asks for a quick start, then leaves the current game so
            // the room list can move the player there.
            Logic.enterRoomId = 28002; //王者小房
            RoomList.inst.autoQuickStart = true;
            NetSender.LeaveGame();
        }

        /// <summary>
        /// Plays a level-up effect 50 units above the local seat, removed after 3 s. After 0.8 s a
        /// gold effect and sound follow, removed after 3.5 s. Then the diamond or gold view is
        /// reset for the new cost.
        /// </summary>
        private void WeaponUpgradeEffect(int gain)
        {
            var effectRoot = GameObject.FindGameObjectWithTag("EffectRoot");
            var effect = Asset.LoadPrefab(effectRoot.transform, "ui_guide", "guide_level_up");
            if (effect == null)
            {
                return;
            }
            var pos = Position.GetSeatPositionUI(Position.GetRelativeSeat(Game.seatId));
            pos.y += 50;
            effect.transform.localPosition = pos;
            Destroy(effect, 3);
            gameObject.RunAction(
                GAction.Sequence(GAction.DelayTime(0.8f),
                    GAction.CallFunc(() =>
                    {
                        var goldTxt = Asset.LoadPrefab(effectRoot.transform, "effect", "e_jinbi_03");
                        if (goldTxt == null)
                        {
                            return;
                        }
                        goldTxt.transform.localPosition = new Vector2(pos.x, pos.y);
                        Audio.PlayEffect("effect_goldfountain");
                        Destroy(goldTxt, 3.5f);
                        // config has already moved to the new weapon by the time this callback
                        // runs.
                        if (config.weaponId == 2136)
                        {
                            Destroy(gameObject, 3.5f);
                        }
                    })
                ));

            if (config.unlockCost <= diamondNum)
            {
                goldGo.SetActive(true);
                diamonGo.SetActive(false);
            }
            else
            {
                diamonGo.SetActive(true);
                goldGo.SetActive(false);
                effectGo.SetActive(false);
                HideGuideHint();
            }
            Audio.PlayEffect("weapon_upgrade");
        }

        public void OnClickWeapon()
        {
            // When the upgrade is affordable the panel is already held open, so tapping the cannon
            // does nothing; the upgrade goes through OnClickPanel.
            if (diamondNum >= config.unlockCost)
            {
                return;
            }

            if (!isShow)
            {
                PanelAppare();
            }
            else
            {
                PanelDisAppare();
            }
            timer = 0.0f;
        }

        public void OnClickPanel()
        {
            if (diamondNum >= config.unlockCost)
            {
                // Only sends the request; the UI changes when the server answers with
                // "weapon_upgrade".
                NetSender.WeaponUpgrade();
            }
        }

        void PanelAppare()
        {
            animator.SetBool("isShow", true);
            if (config.unlockCost <= diamondNum)
            {
                effectGo.SetActive(true);
            }
            isShow = true;
        }

        void PanelDisAppare()
        {
            animator.SetBool("isShow", false);
            isShow = false;
        }

        void Update()
        {
            if (isShow)
            {
                timer += Time.deltaTime;
                if (timer > 3.0f)
                {
                    // While the upgrade is affordable the panel never auto-hides, and the timer
                    // keeps growing until something resets it.
                    if (config.unlockCost <= diamondNum)
                    {
                        return;
                    }
                    isShow = false;
                    PanelDisAppare();
                    timer = 0.0f;
                }
            }
        }

        void ShowGuideHint()
        {
            Vector3 arrowPos = guideGo.transform.position;
            // The hint arrow points at guideGo's world position.
            FreeGuideHintMgr.SendShowFreeGuideHintEvent(EFreeGuideHintType.ClickUpgradeFireGun, gameObject, arrowPos, 0.7f, 75f);
        }
        void HideGuideHint()
        {
            FreeGuideHintMgr.SendHideFreeGuideHintEvent(EFreeGuideHintType.ClickUpgradeFireGun);
        }
    }
}
