/// <summary>
///哪吒
/// </summary>
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish
{
    /// <summary>
    /// Runs the death sequence of this boss. A lotus effect and a dropped-in model are staged
    /// first, then timed rounds repeat through Invoke until the end effect. The transformation at
    /// round 2 and the awakening are woven into the round schedule.
    /// </summary>
    public class GameEffectFish1528 : GameEffectBossBaseXiYou
    {
        /// <summary>
        /// 哪吒鱼模型播放特效
        /// </summary>
        private GameEffectPositionNode gameEffectPositionNode;

        /// <summary>
        /// 假金币计时
        /// </summary>
        private float fakeCoinOnModelPositionTimer;

        /// <summary>
        /// Upper limit in seconds for the fake coin loop. Each call adds 0.15, so the loop ends
        /// after roughly 20 calls.
        /// </summary>
        private float fakeCoinOnModelPositionTime = 3f;


        /// <summary>
        /// boss模型
        /// </summary>
        private GameObject modelPrefab;

        /// <summary>
        /// 莲花动画
        /// </summary>
        private GameObject lianhuaEffect;

        /// <summary>
        /// Stays null until the model loads 3.5 s into the death sequence. It is replaced when the
        /// transformed model is loaded, which is why callers check it before a cross-fade.
        /// </summary>
        private Animator modelAnimator;
        /// <summary>
        /// WaveEffect tests this field to decide between building a new ring of shockwaves and
        /// reactivating this object.
        /// </summary>
        private GameObject waveEffect;

        /// <summary>
        /// Starts three timelines at once. At 2 s the lotus grows in, and at 3.5 s the model drops
        /// in. At 6 s the first round, the carrier panel, the counter and the black mask start, and
        /// the idle music is swapped for the fight music. The model is in place before 6 s, so the
        /// first _ModelEffect can animate it.
        /// </summary>
        protected override void _DieEventRound()
        {
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(6f),
                GAction.CallFunc((() =>
                {
                    _ModelEffect();
                    _CarrierBallPanel();
                    _CounterEffect(transform);
                    PlayBlackMask();
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                }))));

            // The lotus starts at zero scale on the fish's UI position, so it stays invisible
            // until the ScaleTo step 2 s later.
            lianhuaEffect = Asset.LoadPrefab(transform, "effect", "nezha_lianhua");
            lianhuaEffect.transform.localScale = Vector3.zero;
            var position = GameView.inst.GetFishPosUI(fishId);
            lianhuaEffect.transform.localPosition = position;

            // The first ScaleTo argument is the duration. The lotus waits 2 s, grows over 1 s,
            // pauses 0.3 s and plays its sound. It then eases over 1 s to (0, -120, 0) and fires
            // the screen effect, about 4.3 s in total.
            lianhuaEffect.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.ScaleTo(1, 1, 1, 1),
                GAction.DelayTime(0.3f),
                GAction.CallFunc((() => { Audio.PlayEffect("boss_1528_carrier"); })),
                GAction.MoveTo(1, new Vector3(0, -120, 0)).Ease(EaseType.CubicOut),
                GAction.CallFunc((() => { PlayScreenEffect(); }))
            ));
            
            
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3.5f),
                GAction.CallFunc((() =>
                {
                    Audio.PlayEffect("boss_1528_move");
                    modelPrefab = Asset.LoadPrefab(transform, "effect", "fish_nezha_model");
                    modelPrefab.transform.localPosition = new Vector3(0, 600, 0);
                    // The model starts 600 units up and slides to y = 0 over 2 s. It lands at 5.5
                    // s, just before the first round at 6 s.
                    modelPrefab.transform.DOLocalMoveY(0, 2f).SetEase(Ease.OutSine);
                    modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
                }))
            ));
            
            //修复哪吒鱼buff提示显示的位置
            var effct = Asset.LoadPrefab(transform, "effect", "drop_ray");
            // The early return only skips positioning the drop_ray effect, because nothing else
            // follows it.
            if (effct == null) return;
            effct.transform.localPosition = position;
        }

        /// <summary>
        /// 哪吒模型特效
        /// </summary>
        protected override void _ModelEffect()
        {
            // The base round logic runs first. This boss's skill clip, camera zoom and shockwave
            // ring are layered on top of it.
            base._ModelEffect();

            if (modelAnimator!=null)
            {
                modelAnimator.CrossFade("Jineng1",0.3f);
            }
            
            CameraScaleEffect();
            
            WaveEffect();


        }



        /// <summary>
        /// 特效流程结束添加
        /// </summary>
        protected override void OnModelEffectFinish()
        {
            // The wait before the next step is chosen here. When roundCounter is at or past
            // maxRound and round equals maxRound, extendRoundTime is used; otherwise roundTime is
            // used. awakeRaiseTime is added once roundCounter reaches awakeRound; for example,
            // with awakeRound 3 it is added from round 3 onward.
            var time = roundCounter >= maxRound && round == maxRound ? extendRoundTime : roundTime;
            time = awakeRound - 1 < roundCounter ? time + awakeRaiseTime : time;
            
            // ShapeshiftingModelEffect raises the counter to 3 and then calls this method. The
            // round after the transformation therefore waits 4 s longer.
            if (roundCounter == 3)
            {
                time += 4;
            }

            //变身
            if (roundCounter == 2)
            {
                Invoke("ShapeshiftingModelEffect", time);
            }
            //超级攻击
            else if (roundCounter == maxRound-1 && round == maxRound)
            {
                Invoke("_ExtendModelEffect", time);
            }
            else if (roundCounter >= round)
            {
                // The extra 2 s delays the end effect past the last round's timing.
                Invoke("PlayEndEffect", time + 2);
            }
            else
            {
                Invoke("_ModelEffect", time);
            }

            //觉醒
            if (roundCounter == awakeRound - 1 && awakeRound <= round)
            {
                isAwake = true;
                Invoke("PlayAwakeEffect", time);
            }
            
        }

        /// <summary>
        /// 变身
        /// </summary>
        private void ShapeshiftingModelEffect()
        {
            // The counter is raised here because the transformation takes the place of a round.
            // The OnModelEffectFinish call that follows then schedules from the new count.
            roundCounter++;
            modelAnimator.CrossFade("Bianshen", 0.3f);
            OnModelEffectFinish();
            Audio.PlayEffect("boss_1528_change");
            
            // The transformation effect prefab appears 1 s after the Bianshen clip starts.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.CallFunc((() => { Asset.LoadPrefab(transform, "effect", "nz_bianshen"); }))
            ));

        }



        /// <summary>
        /// 变身
        /// </summary>
        private void OnBossEvtShapeshiftingModel()
        {
            // This runs on the boss event "boss_1508_bianshen01". It replaces the model with the
            // transformed one, starts its Bianshen clip at once, and 1 s later fires a full skill
            // round with explosion and fish settlement.
            if (modelPrefab)
            {
                Destroy(modelPrefab);
            }
            
            modelPrefab = Asset.LoadPrefab(transform, "effect", "fish_nezha_model2");
           
            // If the new model fails to load, nothing further happens. The old model has already
            // been destroyed by then.
            if (modelPrefab == null) return;
            
            modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
            
            //变身动作，找到Animator，动作名：Bianshen
            if (modelAnimator)
            {
                // A blend time of 0 jumps straight into the clip, with no fade from the new
                // model's default pose.
                modelAnimator.CrossFade("Bianshen",0);
            }

            // The timeline runs the skill visuals at 1 s, _ExplodeEffect after explodeTime, then
            // _CaleExplodeFish after explodeFishDieDelayTime.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                //播放技能动作，动作名：Jineng1
                GAction.CallFunc((() =>
                {
                    modelAnimator.CrossFade("Jineng1",0.3f);   
                    WaveEffect();
                    CameraScaleEffect();
                    
                    Asset.LoadPrefab(transform, "effect", effectPrefab);
                    Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
                })),
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() => { _ExplodeEffect(); }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() => { _CaleExplodeFish(); })
            ));
            
        }

        /// <summary>
        /// 震波特效
        /// </summary>
        private void WaveEffect()
        {
            if (this.waveEffect==null)
            {
                // A new parent object is built and given 12 copies of the shockwave effect.
                var waveEffect = new GameObject();
                waveEffect.transform.SetParent(transform,false);
                // The copies are spaced 360 / 12 = 30 degrees apart and delayed 2 + 0.09·i s. For
                // example, i = 0 sits at 0 degrees after 2.00 s, and i = 11 sits at -330 degrees
                // after 2.99 s, so the waves sweep around the ring.
                for (int i = 0; i < 12; i++)
                {
                    var effect = Asset.LoadPrefab<EffectDelay>(waveEffect.transform, "effect", "nezha_jineng01_chongjibo");
                    effect.delayTime = 2 + i * 0.09f;
                    effect.transform.localEulerAngles = new Vector3(0, 0, -360 / 12 * i);
                }
        
                // Toggling the parent off and on takes the children's components through disable
                // and enable before the 5 s hide timer starts.
                waveEffect.SetActive(false);
        
                waveEffect.SetActive(true);
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(5f),
                    GAction.CallFunc(() => { waveEffect.SetActive(false);})
                ));
            }
            else
            {
                // The existing ring is shown again and hidden after the same 5 s.
                waveEffect.SetActive(true);
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(5f),
                    GAction.CallFunc(() => { waveEffect.SetActive(false);})
                ));
            }
            Debug.Log("WaveEffect:" + roundCounter);
        }

        /// <summary>
        /// 补充全屏效果
        /// </summary>
        /// <returns></returns>
        protected override GameObject _ExtendModelEffect()
        {
            if (modelAnimator != null)
            {
                // The super attack plays Jineng2 and a larger zoom before the base builds and
                // returns the extended effect.
                modelAnimator.CrossFade("Jineng2", 0.3f);
            }
            
            CameraScaleEffect2();
            return base._ExtendModelEffect();
        }

        /// <summary>
        /// 播放赢光效果
        /// </summary>
        protected override void PlayEndEffect()
        {
            // After the base end effect, the model and the lotus fade to zero over 0.5 s and then
            // remove themselves.
            base.PlayEndEffect();
            if (modelPrefab != null)
            {
                modelPrefab.RunAction(GAction.Sequence(GAction.BlendTo(0.5f, 0), GAction.RemoveSelf()));
            }

            if (lianhuaEffect!=null)
            {
                lianhuaEffect.RunAction(GAction.Sequence(GAction.BlendTo(0.5f, 0), GAction.RemoveSelf()));
            }
        }

        /// <summary>
        /// 哪吒鱼模型整周播放假金币
        /// </summary>
        private void PlayFakeCoinOnModelPosition()
        {
            
            Debug.Log("PlayFakeCoinOnModelPosition");
            // With no node there is no spawn position, so the loop stops without scheduling itself
            // again.
            if (gameEffectPositionNode == null)
            {
                
                return;
            }

            //当计时器大于整体时间时退出
            if (fakeCoinOnModelPositionTimer > fakeCoinOnModelPositionTime)
            {
                fakeCoinOnModelPositionTimer = 0;
                return;
            }
            
            fakeCoinOnModelPositionTimer += 0.15f;

            var pos = (Vector2)gameEffectPositionNode.transform.position;

            // The node's world position is scaled by 100 before it is passed as the ring centre.
            GameEffectFakeCoin.Inst().PlayRandomPosRingSingle(seatId, pos * 100, 0, false, true);

            // The method reschedules itself every 0.15 s until the timer check above ends the
            // loop.
            Invoke("PlayFakeCoinOnModelPosition", 0.15f);
        }

        /// <summary>
        /// 哪吒镜头放大效果
        /// </summary>
        protected void CameraScaleEffect()
        {
            // Root3D pulls back to 0.9 over 0.8 s, zooms to 2 over 1.1 s, snaps to 1 in 0.1 s, and
            // then shakes. The z scale stays 1 throughout.
            GameObject.Find("Root3D").RunAction(GAction.Sequence(GAction.ScaleTo(0.8f, 0.9f, 0.9f, 1).Ease(EaseType.CubicOut),
                GAction.ScaleTo(1.1f, 2f, 2f, 1).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.1f, 1f, 1f, 1),
                GAction.CallFunc((() => { GameEffect.inst.ScreenShakeCustomize(2, 0.15f); }))));
        }
        
        protected void CameraScaleEffect2()
        {
            // This is the super attack zoom. Over 2.3 s the scale stretches to 2 wide and 1.6
            // tall, snaps back in 0.1 s, and then shakes harder than the normal zoom.
            GameObject.Find("Root3D").RunAction(GAction.Sequence(GAction.ScaleTo(2.3f, 2f, 1.6f, 1).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.1f, 1f, 1f, 1),
                GAction.CallFunc((() => { GameEffect.inst.ScreenShakeCustomize(3, 0.15f); }))));
        }

        #region 事件回调

        protected override void OnEventBulletTime(params object[] arr)
        {
            // arr[0] carries the event name and arr[1] carries the Animator that raised it.
            string evtName = (string) arr[0];
            Animator anim = (Animator) arr[1];
            
            if (anim == null)
            {
                return;
            }

            if (evtName == "skill_01_bullet_end")
            {
                Debug.Log("skill_01_bullet_end");
                // The Animator that sent the event returns to normal speed, and the skill effect
                // is spawned and destroyed after 4 s.
                anim.speed = 1f;

                var effect = Asset.LoadPrefab(transform, "effect", "nezha_jineng01");

                if (effect != null)
                {
                    Destroy(effect, 4f);
                }
            }
        }


        protected override void OnEventBOSSEvent(params object[] arr)
        {
            string name = (string)arr[0];
            if (name == "boss_nezha_jineng01_finish")
            {
                // The object in arr[1] and the lotus are only destroyed when this finish arrives
                // on the last round. arr[1] is only read on that path.
                if (roundCounter == round)
                {
                    var m = (GameObject)arr[1];
                    if (m != null)
                    {
                        Destroy(m);
                    }
                    if (lianhuaEffect != null)
                    {
                        Destroy(lianhuaEffect);
                    }
                }
            }else if (name== "boss_1508_bianshen01")
            {
                OnBossEvtShapeshiftingModel();
            }
        }

        #endregion
    }
}
