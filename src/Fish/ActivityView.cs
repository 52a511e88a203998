/*
 * Shows the activity window: a scrollable list of tabs built from Activity.inst.infos, and a
 * content area holding the prefab of the selected activity. Start subscribes to EventCenter events
 * and sets the static visible flag, which OnDestroy clears; OnDestroy also removes each
 * subscription that Start added. Every "evt_update_activity" event rebuilds all tabs and then
 * turns on one of them. Turning a tab's Toggle on reaches OnSelect through its listener, and
 * OnSelect loads that activity's prefab through SetContent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using TMPro;

namespace Fish {
    public class ActivityView : WindowBase {

        //-----------------------------------------------------

        public static bool visible;
        public RectTransform contentRoot;
        public RectTransform itemRoot;
        public UIScrollView scrollView;
        public GameObject lockMask;

        //-----------------------------------------------------

        Coroutine _refrushMsg;

        /// <summary>
        /// Activity data is requested once now and again after one second; _refrushMsg keeps the
        /// second request, and the first update event stops it.
        /// </summary>
        void Start () {
            EventCenter.Listen("evt_activity_lock", OnEventActivityLock);
            EventCenter.Listen("evt_activity_unlock", OnEventActivityUnlock);
            EventCenter.Listen("evt_update_activity", OnEventActivityUpdate);
            EventCenter.Listen("evt_activity_jump", OnEventActivityJump);
            EventCenter.Listen("evt_manual_close_activity", OnEventCloseActivity);
            EventCenter.Listen("socket_connect_success", OnEvtConnectSuccess);
            NetSender.SendFishMsg("activity_fish", "update");
            _refrushMsg = StartCoroutine(CoRefrushActivityMsg());
            CheckNoticeNeedOpen();
            visible = true;
        }

        IEnumerator CoRefrushActivityMsg() {
            yield return new WaitForSeconds(1);
            NetSender.SendFishMsg("activity_fish", "update");
        }


        /// <summary>
        /// Waits one frame (yield return 0) and then enables the LuaComponent on this object;
        /// CheckNoticeNeedOpen starts it only when there are notices.
        /// </summary>
        IEnumerator CoroutineNotice()
        {
            yield return 0;
            GetComponent<LuaComponent>().enabled = true;
        }

        void OnDestroy () {
            EventCenter.Ignore("evt_activity_lock", OnEventActivityLock);
            EventCenter.Ignore("evt_activity_unlock", OnEventActivityUnlock);
            EventCenter.Ignore("evt_update_activity", OnEventActivityUpdate);
            EventCenter.Ignore("evt_activity_jump", OnEventActivityJump);
            EventCenter.Ignore("evt_manual_close_activity", OnEventCloseActivity);
            EventCenter.Ignore("socket_connect_success", OnEvtConnectSuccess);
            visible = false;
        }
        
        public void OnBtnClose () {
            EventCenter.Trigger("evt_close_activity");
            CloseWindow();
        }

        public void OnLockMask () {
            MessageTip.Inst.Show(Config.Str("string_huodongjinxingzhong"), 2);
        }

        /// <summary>
        /// After a socket reconnect the update request is sent again after one second. This
        /// coroutine is not stored in _refrushMsg, so the StopCoroutine in OnEventActivityUpdate
        /// does not affect it.
        /// </summary>
        void OnEvtConnectSuccess (params object[] args) {
            StartCoroutine(CoRefrushActivityMsg());
        }

        void OnEventActivityLock (params object[] args) {
            lockMask.SetActive(true);
        }

        void OnEventActivityUnlock (params object[] args) {
            lockMask.SetActive(false);
        }

        /// <summary>
        /// scrollView.Copy(i) supplies one item per activity. On each item, child 1 and child 2 are
        /// the two text lines, and child 3 is shown only when actInfo.isNew is set.
        /// </summary>
        void OnEventActivityUpdate (params object[] args) {
            StopCoroutine(_refrushMsg);
            scrollView.Clear(false);
            for (int i = 0, imax = Activity.inst.infos.Count; i < imax; ++i) {
                Activity.ActivityInfo actInfo = Activity.inst.infos[i];
                GameObject go = scrollView.Copy(i);
                Transform tran = go.transform;
                go.SetActive(true);
                TextMeshProUGUI label = tran.GetChild(1).GetComponent<TextMeshProUGUI>();
                TextMeshProUGUI label2 = tran.GetChild(2).GetComponent<TextMeshProUGUI>();
                // A '|' splits the name into two config keys. For example, "a|b" gives splitIndex
                // 1: label shows Config.Str("a") at y 10 and label2 shows Config.Str("b"). A name
                // with no '|', or with '|' at position 0, uses only label at y 4.
                int splitIndex = actInfo.name.IndexOf('|');
                if (splitIndex > 0) {
                    label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10);
                    label2.gameObject.SetActive(true);
                    label.text = Config.Str(actInfo.name.Substring(0, splitIndex));
                    label2.text = Config.Str(actInfo.name.Substring(splitIndex + 1));
                } else {
                    label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 4);
                    label.text = Config.Str(actInfo.name);
                    label2.gameObject.SetActive(false);
                }

                tran.GetChild(3).gameObject.SetActive(actInfo.isNew);

                // For the listed ids the item gets a red dot: an existing one is reused, or else
                // the "notice" prefab from "ui_common" is loaded. The dot is placed at (80, 24)
                // and bound to the activity id through dotName. For any other id, a red dot found
                // under the item is destroyed and rd is set to null.
                GameRedDot rd = go.GetComponentInChildren<GameRedDot>();
                if (actInfo.id == "wx_share_3d_activity" ||
                    actInfo.id == "charge" ||
                    actInfo.id == "dailyTask" ||
                    actInfo.id == "grow_up_fund" ||
                    actInfo.id == "free_coin_lottery" ||
                    actInfo.id == "second_anniversary_lottery" ||
                    actInfo.id == "theme_task" ||
                    actInfo.id == "theme_exchange" ||
                     actInfo.id == "rechargeGifts" ||
                    actInfo.id == "magicbox"||                    
                    actInfo.id == "disturb_sky") {
                    if (rd == null) {
                        rd = Asset.LoadPrefab<GameRedDot>(tran, "ui_common", "notice");
                    }
                    rd.GetComponent<RectTransform>().anchoredPosition = new Vector2(80, 24);
                    rd.dotName = actInfo.id;
                    rd.SetDotVisibleDefault();
                } else if (rd != null) {
                    GameObject.Destroy(rd.gameObject);
                    rd = null;
                }

                // The local copy gives each listener its own index; a for-loop variable is shared,
                // so every closure would otherwise see imax.
                int _index = i;
                Toggle toggle = go.GetComponent<Toggle>();
                // The toggle is set off before this iteration's listener is attached, so the
                // assignment cannot call it.
                toggle.isOn = false;
                toggle.onValueChanged.AddListener((value) => { OnSelect(_index, label, rd, value); });
            }

            // The tab defaults to index 0. A pending showTab that matches an activity's id or name
            // overrides it, and showTab is cleared only when a match is found.
            int selIndex = 0;
            if (Activity.inst.showTab.Length > 0) {
                for (int i = 0, imax = Activity.inst.infos.Count; i < imax; ++i) {
                    Activity.ActivityInfo actInfo = Activity.inst.infos[i];
                    if (actInfo.id == Activity.inst.showTab || actInfo.name == Activity.inst.showTab) {
                        Activity.inst.showTab = "";
                        selIndex = i;
                        break;
                    }
                }
            }
            Select(selIndex);
        }

        /// <summary>
        /// Selects the first activity whose id or name equals args[0]; if none matches, nothing
        /// happens.
        /// </summary>
        void OnEventActivityJump (params object[] args) {
            string name = ((string) args[0]);
            for (int i = 0, imax = Activity.inst.infos.Count; i < imax; ++i) {
                Activity.ActivityInfo actInfo = Activity.inst.infos[i];
                if (actInfo.id == name || actInfo.name == name) {
                    Select(i);
                    break;
                }
            }
        }

        void OnEventCloseActivity (params object[] args) {
            OnBtnClose();
        }

        /// <summary>
        /// Setting isOn runs OnSelect through the tab's listener, and indices beyond itemRoot's
        /// children are ignored. For index 5 or more, itemRoot's anchored y is set to 300; lower
        /// indices leave the list position unchanged.
        /// </summary>
        void Select (int index) {
            if (index < itemRoot.childCount) {
                itemRoot.GetChild(index).GetComponent<Toggle>().isOn = true;

                if (index >= 5) {
                    Vector2 pos = itemRoot.anchoredPosition;
                    pos.y = 300;
                    itemRoot.anchoredPosition = pos;
                }
            }
        }

        /// <summary>
        /// Runs for both on and off changes. When on, it loads the content, colours the label
        /// (0.86, 0.37, 0.02), hides the red dot and stops it listening. When off, the dot returns
        /// to its default visibility and listens again.
        /// </summary>
        void OnSelect (int index, TextMeshProUGUI label, GameRedDot rd, bool isOn) {
            if (isOn) {
                SetContent(index);
                label.color = new Color(0.86f, 0.37f, 0.02f);
            }
            if (rd != null) {
                if (isOn) {
                    rd.SetDotVisible(false);
                    rd.IgnoreNotify();
                } else {
                    rd.SetDotVisibleDefault();
                    rd.ListenNotify();
                }
            }
        }

        /// <summary>
        /// Does nothing when index is beyond infos. Otherwise it destroys the old children and
        /// instantiates the activity's prefab from its bundle. It then passes actInfo.data to an
        /// ActivityBase or a LuaComponent on that prefab, either of which may be absent.
        /// </summary>
        void SetContent (int index) {
            if (index >= Activity.inst.infos.Count) {
                return;
            }
            // content
            foreach (Transform t in contentRoot) {
                Destroy(t.gameObject);
            }

            Activity.ActivityInfo actInfo = Activity.inst.infos[index];
            GameObject go = Asset.LoadPrefab(contentRoot, actInfo.bundle, actInfo.prefab);
            ActivityBase comp = go.GetComponent<ActivityBase>();
            if (comp != null) {
                comp.Init(actInfo.data);
            }
            LuaComponent lc = go.GetComponent<LuaComponent>();
            if (lc != null) {
                lc.Init(actInfo.data);
            }
        }

        /// <summary>
        /// The notice button is shown only when NoticeFlapData has notices. If jumpToNotice is also
        /// set, "anchor" is hidden and "anchor_notice" is shown. jumpToNotice is reset on every
        /// call, so the jump happens only once per request.
        /// </summary>
        void CheckNoticeNeedOpen()
        {
            var trBtn = transform.Find("anchor/frame/btnNotice");
            bool need_ = NoticeFlapData.inst.noticeCount > 0;
            trBtn.gameObject.SetActive(need_);
            if (need_ && Activity.inst.jumpToNotice)
            {
                transform.Find("anchor").gameObject.SetActive(false);
                transform.Find("anchor_notice").gameObject.SetActive(true);
            }
            Activity.inst.jumpToNotice = false;
            if (NoticeFlapData.inst.noticeCount > 0)
            {
                StartCoroutine(CoroutineNotice());
            }
        }
	}
}
