/// <summary>
///赤雷(大鲤鱼)
/// </summary>
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// This boss alternates the facing of its per-round effect, and its extended round ends with
    /// fake coin showers and removal of the black mask.
    /// </summary>
    public class GameEffectFish1529:GameEffectBossBaseXiYou
    {
        /// <summary>
        /// It only forwards to the base death round.
        /// </summary>
        protected override void _DieEventRound()
        {
            base._DieEventRound();
        }
        protected override void _ModelEffect()
        {
            // The counter is raised first, so the awake check and the mirroring below use the new
            // round number.
            roundCounter++;

            // Example: with awakeRound 3, rounds 3 and later add awakeRaiseTime to roundTime.
            float time = awakeRound - 1 < roundCounter ? roundTime + awakeRaiseTime : roundTime;
            var effect = Asset.LoadPrefab(transform, "effect", effectPrefab);
            if (effect == null) return;
            // Odd rounds get x = -1 and are mirrored, while even rounds get 1. For example, round
            // 1 is flipped and round 2 is not.
            float scaleX = roundCounter % 2 == 0 ? 1 : -1;
            effect.transform.localScale = new Vector3(scaleX, 1, 1);

            // The effect explodes at explodeTime and settles fish after explodeFishDieDelayTime.
            // It then removes itself 2 s before the round ends. Example: time 10, explodeTime 3
            // and delay 1 give a further 4 s wait, so removal happens at 8 s.
            effect.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() => { _ExplodeEffect(); }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() => { _CaleExplodeFish(); }),
                GAction.DelayTime(time - explodeTime - explodeFishDieDelayTime - 2f),
                GAction.CallFunc((() =>
                {
                })),
                GAction.RemoveSelf()));

            CameraScaleEffect();
            
            // The next step is scheduled from the base class while this round's effect is still
            // playing.
            OnModelEffectFinish();
            
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }
        /// <summary>
        /// 播放额外轮特效
        /// </summary>
        protected override GameObject _ExtendModelEffect()
        {
            roundCounter++;
            var effect = Asset.LoadPrefab(transform, "effect", extendEffectPrefab);
            // A failed load returns null before OnModelEffectFinish, so no further step is
            // scheduled.
            if (effect == null) return null;
            
            // At 5 s it explodes, settles fish and shakes; at 5.4 s and 6.4 s it sprays fake
            // coins. At 12 s it removes the black mask and then the effect itself.
            effect.RunAction(GAction.Sequence(
                        GAction.DelayTime(5),
                        GAction.CallFunc(() =>
                        {
                            _ExplodeEffect();
                             _CaleExplodeFish();
                             GameEffect.inst.ScreenShakeCustomize(4, 0.05f);
                         }),
                        GAction.DelayTime(0.4f),
                        GAction.CallFunc((() => { GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 2, false, true); })),
                        GAction.DelayTime(1f),
                        GAction.CallFunc((() =>
                        {
                            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 2, false, false);
                            GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 4, 3, 100, false, false);
            
                        })),
                       GAction.DelayTime(5.6f),
                        GAction.CallFunc((() =>
                        {
                            DisPlayBlackMask();
                        })),
                        GAction.RemoveSelf()));


            OnModelEffectFinish();
            
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
            
            return effect;
        }
        
                /// <summary>
        /// 赤雷镜头放大效果
        /// </summary>
        protected void CameraScaleEffect()
        {
            // After 0.5 s the scale rises to 1.1 over 1.2 s, settles to 1 over 0.8 s, then zooms
            // to 2 over 0.9 s and snaps back in 0.1 s, followed by a shake.
            GameObject.Find("Root3D").RunAction(GAction.Sequence(GAction.DelayTime(0.5f),
                GAction.ScaleTo(1.2f, 1.1f, 1.1f, 1).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.8f, 1f, 1f, 1).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.9f, 2f, 2f, 1).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.1f, 1f, 1f, 1),
                GAction.CallFunc((() => { GameEffect.inst.ScreenShakeCustomize(2, 0.1f); }))));
        }
        

        protected override void CameraEffect()
        {
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.1f);
        }

        /// <summary>
        /// 鲤鱼播放觉醒特效
        /// </summary>
        protected override void PlayAwakeEffect()
        {
            // This broadcasts the awakening with the fish id. The music swap waits 0.5 s and the
            // screen effect waits 0.7 s.
            EventCenter.Trigger("boss_awake", fishId);

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.5f),
                GAction.CallFunc((() =>
                {
                    EventCenter.Trigger("special_game_music_end", fightMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
                }))
            ));

            Invoke("PlayScreenEffect",0.7f);
        }
       
        
    }
}
