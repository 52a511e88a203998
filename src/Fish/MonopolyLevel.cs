/*
 * Lists every mission level from MonopolyData.mission_rewards and shows the final reward plus a
 * countdown to the end of the activity. The list is built in Start and rebuilt on each successful
 * map message received while this panel is enabled. Any level item's button closes the panel.
 * Update reformats the shared activityLeftSecond every frame as hh:mm:ss, or as whole days once it
 * reaches 24 hours.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyLevel : MonoBehaviour
    {
        public GameObject oneGo;
        public GameObject twoGo;

        public Text levelRewardText_one;
        public Text levelRewardText_two;
        public Image levelRewardImage_two;
        public Text levelRewardImageText_two;

        public Text timeCounterText;

        private bool isTimeOver = false;

        public Transform content;

        void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMonopolyInitMap);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMonopolyInitMap);
        }

        void Start()
        {

            InitItem();

            SetReward();
        }

        void OnEventMonopolyInitMap(params object[] arr)
        {
            // A nonzero code leaves the current list and reward display unchanged.
            if (((MsgMonopolyMap)arr[0]).code != 0)
                return;
            
            InitItem();

            SetReward();

        }

        void InitItem()
        {
            // Destroys the previous level items before loading new ones, so rebuilds don't stack
            // duplicates.
            foreach (var mitem in GetComponentsInChildren<MonopolyLevelItem>())
            {
                Destroy(mitem.gameObject);
            }
            var _itemLevels = new List<MonopolyLevelItem>();
            var count = MonopolyData.mission_rewards.Count;
            for (var i = 0; i < count; i++)
            {
                var levelItem = Asset.LoadPrefab<MonopolyLevelItem>(content, "ui_monopoly", "item");

                // Levels are 1-based, matching MonopolyData.missionId and the mission_rewards
                // index level-1 used by the item.
                levelItem.level = i + 1;
                levelItem.Init();
                levelItem.GetComponentInChildren<Button>(true).onClick.AddListener(() =>
                {
                    Destroy(gameObject);
                });
                _itemLevels.Add(levelItem);
            }

            // Moves levels below missionId to the end, in ascending order, so the current and
            // locked levels come first; e.g. with missionId 3, levels 3, 4, … are followed by 1,
            // 2.
            for (int i = 0; i < count; i++)
            {
                if (_itemLevels[i].level < MonopolyData.missionId)
                    _itemLevels[i].transform.SetAsLastSibling();
            }
        }

        void SetReward()
        {
            // A single final reward shows only its amount. Otherwise the first reward shows as an
            // amount and the second with an icon via MonopolyReward.GetRewardIcon.
            if (MonopolyData.finalRewards.Count == 1)
            {
                oneGo.SetActive(true);
                twoGo.SetActive(false);
                levelRewardText_one.text = Utils.GetGainNumberString(MonopolyData.finalRewards[0].itemCount);
            }
            else
            {
                oneGo.SetActive(false);
                twoGo.SetActive(true);
                levelRewardText_two.text = Utils.GetGainNumberString(MonopolyData.finalRewards[0].itemCount);
                MonopolyReward.GetRewardIcon(MonopolyData.finalRewards[1], levelRewardImage_two, levelRewardImageText_two);
            }
        }

        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            Destroy(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            SetSecondText();
        }

        void SetSecondText()
        {
            // Once time runs out the label stops updating and keeps the last value it was given.
            if (MonopolyData.activityLeftSecond <= 0)
            {
                if (!isTimeOver)
                {
                    isTimeOver = true;
                }
            }
            else
            {
                timeCounterText.text = GetSecondTimeString((int)MonopolyData.activityLeftSecond);
            }
        }

        /// <summary>
        /// Splits seconds into hours, minutes and seconds; e.g. 3725 gives 01:02:05. 90000 gives 25
        /// hours, which replaces the whole string with the day count 1 followed by 天.
        /// </summary>
        string GetSecondTimeString(int timer)
        {
            string tim;
            int tt = timer % 60;
            int tz = timer / 60;
            int th = tz / 60;
            tz = tz % 60;

            tim = NumToStr(th) + ":" + NumToStr(tz) + ":" + NumToStr(tt);

            if (th >= 24)
                tim = (int)th / 24 + "天";

            return tim;
        }

        /// <summary>
        /// Pads to two digits; values of 100 or more, such as hours, print in full.
        /// </summary>
        string NumToStr(int num)
        {
            if (num < 10)
                return "0" + num;
            else
                return num.ToString();
        }
    }

}
