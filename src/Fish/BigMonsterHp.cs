/*
 * Draws the big monster's health as three stage bars, each with a white trailing bar that drains
 * after a hit. OnEnable copies the stage sizes, total HP and current HP from NianMonster.inst. Two
 * events then pass new HP values to ShowHpAnimation, which records the pre-hit HP and lets
 * CheckHpStage pick the stage, set the fills and start the repeating drain. Values that do not
 * lower _curHp are ignored, so the shown HP only falls.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class BigMonsterHp : MonoBehaviour
	{
		/// <summary>
		/// Number of 0.1 s drain ticks per hit.
		/// </summary>
		public int _interval = 10;
		public GameObject _mainView;
		public Text _fntHpStage;
		public Image _barGreen;
		public Image _barRed;
		public Image _barYellow;
		public Image _barWhiteGreen;
		public Image _barWhiteRed;
		public Image _barWhiteYellow;

		public Image _barCurrent;

		public long _lastHp;
		public long _curHp;
		public long _loseHp;
		private int aniIndex;

		// 当前阶段的总和
		public long _curStageHp;
		public long _stageMaxHp;
		public long _totalHp;

		public List<long> _stageHpList = new List<long>();

		void Start()
		{
		}

		void OnEnable()
		{
			_stageHpList = NianMonster.inst.stageHpInfo;
			_totalHp = NianMonster.inst.totalHp;
			_curHp = NianMonster.inst.bigNianHp;

            EventCenter.Listen("big_monster_sync_hp", OnEvtSyncHp);
            EventCenter.Listen("big_monster_update_hp", OnEvtUpdateHp);
		}

		void OnDisable()
		{
			EventCenter.Ignore("big_monster_sync_hp", OnEvtSyncHp);
			EventCenter.Ignore("big_monster_update_hp", OnEvtUpdateHp);
		}

		private void OnEvtSyncHp(params object[] args)
		{
			long hp = (long)args[0];
			if (hp < _curHp)
			{
				ShowHpAnimation(_curHp - hp, hp);
			}
		}

		private void OnEvtUpdateHp(params object[] args)
		{
			// Argument indices are 1 user, 2 HP lost and 3 HP left. Other players' hits leave
			// _curHp alone, so a later sync event animates the whole gap from the last shown
			// value.
			long userId = (long)args[1];
			long leftHp = (long)args[3];
			long loseHp = (long)args[2];
			if (leftHp < _curHp && userId == Me.userId)
			{
				ShowHpAnimation(loseHp, leftHp);
			}
		}

		public void ShowHpAnimation(long loseHp, long leftHp)
		{
			// 开始播放扣血动画
			_lastHp = loseHp + leftHp; // 切换前的环境
			_loseHp = loseHp;
			_curHp = leftHp; // 只会降血
			CheckHpStage(_lastHp, leftHp, _loseHp);
		}

		// 当前的hp是1阶段，2 阶段，还是3阶段，播放对应的change点
		//  血量攻击里对应阶段 total 阶段1对应的阶段下残多少血量
		public void CheckHpStage(long lastHp, long leftHp, long loseHp)
		{
			//阶段一
			if (_totalHp - leftHp < _stageHpList[0])
			{
				// The stage is chosen by damage dealt, _totalHp - leftHp, measured against running
				// stage sums. With stages [100, 50, 30] and a total of 180, 150 left is 30 damage,
				// so stage one applies: the green fill is (150 - 50 - 30) / 100 = 0.7, and a
				// pre-hit HP of 160 gives a white fill of 0.8.
				_barGreen.gameObject.SetActive(true);
				_barYellow.gameObject.SetActive(true);
				_barRed.gameObject.SetActive(true);

				_barWhiteYellow.gameObject.SetActive(false);
				_barWhiteRed.gameObject.SetActive(false);
				_barWhiteGreen.gameObject.SetActive(true);

				//当前阶段总血量
				_stageMaxHp = _stageHpList[0];
				// 当前阶段血量
				_curStageHp = leftHp - _stageHpList[1] - _stageHpList[2];

				// 阶段定值
				_barGreen.fillAmount = (1.0f * _curStageHp) / _stageMaxHp;

				// 环境值
				_barWhiteGreen.fillAmount = 1.0f * (_lastHp - _stageHpList[1] - _stageHpList[2]) / _stageMaxHp;

				_fntHpStage.text = "x3";
				_barCurrent = _barWhiteGreen;
			} // 阶段二
			else if (_totalHp - leftHp < _stageHpList[0] + _stageHpList[1])
			{
				//变成阶段2以后，
				_barGreen.gameObject.SetActive(false);
				_barYellow.gameObject.SetActive(true);
				_barRed.gameObject.SetActive(true);

				_barWhiteGreen.gameObject.SetActive(false);
				_barWhiteRed.gameObject.SetActive(false);
				_barWhiteYellow.gameObject.SetActive(true);

				_fntHpStage.text = "x2";

				// 第一阶段血量太多显示全部的bar就特别长 只能显示阶段的量
				_stageMaxHp = _stageHpList[1];

				// 减去阶段三的1倍 剩余的血量为2倍的钱
				_curStageHp = leftHp - _stageHpList[2];
				_barYellow.fillAmount = (1.0f * _curStageHp) / _stageMaxHp;

				// 变完扣再变白色bar
				_barWhiteYellow.fillAmount = (1.0f * (lastHp - _stageHpList[2])) / _stageMaxHp;
				_barCurrent = _barWhiteYellow;
			} else // 阶段三
			{
				_barGreen.gameObject.SetActive(false);
				_barYellow.gameObject.SetActive(false);
				_barRed.gameObject.SetActive(true);

				_barWhiteYellow.gameObject.SetActive(false);
				_barWhiteRed.gameObject.SetActive(true);
				_barWhiteGreen.gameObject.SetActive(false);
				// 当前血量的白色red和实际的red血量一样
				_barCurrent = _barWhiteRed;

				// 阶段隐藏
				_fntHpStage.gameObject.SetActive(false);
				// 变血量 现在对应的总血量

				_stageMaxHp = _stageHpList[2];
				_curStageHp = leftHp;
				_barRed.fillAmount = (1.0f * _curStageHp) / _stageMaxHp;
				_barWhiteRed.fillAmount = (1.0f * lastHp) / _stageMaxHp;
			}

			if (loseHp == 0)
			{
				return;
			}
			// A zero loss only redraws the bars and does not start the drain.
			InvokeRepeating("RepeatForWhiteBar", 0.1f, 0.1f);
		}

		private void RepeatForWhiteBar()
		{
			aniIndex++;
			// After _interval ticks the counter resets and the repeat stops.
			if (aniIndex > _interval)
			{
				aniIndex = 0;
				CancelInvoke("RepeatForWhiteBar");
				return;
			}
			// With _loseHp 10 and _interval 10, each tick takes 1, so for a stage HP of 70 the
			// white bar reads 79, 78 ... 70. Integer division means a loss smaller than _interval
			// gives 0 per tick, and the bar keeps its pre-hit length.
			long perChange = _loseHp / _interval;
			long whiteHp = _curStageHp + _loseHp - perChange * aniIndex;

			if (whiteHp < 0)
			{
				whiteHp = 0;
			}
			_barCurrent.fillAmount = (1.0f * whiteHp) / _stageMaxHp;
		}
	}
}
