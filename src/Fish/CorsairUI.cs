/*
 * Entry widget for the boat game that keeps the count of item 3559 up to date. On the notify event
 * it can spawn a CorsairItem flyer for a registered property event and show a tip for three
 * seconds. The static inst and corsairdrop let other code reach this widget and replay its effect.
 * ShowStartPanel clears the show flag and opens the start panel, while OnClick opens the main
 * board directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class CorsairUI : MonoBehaviour
    {
        public Text countText;
        public GameObject shangxianGo;
        public GameObject effectGo;
         public static CorsairUI inst;   
        public delegate void corsairDrop();
        /// <summary>
        /// Null until Start runs; afterwards it replays this widget's effect.
        /// </summary>
        public static corsairDrop corsairdrop;
        GameCorsairData data = GameCorsairData.inst;
        private void OnEnable() {
            EventCenter.Listen("corsair_notify_info", OnEventNotifyInfo);
            EventCenter.Listen("corsair_item_change", OnEventItemChange);
            EventCenter.Listen("item_info_chg", OnEventItemChange);
        }

        private void OnDisable() {
            EventCenter.Ignore("corsair_notify_info", OnEventNotifyInfo);
            EventCenter.Ignore("corsair_item_change", OnEventItemChange);
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
        }
        void Start()
        {
            // Set in Start, so it is null before the first frame and points to the last instance
            // that started.
            inst = this;
            OnEventNotifyInfo();
            OnEventItemChange();
            corsairdrop = new corsairDrop(SetOnPositionEffect);
        }

        void OnEventNotifyInfo(params object[] arr)
        {
            if (data.isGetItem)
            {
                // A zero fishId skips the flyer but still lets the tip check below run.
                if(data.fishId == 0){
                    return;
                }
                // The key returned for these arguments is handed to the flyer together with this
                // widget's parent, so the flyer can target it.
                int key = HandlerPlayerProperty.inst.RegisterPropertyEvent(30, data.itemCount, 3559);
                Asset.LoadPrefab<CorsairItem>(UI.view, "ui_activity_corsair", "corsair_item").Init(key, transform.parent);
            }
            if (data.isShowTip)
            {
                shangxianGo.SetActive(true);
                // Invoke looks the method up by name, so renaming HideShangxianGo stops the tip
                // from hiding without any error.
                Invoke("HideShangxianGo", 3);
            }
        }

        void HideShangxianGo() {
            shangxianGo.SetActive(false);
        }

        void OnEventItemChange(params object[] arr)
        {
            countText.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
        }

        void SetOnPositionEffect()
        {
            // Turning the effect off and on in the same frame reruns its enable logic, so it
            // replays from the start even while it is already showing.
            effectGo.SetActive(false);
            effectGo.SetActive(true);
        }

        public static void ShowStartPanel()
        {
            Me.isShowCorsirPanel = false;
            Audio.PlayEffect("window_show");
            Asset.LoadPrefab(UI.view, "ui_activity_corsair", "corsair_start");
        }

        public void OnClick(){
            Audio.PlayEffect("window_show");
            Asset.LoadPrefab(UI.view, "ui_activity_corsair", "main");
        }
    }
}
