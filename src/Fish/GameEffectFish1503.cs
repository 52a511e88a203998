/*
 * Plays one round of a boss model effect: each call counts a round, loads the model, triggers the
 * explosion and the fish explode step on a timed sequence, and removes the model once roundTime
 * has passed.
 */
using UnityEngine;

namespace Fish
{
	public class GameEffectFish1503 : GameEffectBossBase
	{
		protected override void _ModelEffect()
		{
			roundCounter++;

			GameObject modelGo = Asset.LoadPrefab(transform, "effect", effectPrefab);

			if (modelGo == null)
			{
				Debug.LogWarning("modelGo == null : " + fishId);
				return;
			}

			// (roundCounter - 1) * 180 alternates the model: odd rounds are unrotated, even rounds
			// are turned half around.
			modelGo.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, (roundCounter - 1) * 180.0f);
			modelGo.RunAction(
				GAction.Sequence(
					GAction.DelayTime(explodeTime),
					GAction.CallFunc(() => { _ExplodeEffect(); }),
					GAction.DelayTime(explodeFishDieDelayTime),
					GAction.CallFunc(() => { _CaleExplodeFish(); }),
					GAction.DelayTime(roundTime - explodeTime - explodeFishDieDelayTime),
					GAction.RemoveSelf()
				)
			);
		
			// Slows the animator to 0.15 speed after 1.2 s, then raises it to 1.5 and starts the
			// bark sound 0.7 s later.
			Animator ani = modelGo.GetComponentInChildren<Animator>();
			modelGo.RunAction
			(
				GAction.Sequence
				(
					GAction.DelayTime(36.0f / 30.0f),
					GAction.CallFunc(()=> { ani.speed = 4.5f / 30.0f; }),
					GAction.DelayTime(21.0f / 30.0f),
					GAction.CallFunc(()=> { ani.speed = 45.0f / 30.0f; Audio.PlayEffect("boss_1503_bark", true, gameObject); })
				)
			);

			
			// Called right away, not after the timeline above.
			OnModelEffectFinish();
			Audio.PlayEffect(string.Concat("boss_", fishView.fishResId, "_bonus"));
		}
	}
}
