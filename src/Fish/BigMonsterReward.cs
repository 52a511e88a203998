/*
 * End-of-round reward window. InitView adds one cell per ranking entry, shows who caught the big
 * prize, finds the local player's place and damage, and formats the next opening time as hours and
 * minutes. SetMyData sets _myRank and _rewardType, which OnBtnReceive reads to decide whether to
 * request a reward before closing, so InitView must run first.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class BigMonsterReward : WindowBase {

        public TextMeshProUGUI _labTime;
        public TextMeshProUGUI _labMyRank;
        public TextMeshProUGUI _myDamage;
        public TextMeshProUGUI _nextTime;
        public ScrollRect _list;
        public Image nextImg;
        public Text share;
        public GameObject _bigPrize;
        public TextMeshProUGUI _bigName;
        public Text _bigVip;

		public Button _btnxx;

		public Text btnText;

		public TextMeshProUGUI bigReward1;
		public TextMeshProUGUI bigReward2;
		public TextMeshProUGUI bigReward3;

		public Image bigSpReward1;
		public Image bigSpReward2;
		public Image bigSpReward3;

		// 名次一定是本场
        public List<MsgBigMonsterEnd.RankInfo.RankStruct> _eachRankList;
        public int _myRank = -1; // 我的排名
        public string _rewardType;

        public void InitView(MsgBigMonsterEnd.RankInfo rankinfo, int myDamage, string st, string et) {
        	_labTime.text = Config.Str("string_huodongshijian") + ":" + NianMonster.inst.openTime;

			_eachRankList = new List<MsgBigMonsterEnd.RankInfo.RankStruct>();
            _eachRankList = rankinfo.rankList;

			// The cells are built before SetMyData runs, so on a first call each cell receives
			// _myRank as -1.
			for (int i = 0; i < _eachRankList.Count; i++) {
				BigMonsterRewardCell cell = Asset.LoadPrefab<BigMonsterRewardCell>(_list.content.transform, "ui_big_monster", "reward_cell");
				if (cell) {
					cell.SetScoreData(i, _eachRankList[i], _myRank);
				}
			}

            SetBigPrize(rankinfo.catchUserId, rankinfo.catchUserVipLevel, rankinfo.catchUserName);
            SetMyData(rankinfo, myDamage);

            // 下次开启时间
            DateTime start = new DateTime(1970, 1, 1).ToLocalTime();// 当地时区
            // nextTime is taken as seconds; seven zeros make ticks, which are added to the epoch
            // in local time, so 3600 lands one hour after it.
            long lTime = long.Parse(NianMonster.inst.nextTime + "0000000");

            TimeSpan toNow = new TimeSpan(lTime);
            DateTime target = start.Add(toNow);

            string hour = string.Format("{0:D2}", target.Hour);
            string min = string.Format("{0:D2}", target.Minute);

            _nextTime.text = hour + ":" + min;
		}

		public void OnBtnReceive() {
            // Only a player found in the ranking requests a reward; either way the window closes.
            if (_myRank != -1) {
                NetSender.RequestMonsterReward(_rewardType);
                CloseWindow();
            } else {
                CloseWindow();
            }
        }


        /// <summary>
        /// Seven appended zeros turn seconds into ticks, so "60" becomes 600000000, one minute
        /// after the epoch in local time.
        /// </summary>
        public static DateTime GetTime(string timeStamp) {
            DateTime start = new DateTime(1970, 1, 1).ToLocalTime();// 当地时区
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);

            return start.Add(toNow);
        }

        private void SetBigPrize(int catchUserId, int catchUserVipLevel, string catchUserName) {
            // When there is a catcher, the list shrinks from 375 to 265 to make room for the prize
            // group. Prize slots come from key "0", with one or two entries handled as in the
            // history window.
            if (catchUserId != 0) {
                _bigPrize.gameObject.SetActive(true);
                _list.GetComponent<RectTransform>().sizeDelta = new Vector2(860, 265);

                _bigName.text = catchUserName;
                _bigVip.text = "VIP" + catchUserVipLevel;

				bigReward1.gameObject.SetActive(true);
                bigReward2.gameObject.SetActive(true);

                bigSpReward1.gameObject.SetActive(true);
                bigSpReward2.gameObject.SetActive(true);
                List<NianReward> rewards = NianMonster.inst.nianRewards["0"];
                if(rewards != null) {
                	if(rewards.Count > 1) {
                		bigSpReward1.sprite = Asset.LoadSprite("atlas_icon", NianMonster.inst.nianRewards["0"][0].pic);
                		bigSpReward2.sprite = Asset.LoadSprite("atlas_icon", NianMonster.inst.nianRewards["0"][1].pic);

                		bigReward1.text = NianMonster.inst.nianRewards["0"][0].desc;
                		bigReward2.text = NianMonster.inst.nianRewards["0"][1].desc;
                	} else if(rewards.Count > 0) {
                		bigSpReward1.sprite = Asset.LoadSprite("atlas_icon", NianMonster.inst.nianRewards["0"][0].pic);
                		bigSpReward2.gameObject.SetActive(false);

                		bigReward1.text = NianMonster.inst.nianRewards["0"][0].desc;
                		bigReward2.gameObject.SetActive(false);
                	}
                }
                
            } else {
                _list.GetComponent<RectTransform>().sizeDelta = new Vector2(860, 375);
                _bigPrize.gameObject.SetActive(false);
            }
        }

		// 找到玩家的排名
        private void SetMyData(MsgBigMonsterEnd.RankInfo rankinfo, int myDamage) {
            foreach (var item in _eachRankList) {
                if (item.userId == Me.userId) {
                    // Rank is one-based, so the first entry gives 1. The first entry matching the
                    // local user wins, and _rewardType is set only here, so unranked players leave
                    // it unset.
                    _myRank = _eachRankList.IndexOf(item) + 1;
                    _rewardType = "rank";
                    break;
                }
            }

            // 积分只能自己看见
            _myDamage.text = myDamage.ToString();
            // 还是要把积分计算出来的 -1是要全部领取在看见可点
            if (_myRank <= 0) {
                // Unranked players get the not-on-list text and the next-time image instead of the
                // button label. Both paths keep the share text hidden and the button shown.
                _labMyRank.text = Config.Str("string_weishangbang");
                share.gameObject.SetActive(false);

				nextImg.gameObject.SetActive(true);
				btnText.gameObject.SetActive(false);

				_btnxx.gameObject.SetActive(true);
            } else {
                _labMyRank.text = _myRank.ToString();

                share.gameObject.SetActive(false);
                nextImg.gameObject.SetActive(false);
                btnText.gameObject.SetActive(true);

                _btnxx.gameObject.SetActive(true);
            }
        }
	}
}
