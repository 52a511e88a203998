///<summary>
///神龙“收藏品”鱼种，打死后
///</summary>
using DG.Tweening;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Fish
{
    /// <summary>
    /// Plays the reward for the collectible dragon fish. Its effect flies from the death spot to
    /// the seat, then up to three nested wheels spin and the gain is shown. Finally firing is
    /// re-enabled and the property and boss_end events are raised.
    /// </summary>
    public class GameEffectFishDragonPlate : MonoBehaviour
    {
        /// <summary>
        /// This must match the id carried by dragonplate_get events. Init leaves it unchanged.
        /// </summary>
        public int fishId;
        private int seatId;

        /// <summary>
        /// Values above 2 turn the plate 180 degrees and place it 100 below the fire position
        /// instead of above.
        /// </summary>
        private int relativeSeat;

        //炮台位置
        private Vector2 seatPos;

        //死亡位置
        private Vector2 fishPos;

        //计算滚动时间
        private float rotateTime = 6f;

        //game事件Id
        private int evtId;

        //单次滚动时间
        private float stepTime = 6f;

        private bool isRotating;
        private float timer;

        //玩家停留次数计数器
        private int stepCounter;
        //停留角度
        private Vector3[] destAngles=new Vector3[3];
        //圈数
        private int rotateNum = 3;

        /// <summary>
        /// Entries 0 to 9 label the plate slots, and entry 10 is the bonus shown in the title.
        /// </summary>
        private int[] scores;
        /// <summary>
        /// Values 0 to 9 choose where the wheels stop. Values of 10 or more take the final gain
        /// branch.
        /// </summary>
        private int index;
        private int gain;


        /// <summary>
        /// Index of the last wheel to spin, from 0 to 2.
        /// </summary>
        private int step;
        private bool isFinalGain;
        //抽奖界面
        private GameEffectDragonPlate plateUI;
        
        /// <summary>
        /// Listening only while enabled keeps subscription and removal paired.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("dragonplate_get", OnEventPlateGet);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("dragonplate_get", OnEventPlateGet);
        }

        private void OnEventPlateGet(params object[] arr)
        {
            int fishId = (int) arr[0];
            if (fishId != this.fishId)
            {
                return;
            }
        }
        
        /// <summary>
        /// InitStep must run before GetDestAngle because the angles depend on step. The property
        /// event is registered only for the local seat; for other seats evtId stays 0 and is still
        /// triggered at the end.
        /// </summary>
        public void Init(int seatId, Vector2 fishPos, int fishId, int[] scores, int index, int gain)
        {
            this.seatId = seatId;
            this.scores = scores;
            this.index = index;
            this.gain = gain;
            this.fishPos = fishPos;
            relativeSeat = Position.GetRelativeSeat(seatId);
            seatPos = Position.GetFirePositionUI(relativeSeat);
            seatPos.y += relativeSeat > 2 ? -100 : 100;
            InitStep();
            GetDestAngle();
            FishDieEffect();
            if (seatId == Game.seatId)
            {
                evtId=(HandlerPlayerProperty.inst.RegisterPropertyEvent(30, gain, 101));
            }
        }

        /// <summary>
        /// 死亡特效
        /// </summary>
        private void FishDieEffect()
        {
            var go = Asset.LoadPrefab(transform, "effect", "fish_dragonplate");
            
            go.transform.localPosition = fishPos;
            go.RunAction(GAction.Sequence(GAction.MoveTo(1, Vector3.zero),GAction.DelayTime(0.9f), GAction.MoveTo(0.5f, seatPos),
                GAction.CallFunc((() =>
                {
                    //位置移动到炮台上方后，显示转盘UI，闪烁到指定位置，然后转盘UI转动到指定角度，
                    InitPlateUI();
                })), GAction.RemoveSelf()));
            
            //播放音效
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_set");
            }
        }

        private void InitPlateUI()
        {
            plateUI = Asset.LoadPrefab<GameEffectDragonPlate>(transform, "effect", "1410_plate");
            plateUI.root.transform.localEulerAngles = relativeSeat > 2 ? new Vector3(0,0,180) : new Vector3(0,0,0);
            plateUI.transform.localPosition = new Vector3(seatPos.x, seatPos.y, -300);
            
            InitPlateText();
            
            StartFlash();
            //禁止发炮
            EventCenter.Trigger("fire_allow", seatId,false);
            //震屏
            var go = GameObject.Find("Root3D");
            GameEffect.inst.ScreenShakeCustomize(1, 0.05f);
            go.RunAction(
                                    GAction.Sequence(GAction.ScaleTo(0, 1.2f, 1.2f, 1),
                                        GAction.ScaleTo(1, 1f, 1f, 1)));
        }

        /// <summary>
        /// 输入文字转盘数字
        /// </summary>
        private void InitPlateText()
        {
            for (int i = 0; i < 10; i++)
            {
                plateUI.texts[i].text = scores[i].ToString();
            }
        }

        /// <summary>
        /// 初始滚动次数
        /// </summary>
        private void InitStep()
        {
            // Index 0 to 3 gives one spin, 4 to 7 two spins, and 8 to 9 three spins. Index 10 or
            // above also spins three wheels and sets the final gain flag.
            if (index < 4)
            {
                step = 0;
                return;
            }
            if (index < 8)
            {
                step = 1;
                return;
            }

            if (index < 10)
            {
                step = 2;
                return;
            }

            step = 2;
            isFinalGain = true;
        }

        /// <summary>
        /// Each later step overwrites the earlier wheel's target, so only the last wheel lands on a
        /// slot. For example, index 5 gives wheel 0 a target of -1080 ± 10, a whole-turn return,
        /// and wheel 1 a target of -2160 + 120 ± 10. The int Random.Range excludes its upper bound.
        /// </summary>
        private void GetDestAngle()
        {
            if (step >= 0)
            {
                // Example: index 2 gives -1080 + 45 + 180 = -855, jittered by -15 to 14.
                destAngles[0].z = -rotateNum * 360 + 45 + index * 90 + Random.Range(-15, 15);
            }

            if (step >= 1)
            {
                destAngles[0].z = -rotateNum * 360 + Random.Range(-10, 10);
                int end;
                if (index == 4)
                {
                    end= 60;
                }else if(index == 5)
                {
                    end= 120;
                }else if(index == 6)
                {
                    end= 240;
                }
                else
                {
                    end= 300;
                }

                destAngles[1].z = -rotateNum * 360 * 2 + end + Random.Range(-10, 10);
            }

            if (step >= 2)
            {
                destAngles[1].z = -rotateNum * 360 * 2 + Random.Range(-20, 20);
                int end;
                if (index == 8)
                {
                    end = 120;
                }else if(index == 9)
                {
                    end = 240;
                }
                else
                {
                    end = 360;
                }
                // For index 10 and above, end is 360, so wheel 2 stops on a whole turn.
                destAngles[2].z = -rotateNum * 360 * 3 + end + Random.Range(-20, 20);
            }
        }

        /// <summary>
        /// 开始闪动
        /// </summary>
        private void StartFlash()
        {
            // The title shows scores[10]. It pops in, holds for 2 s, shrinks away, and StartRotate
            // follows 0.5 s later.
            InitTitle();
            
            int number = scores[10];
            plateUI.titleText.text = number.ToString();
            var go = plateUI.titleGo;
            go.transform.localScale = Vector3.zero;
             
            go.RunAction(
                            GAction.Sequence(GAction.Show(),GAction.ScaleTo(0.2f, 1.2f, 1.2f, 1),
                                GAction.ScaleTo(0.1f, 1f, 1f, 1),
                                GAction.DelayTime(2),
                                GAction.ScaleTo(0.1f, 1.2f, 1.2f, 1),
                                GAction.ScaleTo(0.2f, 0.0f, 0.0f, 1), 
                                GAction.DelayTime(0.5f),GAction.CallFunc((() =>
                                {
                                    StartRotate();
                                })), 
                                         GAction.RemoveSelf()));
        }
        
        /// <summary>
        /// 跟随bonus数值的长度去调整大小和位置
        /// </summary>
        private void InitTitle()
        {
            // Each digit pushes the side images 27 out. For example, "5000" places them at ±108.
            float addPosX = scores[10].ToString().Length * 27f;
            plateUI.img1.transform.localPosition = new Vector3(-addPosX, 0, 0);
            plateUI.img2.transform.localPosition = new Vector3(addPosX, 0, 0);
        }

        /// <summary>
        /// 开始转动
        /// </summary>
        private void StartRotate()
        {
            if (stepCounter > 0)
            {
                // Every spin after the first grows the needle by 0.6 on its y scale.
                plateUI.needle.transform.localScale += new Vector3(0, 0.6f, 0);
            }
            
            //播放音效
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_roll");
            }

            // RotateMode.LocalAxisAdd adds the target to the wheel's current rotation over
            // rotateTime with an in-out ease.
            var go = plateUI.plates[stepCounter].transform.DOLocalRotate(destAngles[stepCounter], rotateTime, RotateMode.LocalAxisAdd)
                .SetEase(Ease.InOutQuart);
            go.onComplete = (() => { OnFinishRotate(); });
            
        }

        /// <summary>
        /// 转动后触发
        /// </summary>
        private void OnFinishRotate()
        {
            // OnFinishRotateEffect runs before the increment, so it lights the wheel that just
            // stopped. The StartRotate it invokes 2 s later sees the raised counter and spins the
            // next wheel.
            if (stepCounter < step)
            {
                OnFinishRotateEffect();
                stepCounter++;
            }
            else
            {
                FinishEffect();
            }
        }

        /// <summary>
        /// 单次滚动结束特效
        /// </summary>
        private void OnFinishRotateEffect()
        {
            plateUI.arrowBlueEffect[stepCounter].SetActive(true);
            plateUI.stopEffect.SetActive(false);
            plateUI.stopEffect.SetActive(true);
            if (stepCounter == 0)
            {
                plateUI.plateLight.SetActive(true);
            }

            if (stepCounter == 1)
            {
                plateUI.carrierFire.SetActive(true);
            }
            Invoke("StartRotate",2);
            //播放音效
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_roll_stop");
            }
        }

        /// <summary>
        /// 全部滚动完成特效
        /// </summary>
        private void FinishEffect()
        {
            if (index < 10)
            {
                //计算转盘角度，计算位置
                plateUI.textBlueEffect[stepCounter].SetActive(true);
                //获取转盘文字当前旋转角度
                var transform = plateUI.textBlueEffect[stepCounter].transform;


                // The angle is the negative of the slot angle used in GetDestAngle, without the
                // jitter. For example, index 2 on wheel 0 gives -225.
                float rotateAngle = GetResultTextAngle();
   
                transform.parent.localRotation = Quaternion.Euler(new Vector3(0, 0, rotateAngle));
                transform.localPosition = SetBlueEffectPosition();
            }
            else
            {
                //播放大转
                plateUI.goldEffect.SetActive(true);
                //播放额外旋转
                plateUI.arrowBlueEffect[2].SetActive(true);
                //播放终局奖励闪动
                FinalRewardEffect();
            }
            
            plateUI.stopEffect.SetActive(false);
            plateUI.stopEffect.SetActive(true);
            //滚动固定轮数后，垫子上发射金币滚动至角色头上文字,显示滚动玩家获得金币
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.5f),GAction.CallFunc((() =>
            {
                InitRollingNumberText();
            })),GAction.DelayTime(6),GAction.CallFunc((() =>
            {
                EventCenter.Trigger("fire_allow", seatId, true);
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                EventCenter.Trigger("boss_end", fishId,1410);
                
            })),GAction.RemoveSelf()));
            
            //播放音效
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_roll_stop");
            }
        }

        /// <summary>
        /// 大奖闪光
        /// </summary>
        private void FinalRewardEffect()
        {
            // After 1.5 s the gold group shakes its z rotation by up to 50 degrees for 2 s. It
            // pulses to 3.3 and settles at 3 scale, then loads the coin prefab.
            var goldGo = plateUI.goldEffect.transform.parent.gameObject;
            goldGo.RunAction(GAction.Sequence(GAction.DelayTime(1.5f),GAction.CallFunc((() =>
            {
                goldGo.transform.DOShakeRotation(2f, new Vector3(0,0,50), 10, 20f, true);
            } )),GAction.ScaleTo(0.2f,3.3f,3.3f,1),GAction.ScaleTo(0.1f,3f,3f,1),GAction.CallFunc((() =>
            {
                var effect = Asset.LoadPrefab(transform, "effect", "1410_plate_jinbiyuanbao");
            })) ));
            Audio.PlayEffect("Effect_Goldfountain");
        }

        /// <summary>
        /// 输出最终获得的奖励数值
        /// </summary>
        private void InitRollingNumberText()
        {
            // The rolling number is spawned under the plate with the gain it counts to, and its
            // text is scaled by 1.5.
            var go = Asset.LoadPrefab<GameEffectCarrierBallFloatNumber>(plateUI.transform, "effect","rollingNumber");
            go.gain = gain;
            go.text.transform.localScale *= 1.5f;
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1410_countdown");
            }
        }

        /// <summary>
        /// 根据滚动次数决定停止的角度
        /// </summary>
        /// <returns></returns>
                private  float GetResultTextAngle()
         {
             float result ;
             switch (stepCounter)
             {
                 //第一次滚动 直接计算角度值 旋转中心+index*每一格90度
                 case 0:
                     result = -index * 90 - 45;
                     break;
                 //第二次滚动
                 case 1:
                     float number;
                     if (index == 4)
                     {
                         number =  -60f;
                     }else if (index == 5)
                     {
                         number =  -120f;
                     }else if (index == 6)
                     { 
                         number =  -240f;
                     }
                     else
                     {
                         number =  -300f;
                     }
                     result =number;
                 
                     break;
         
                 //第三次滚动
                 default:
                     switch (index)
                     {
                         case 8:
                             number =  -120f;
                             break;
                         case 9:
                             number =  -240f;
                             break;
                         default:
                             number = -360f;
                             break;
                     }
                     result = number;
                     break;
             }
                     return result;
         }

                /// <summary>
        /// 现在用第三方素材，根据滚动次数调整蓝色特效的位置
        /// </summary>
        /// <returns></returns>
        private  Vector3 SetBlueEffectPosition()
        {
            // The highlight's offset from its rotated parent shrinks with each later wheel.
            Vector3 result;
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (stepCounter)
            {
                case 0:
                    result = new Vector3(0f,97f, 0);
                    break;
                case 1:
                    result = new Vector3(0, 65.8f, 0);
                    break;
                default:
                    result = new Vector3(0, 25.1f, 0);
                    break;
            }
            return result;
        }


        #region 平滑曲线

        /// <summary>
        /// This logistic curve runs from about 0.0014 at x = 0, to 0.5 at x = 1, to about 0.9986 at
        /// x = 2.
        /// </summary>
        private float CalcAngleSlerp(float x)
        {
            return 1 / (Mathf.Pow(3, -6 * x + 6) + 1);
        }
        #endregion
        
        
        private void Update()
        {
        }
    }
}
