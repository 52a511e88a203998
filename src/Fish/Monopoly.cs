/*
 * Controls the screen of a separate board activity whose state lives in the static MonopolyData.
 * On enable it subscribes to events and requests the map. A reply with a nonzero code destroys the
 * panel; otherwise it shows the root, hides the scene cameras half a second later, and fills the
 * reward pool, bonus percent, title sprite, remaining count of item 3564 and timer. On disable it
 * reactivates whichever cameras it hid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class Monopoly : MonoBehaviour
    {
        public Text singlePoolText;
        public Text doublePoolText;
        public Image doublePoolItemImage;
        public Text doublePoolItemText;
        public Text additionText;
        public Text itemText;
        public Image titleImage;
        public Image dailyRewardSliderImage;
        public Text dailyRewardSliderText;

        [HideInInspector]
        public float timer = 0.0f;
        public GameObject monoRoot;
        public MonopolyMap map;
        public MonopolyBoard board;
        public GameObject Camera_Main;
        public GameObject Camera_EffectBloom;
        public GameObject Camera_Effect;
        public GameObject singleTitleReward;
        public GameObject doubleTitleReward;
        /// <summary>
        /// Lets the treasure panel open on its own only once per component instance, because
        /// OnEnable does not reset it.
        /// </summary>
        private bool autoGetDailyTask = true;
        void OnEnable() {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);
            EventCenter.Listen("evt_monopoly_addition_change", OnEventMonopolyAdditionChange);
            EventCenter.Listen("evt_monopoly_item_change", OnEventMonopolyItemChange);
            EventCenter.Listen("item_info_chg", OnEventItemChange);
            EventCenter.Listen("monopoly_notify_daily_reward", OnEventDailyRewardNotify);
            Audio.PlayEffect("activity_free_coin_effect");
            // The listeners are in place before the request is sent, so the reply has a handler.
            NetSender.SendFishMsg("game", "monopoly_map");
        }

        void OnDisable() {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);
            EventCenter.Ignore("evt_monopoly_addition_change", OnEventMonopolyAdditionChange);
            EventCenter.Ignore("evt_monopoly_item_change", OnEventMonopolyItemChange);
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
            EventCenter.Ignore("monopoly_notify_daily_reward", OnEventDailyRewardNotify);
            Audio.StopEffect("activity_free_coin_effect");
            SetCameraOpen();
        }

        /// <summary>
        /// Searches and hides a camera only when its field is null, so an inspector-assigned camera
        /// stays active. GameObject.Find returns only active objects, so a camera that is already
        /// hidden is not found.
        /// </summary>
        void SetCameraClose() {
            if(Camera_Main == null)
            {
                Camera_Main = GameObject.Find("Camera_Main");
                if (Camera_Main != null)
                {
                   Camera_Main.SetActive(false);
                }
            }
            if (Camera_Effect == null)
            {
                Camera_Effect = GameObject.Find("Camera_Effect");
                if (Camera_Effect != null)
                {
                    Camera_Effect.SetActive(false);
                }
            }

            if (Camera_EffectBloom == null)
            {
                Camera_EffectBloom = GameObject.Find("Camera_EffectBloom");
                if (Camera_EffectBloom != null)
                {
                    Camera_EffectBloom.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reactivates only the cameras found or assigned earlier; null fields are skipped.
        /// </summary>
        void SetCameraOpen() {
            if (Camera_Main != null)
            {
                Camera_Main.SetActive(true);
            }
            if (Camera_Effect != null)
            {
                Camera_Effect.SetActive(true);
            }

            if (Camera_EffectBloom != null)
            {
                Camera_EffectBloom.SetActive(true);
            }
        }

        void OnEventMonopolyInitMap(object[] arr)
        {
            // arr[0] must be a MsgMonopolyMap or the cast throws.
            if (((MsgMonopolyMap)arr[0]).code != 0)
            {
                Destroy(this.gameObject);
                return;
            }

            monoRoot.SetActive(true);
            // The cameras turn off half a second after the root appears, through a name-based
            // Invoke.
            Invoke("SetCameraClose", 0.5f);
            InitTitlePool();
            HandlerAdditionText();
            string titleImgPath = Config.GetConfigMonopoly(MonopolyData.missionId).level_title;
            titleImage.sprite = Asset.LoadSprite("atlas_monopoly", titleImgPath);
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(3564).ToString());
            timer = MonopolyData.activityLeftSecond;
        }

        void HandlerAdditionText() {
            // For example 0.25 shows "25%", and 0.125 gives 12.5, which RoundToInt rounds to the
            // even 12, so it shows "12%".
            additionText.text = Mathf.RoundToInt(MonopolyData.addition * 100) + "%";
            // An exact zero hides the bonus badge's parent object; any nonzero value shows it.
            if (MonopolyData.addition == 0 )
            {
                additionText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                additionText.transform.parent.gameObject.SetActive(true);
            }
        }

        void OnEventMonopolyAdditionChange(object[] arr)
        {
            if (MonopolyData.addition != 0)
            {
                additionText.transform.parent.gameObject.SetActive(true);
            }else{
                additionText.transform.parent.gameObject.SetActive(false);
            }
            InitTitlePool();
            additionText.text = Mathf.RoundToInt(MonopolyData.addition * 100) + "%";
        }

        void OnEventItemChange(params object[] arr) {
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(3564).ToString());
        }

        void OnEventDailyRewardNotify(params object[] arr)
        {
            // For example 2 of 8 gives 0.25 and "25%". This ratio is not clamped, so 10 of 8 shows
            // "125%".
            float amount = (float)MonopolyData.dailyRewardDayUseCount / (float)MonopolyData.dailyRewardTotalCount;
            dailyRewardSliderText.text = Mathf.RoundToInt(amount * 100) + "%";
            dailyRewardSliderImage.fillAmount = amount;
            // Opens the treasure panel automatically once, when the use count exactly equals the
            // total and the reward is not yet taken.
            if ( MonopolyData.dailyRewardDayUseCount == MonopolyData.dailyRewardTotalCount && !MonopolyData.alreadyGet && autoGetDailyTask)
            {
                // 自动领奖
                OnBtnDailyReward();
                autoGetDailyTask = false;
            }
        }

        public void OnBtnDailyReward() {
            Asset.LoadPrefab(this.transform, "ui_monopoly", "monopoly_treasure");
        }

        void OnEventMonopolyItemChange(object[] arr)
        {
            itemText.text = string.Format(Config.Str("string_shengyucishu"), HandlerPlayerProperty.inst.GetItemCount(3564).ToString());
        }

        void OnEvtMonopolyInfo(object[] arr)
        {
            
        }


        void InitTitlePool()
        {
            // missionId is 1-based. One reward entry shows the single title; otherwise the double
            // title shows the count of entry 0 and the icon of entry 1, so it expects at least two
            // entries.
            int currentId = MonopolyData.missionId;
            if (MonopolyData.mission_rewards[currentId - 1].Count == 1)
            {
                singleTitleReward.SetActive(true);
                doubleTitleReward.SetActive(false);
                singlePoolText.text = Utils.GetGainNumberString(MonopolyData.mission_rewards[currentId - 1][0].itemCount);
            }
            else
            {
                singleTitleReward.SetActive(false);
                doubleTitleReward.SetActive(true);
                doublePoolText.text = Utils.GetGainNumberString(MonopolyData.mission_rewards[currentId - 1][0].itemCount);
                MonopolyReward.GetRewardIcon(MonopolyData.mission_rewards[currentId - 1][1], doublePoolItemImage, doublePoolItemText);
            }

        }

        public void OnBtnClose()
        {
            // Guards against the object already being gone before Destroy is called.
            if (this.gameObject != null)
            {
                Destroy(this.gameObject);
            }
        }

        public void OnBtnLevel() {
            Asset.LoadPrefab(this.transform, "ui_monopoly", "monopoly_level");
        }
        /// <summary>
        /// Sends the heat info request with false once for each entry whose itemId is 3588, so
        /// duplicate entries send it more than once.
        /// </summary>
        public static void CheckRewardGangZhu(List<MonoPolyRewardItem> rewardList)
        {
            foreach (var member in rewardList)
            {
                if (member.itemId == 3588)
                {
                    NetSender.SendBallInkoHeatProInfo(false);
                }
            }
        }
    }
}
