/*
 * Activity-info window. InitView turns start and end timestamps in seconds into month and day
 * text, stores it in NianMonster.inst.openTime for the other windows and shows it. The recents
 * button requests today's history ranking and closes the window.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
	public class BigMonsterIntro : WindowBase {

		private string startTime;
		private string endTime;
		public TextMeshProUGUI textTime;

		public void InitView(string st, string et) {
			startTime = st;
			endTime = et;

			string sTime;
			string eTime;
			string sData;
			string eDate;

			sTime = string.Format("{0:D1}", GetTime(st).Month);
			sData = string.Format("{0:D1}", GetTime(st).Day);
			eTime = string.Format("{0:D1}", GetTime(et).Month);
			eDate = string.Format("{0:D1}", GetTime(et).Day);
			NianMonster.inst.openTime = string.Format(Config.Str("string_huodongshijian1"), sTime, sData, eTime, eDate);
            textTime.text = string.Format(Config.Str("string_huodongshijian1"), sTime, sData, eTime, eDate);
		}

		public void OnBtnRecents() {
			DateTime start = new DateTime(1970, 1, 1).ToLocalTime();// 当地时区

			// Server time divided by 1000 goes through the same seconds-to-ticks step and becomes
			// a yyyyMMdd key.
			string t = long.Parse((Utils.GetServerNowTime() / 1000) + "0000000") + "";

			long lTime = long.Parse(t);

			TimeSpan toNow = new TimeSpan(lTime);
			DateTime target = start.Add(toNow);

			int year = target.Year;
			string month = string.Format("{0:D2}", target.Month);
			string day = string.Format("{0:D2}", target.Day);

			NetSender.RequestHistoryRankingInfo(year + month + day);
			Destroy(gameObject);
		}

		public static DateTime GetTime(string timeStamp) {
			DateTime start = new DateTime(1970, 1, 1).ToLocalTime();// 当地时区
			// Seven appended zeros turn seconds into 100 ns ticks, so "60" becomes 600000000.
			// These ticks are added to the epoch after it has been shifted to local time.
			long lTime = long.Parse(timeStamp + "0000000");
			TimeSpan toNow = new TimeSpan(lTime);

			return start.Add(toNow);
		}

	}
}
