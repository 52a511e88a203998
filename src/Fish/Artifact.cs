/*
 * Drives the artifact window: a row of item widgets, a detail panel for the selected item, and a
 * use button that asks the server to activate or upgrade it. currItem points into
 * ArtifactData.items. Every refresh redraws the panel from that entry, whether it comes from a
 * selection, from Start or from the artifact_update event. Start draws with the data already held,
 * then sends the upgrade-config and info requests. Event listeners are registered only while the
 * window is enabled.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class Artifact : MonoBehaviour
    {
        public ArtifactModels models;
        public ArtifactItem[] items;
        public Text title;
        public GameObject currPrivilege;
        public TextMeshProUGUI currDesc;
        public GameObject nextPrivilege;
        public Image nextTitle;
        public TextMeshProUGUI nextDesc;
        public Image infoTitle;
        public Image iconFrame;
        public Image icon;
        public TextMeshProUGUI count;
        public Button btnUse;
        public Animator useAnimator;
        public GameObject useEffect;
        public Text useText;
        public GameObject desc;
        public Text descText;
        bool inited;
        /// <summary>
        /// Index into ArtifactData.items for the item shown in the detail panel; starts at 0.
        /// </summary>
        int currItem;
        public static string initArtifact = "lianjinlu";

        public void SelectItem(int index)
        {
            // Reselecting the current item does nothing, so the select effect plays only when the
            // selection changes.
            if (currItem != index)
            {
                currItem = index;
                OnEvtArtifactUpdate(null);
                PlaySelectEffect();
            }
        }

        public void OnBtnUse()
        {
            var itemInfo = ArtifactData.items[currItem];
            // State 1 asks the player to confirm activation; any other state asks to confirm an
            // upgrade.
            var idesc = itemInfo.state == 1 ? "string_querenjihuoshenqi" : "string_querenshengjishenqi";
            MessageBox.Inst.Show(() => {
                var msg = NetSender.WrapHallMsg("game", "use_artifact");
                // The request is sent only after the player confirms, with the item id offset by
                // 10000.
                msg.SetParam("itemId", itemInfo.itemId + 10000);
                NetCenter.Send(msg.jobj);
            }, null, Config.Str(idesc));
        }

        public void OnBtnDesc()
        {
            desc.SetActive(true);
            var itemInfo = ArtifactData.items[currItem];
            // A '|' in the description string becomes a line break.
            descText.text = Config.Str(ArtifactData.desc[itemInfo.itemId]).Replace("|", "\n");
        }
        public void OnBtnDescClose()
        {
            desc.SetActive(false);
        }

        public void OnBtnClose()
        {
            Destroy(gameObject);
        }

        void Start()
        {
            OnEvtArtifactUpdate(null);
            NetSender.SendFishMsg("game", "get_artifact_upgrade_conf");
            NetSender.SendFishMsg("game", "get_artifact_info");
        }

        void OnEnable()
        {
            EventCenter.Listen("artifact_update", OnEvtArtifactUpdate);
            EventCenter.Listen("artifact_use", OnEvtArtifactUse);
        }

        void OnDisable()
        {
            EventCenter.Ignore("artifact_update", OnEvtArtifactUpdate);
            EventCenter.Ignore("artifact_use", OnEvtArtifactUse);
        }

        void OnEvtArtifactUpdate(object[] arr)
        {
            Init();
            // If the index is past the loaded list, for example before item info arrives, the
            // panel is left unchanged.
            if (currItem >= ArtifactData.items.Count)
            {
                return;
            }
            var itemInfo = ArtifactData.items[currItem];
            SetPrivilege(itemInfo);
            // State 3 hides the icon frame, the use button and, further down, the info title.
            iconFrame.gameObject.SetActive(itemInfo.state != 3);
            icon.sprite = Asset.LoadSprite("atlas_icon", itemInfo.itemIcon);
            btnUse.gameObject.SetActive(itemInfo.state != 3);
            // Level 0 shows the plain name; for example, level 2 appends "Lv2".
            if (itemInfo.level > 0)
            {
                title.text = string.Format("{0}Lv{1}", Config.Str(itemInfo.itemName), itemInfo.level);
            }
            else
            {
                title.text = Config.Str(itemInfo.itemName);
            }
            // State 0 shows a greyed, disabled activate button with no effect. Other states enable
            // the button only when currCount reaches needCount.
            if (itemInfo.state == 0)
            {
                infoTitle.gameObject.SetActive(false);
                btnUse.enabled = false;
                Utils.SetGray(btnUse.GetComponent<Image>());
                useAnimator.Play("none");
                useEffect.SetActive(false);
                useText.text = "激 活";
                useText.color = new Color(1, 1, 1, 0.5f);
                Utils.SetGray(useText);
            }
            else
            {
                infoTitle.gameObject.SetActive(true);
                // Disabling the Button component stops it responding to clicks while it stays
                // visible.
                btnUse.enabled = itemInfo.currCount >= itemInfo.needCount;
                if (itemInfo.currCount >= itemInfo.needCount)
                {
                    Utils.SetNormal(btnUse.GetComponent<Image>());
                }
                else
                {
                    Utils.SetGray(btnUse.GetComponent<Image>());
                }
                useAnimator.Play(itemInfo.currCount >= itemInfo.needCount ? "loop" : "none");
                useEffect.SetActive(itemInfo.currCount >= itemInfo.needCount);
                // State 1 labels the button as activate; other states label it as upgrade.
                useText.text = itemInfo.state == 1 ? Config.Str("string_jihuo") : Config.Str("string_shengji");
                useText.color = new Color(1, 1, 1, (itemInfo.currCount >= itemInfo.needCount ? 1 : 0.5f));
            }
            if (itemInfo.state == 3)
            {
                infoTitle.gameObject.SetActive(false);
            }
            // A shortfall shows the current count in red; for example, 3/5 shows the 3 in red.
            if (itemInfo.currCount >= itemInfo.needCount)
            {
                count.text = string.Format("{0}/{1}", itemInfo.currCount, itemInfo.needCount);
            }
            else
            {
                count.text = string.Format("<color=#FF0000>{0}</color>/{1}", itemInfo.currCount, itemInfo.needCount);
            }
            models.AutoSpin();
        }

        void OnEvtArtifactUse(object[] arr)
        {
            PlaySelectEffect();
            // The level effect is parented to the window and removes itself after 3 seconds.
            Asset.LoadPrefab(transform, "effect", "effect_artifact_level").RunAction(GAction.Sequence(
                GAction.DelayTime(3f),
                GAction.RemoveSelf()
            ));
        }

        void Init()
        {
            // The item widgets are set up once per component. After that first call, refreshes
            // only redraw the detail panel.
            if (inited)
            {
                return;
            }
            inited = true;
            // The loop is bounded by both collections, so extra widgets or extra data entries are
            // skipped.
            for (int i = 0; i < items.Length && i < ArtifactData.items.Count; ++i)
            {
                items[i].Init(ArtifactData.items[i]);
            }
        }

        void SetPrivilege(MsgGetArtifactInfo.Item itemInfo)
        {
            string currDescText = "";
            string nextDescText = "";
            // If the item has no config, lastLevel stays 99 and both description texts stay empty.
            int lastLevel = 99;
            if (ArtifactData.config.ContainsKey(itemInfo.itemId))
            {
                // expList is indexed by level, and its last index is the top level. Example with 4
                // entries: lastLevel is 3. Level 1 shows expList[1] as current and expList[2] as
                // next. Level 3 shows expList[3] under the current title.
                List<string> expList = ArtifactData.config[itemInfo.itemId];
                if (itemInfo.level > 0 && itemInfo.level < expList.Count)
                {
                    currDescText = Config.Str(expList[itemInfo.level]);
                }
                if (itemInfo.level < expList.Count - 1)
                {
                    nextDescText = Config.Str(expList[itemInfo.level + 1]);
                }
                lastLevel = expList.Count - 1;
            }
            var descFormat = GetDescFormat(itemInfo.itemId);
            // The current-privilege block is visible only from level 1 up to lastLevel minus 1.
            currPrivilege.SetActive(itemInfo.level > 0 && itemInfo.level < lastLevel);
            // Level 0 shows the "get" title with "???" because nothing is unlocked yet.
            if (itemInfo.level == 0)
            {
                nextTitle.sprite = Asset.LoadSprite("atlas_artifact", "artifact_txt_get");
                nextDesc.text = "???";
            }
            else if (itemInfo.level > 0 && itemInfo.level < lastLevel)
            {
                nextTitle.sprite = Asset.LoadSprite("atlas_artifact", "artifact_txt_next");
                currDesc.text = currDescText;
                nextDesc.text = nextDescText;
            }
            else
            {
                nextTitle.sprite = Asset.LoadSprite("atlas_artifact", "artifact_txt_current");
                nextDesc.text = currDescText;
            }
        }

        /// <summary>
        /// Returns a rich-text format string with a {0} placeholder for each known item id; unknown
        /// ids get an empty string.
        /// </summary>
        string GetDescFormat(int itemId)
        {
            switch (itemId)
            {
                case 3554:
                    return "每日首次登录金币不足<color=#F9F11D>{0}</color>\n补齐至<color=#F9F11D>{0}</color>";
                case 3555:
                    return "获得金币奖励时(捕鱼结算除外)\n金币额外增加<color=#F9F11D>{0}%</color>";
                case 3556:
                    return "购买金币商品时\n金币额外增加<color=#F9F11D>+{0}%</color>";
                default:
                    return "";
            }
        }

        void PlaySelectEffect()
        {
            // Both effects are parented to the title and remove themselves after 2 seconds.
            Asset.LoadPrefab(title.transform, "effect", "effect_artifact_level_baodian").RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.RemoveSelf()
            ));
            Asset.LoadPrefab(title.transform, "effect", "effect_artifact_text").RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.RemoveSelf()
            ));
        }
        
    }
}
