/*
 * Pages through past big monster ranking rounds. The rounds for one day sit in
 * NianMonster.inst.ransKeyList and bigMonsterRanks, indexed by curVersionIndex. When paging runs
 * past either end, a request for the neighbouring day in openDateList is sent and _dayIndex moves,
 * bounded above by today's position _maxIndex. UpdateHistoryRank rebuilds the list from the
 * current key; with isInit true, the last button tag picks the first round after "next" and the
 * last round otherwise.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
	public class BigMonsterRecents : WindowBase {
		public TextMeshProUGUI textTime;


		public int curVersionIndex;
		public int _dayIndex;
		public int _maxIndex;

		public Button _btnPre;
		public Button _btnNext;
		public ScrollRect _list;
		public TextMeshProUGUI _labTime;

		// 奖励的历史记录
		public List<MsgBigMonsterRankInfo.RankInfo.RankData> _eachRankList;
		public Dictionary<string, MsgBigMonsterRankInfo.RankInfo> _allRankList;

		public string _btnTag;

		public GameObject _bigPrizeGroup;
		public Text _labVip;
		public TextMeshProUGUI _labName;

		public Image rewardIcon1;
		public Image rewardIcon2;

		public TextMeshProUGUI _rewardName1;
		public TextMeshProUGUI _rewardName2;



		void Start() {

			textTime.text = Config.Str("string_huodongshijian") + ":" + NianMonster.inst.openTime;


			DateTime start = new DateTime(1970, 1, 1).ToLocalTime();// 当地时区
			string t = long.Parse((Utils.GetServerNowTime() / 1000) + "0000000") + "";
			long lTime = long.Parse(t);

			TimeSpan toNow = new TimeSpan(lTime);
			DateTime target = start.Add(toNow);

			int year = target.Year;
			string month = string.Format("{0:D2}", target.Month);
			string day = string.Format("{0:D2}", target.Day);

			// Today's date as yyyyMMdd; IndexOf gives -1 if it is not in openDateList, and that
			// value also becomes the upper paging bound.
			_dayIndex = NianMonster.inst.openDateList.IndexOf(year + month + day);
			_maxIndex = _dayIndex;

			// With no round keys, Start stops before creating the rank collections or drawing
			// anything.
			if (NianMonster.inst.ransKeyList.Count <= 0) {
				return;
			}
			// Start opens on the newest round of the day.
			curVersionIndex = NianMonster.inst.ransKeyList.Count - 1;
			_allRankList = new Dictionary<string, MsgBigMonsterRankInfo.RankInfo>();
			_eachRankList = new List<MsgBigMonsterRankInfo.RankInfo.RankData>();

			UpdateHistoryRank(false);
		}

		public void UpdateHistoryRank(bool isInit) {
			// Old cells are destroyed first, so an empty key list leaves the list blank.
			for (int i = _list.content.childCount - 1; i >= 0; i--)
			{
				GameObject.Destroy(_list.content.GetChild(i).gameObject);
			}

			if (NianMonster.inst.ransKeyList.Count <= 0) {
				return;
			}

			if (isInit) {
				if (_btnTag.Equals("next")) {
					curVersionIndex = 0;
				} else {
					curVersionIndex = NianMonster.inst.ransKeyList.Count - 1;
				}
			}

			// 点击回来的时候 把钱刷新保留住一个
			_allRankList = NianMonster.inst.bigMonsterRanks;

			//  设置时间按照Ransk的来，后台生成的，有多少列表的活动，就有多少keylist 通过keylist 所有数据封装
			string ranksKey = NianMonster.inst.ransKeyList[curVersionIndex];
			DateTime start = new DateTime(1970, 1, 1).ToLocalTime();// 当地时区
			// The key is a timestamp in seconds; seven zeros turn it into ticks from the
			// local-time epoch, and the label shows year through minute.
			long lTime = long.Parse(ranksKey + "0000000");

			TimeSpan toNow = new TimeSpan(lTime);
			DateTime target = start.Add(toNow);

			int year = target.Year;
			string month = string.Format("{0:D2}", target.Month);
			string day = string.Format("{0:D2}", target.Day);
			string hour = string.Format("{0:D2}", target.Hour);
			string minute = string.Format("{0:D2}", target.Minute);

			_labTime.text = string.Format(Config.Str("string_nianyueriqi"), year, month, day, hour, minute);

			MsgBigMonsterRankInfo.RankInfo rankInfo = NianMonster.inst.bigMonsterRanks[ranksKey];
			_eachRankList = rankInfo.ranks;


			// A nonzero catcher id shows the big-prize group and shrinks the list height from 374
			// to 284 to make room for it.
			if (rankInfo.catchUserId != 0) {
				_bigPrizeGroup.SetActive(true);
				_list.GetComponent<RectTransform>().sizeDelta = new Vector2(860, 284);

				_labName.text = rankInfo.catchUserName;
				_labVip.text = "VIP" + rankInfo.catchUserVipLevel;

				_rewardName1.gameObject.SetActive(true);
				_rewardName2.gameObject.SetActive(true);

				rewardIcon1.gameObject.SetActive(true);
				rewardIcon2.gameObject.SetActive(true);

				// Prize entries come from key "0": two or more entries fill both slots, while
				// exactly one fills the first slot and hides the second.
				List<NianReward> rewards = NianMonster.inst.nianRewards["0"];
				if(rewards != null) {
					if(rewards.Count > 1) {
						rewardIcon1.sprite = Asset.LoadSprite("atlas_icon", NianMonster.inst.nianRewards["0"][0].pic);
						rewardIcon2.sprite = Asset.LoadSprite("atlas_icon", NianMonster.inst.nianRewards["0"][1].pic);

						_rewardName1.text = NianMonster.inst.nianRewards["0"][0].desc;
						_rewardName2.text = NianMonster.inst.nianRewards["0"][1].desc;
						
					} else if(rewards.Count > 0) {
						rewardIcon1.sprite = Asset.LoadSprite("atlas_icon", NianMonster.inst.nianRewards["0"][0].pic);
						rewardIcon2.gameObject.SetActive(false);
						
						_rewardName1.text = NianMonster.inst.nianRewards["0"][0].desc;
						_rewardName2.gameObject.SetActive(false);
					}
				}
				
			} else {
				_list.GetComponent<RectTransform>().sizeDelta = new Vector2(860, 374);
				_bigPrizeGroup.SetActive(false);
			}

			for (int i = 0; i < _eachRankList.Count; i++) {
				BigMonsterRewardCell cell = Asset.LoadPrefab<BigMonsterRewardCell>(_list.content.transform, "ui_big_monster", "reward_cell");
				if (cell) {
					cell.SetCellData(i, _eachRankList[i], -1);
				}
			}
		}

		// 时间历史实时记录显示
		public void OnBtnPre() {
			_btnTag = "pre";
			if (curVersionIndex > 0) {
				curVersionIndex--;
				UpdateHistoryRank(false);
			} else {
				// At the first round of the day, paging back asks for the previous day;
				// curVersionIndex is reset to 0 before the reply arrives.
				if (_dayIndex > 0) {
					curVersionIndex = 0;
					NetSender.RequestHistoryRankingInfo(NianMonster.inst.openDateList[--_dayIndex]);
				} else {
					MessageTip.Inst.Show(Config.Str("string_diyiqi"), 2f);
				}
			}
		}

		// 下一个Key
		public void OnBtnNext() {
			_btnTag = "next";
			if (curVersionIndex < NianMonster.inst.ransKeyList.Count - 1) {
				curVersionIndex++;
				UpdateHistoryRank(false);
			} else {
				// Paging forward past the last round asks for the next day, up to _maxIndex;
				// curVersionIndex is left unchanged here.
				if (_dayIndex < _maxIndex) {
					NetSender.RequestHistoryRankingInfo(NianMonster.inst.openDateList[++_dayIndex]);
				} else {
					MessageTip.Inst.Show(Config.Str("string_zuihouyiqi"), 2f);
				}
			}
		}
	}

}
