/*
 * Sets up the boss event with its own music keys and a 2.5 s bigWinDelayTime, and plays the fish's
 * swim sound 2 seconds after Init.
 */
using UnityEngine;

namespace Fish
{
	public class GameEffectBossBaseXiYou : GameEffectBossBaseRole
	{
		protected override void Init()
		{
			base.Init();
			bgMusic = "xiyou_bg_boss_coming";
			fightMusic = "xiyou_boss_event_start";
			fightEndMusic = "xiyou_boss_event_end";
			fightMusicAwake = "xiyou_boss_event_start_awake";
			fightEndMusicAwake = "xiyou_boss_event_end_awake";

			bigWinDelayTime = 2.5f;

			gameObject.RunAction(GAction.Sequence(
				GAction.DelayTime(2f),
				GAction.CallFunc(() =>
				{
					Audio.PlayEffect("swim_" + fishResId);
				})));
		}
	}
}
