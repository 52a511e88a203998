/*
 * Runs the corsair hunting mini-game screen, in which a needle swinging across a dial picks a hit
 * grade that is sent to the server. PointDown starts the swing and PointUp stops it, then locks
 * input for two seconds. When the "corsair_hunting_attack" event arrives, OnEventHuntingAttack
 * reads the shared GameCorsairData singleton to play the hit effects, update the blood bar and the
 * remaining-attack counter, and either open the reward prefab or reset the round. FixedUpdate
 * drives the needle, the double-reward countdown and the lagging bottom blood bar. Each attack
 * spends one of item 3559, whose count is shown in compass_text.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;
using Spine.Unity;

namespace Fish
{
    public class CorsairHuntingGame : MonoBehaviour
    {
        public Text bloodText;
        public Button attackBtn;
        public Transform needleTran;
        public Animation centerAni;
        public GameObject centerRoot;
        public Image[] prompting_images;
        public Animator effectAni;
        public GameObject needlePrefactEffect;
        public Animation huntResultTitleAni;
        public Animation attackBloodAni;
        public Text attackBloodText;
        public Text attackCounterText;
        public Image bloodSliderTopImage;
        public Image bloodSliderBottomImage;
        public SkeletonGraphic cannonSpine;
        public GameObject cannonEffectGo;
        public GameObject doubleImage;

        private bool isRotate; //指针是否正在旋转
        private bool needleMoveLeft; //指针正在向左移动
        private bool canAttack = true;
        private float needleSpeed = 6;
        /// <summary>
        /// Shared singleton that holds blood, hit results, the attack type and the rewards; this
        /// class reads it and, on a round reset, writes leftBlood.
        /// </summary>
        private GameCorsairData data = GameCorsairData.inst;
        /// <summary>
        /// Overwritten in InitRewardPanel from the server's hitTimes, so a round in progress
        /// resumes with the right count.
        /// </summary>
        private int attackLeftCount = 10;//攻击次数

        //双倍倒计时
        public GameObject double_challenge_img;
        public GameObject double_challenge_faild_img;
        public Image reward_item_image1;
        public Image reward_item_image2;
        public Text reward_item_text1;
        public Text reward_item_text2;
        public Text challengeTimerText;
        /// <summary>
        /// Seconds left on the double-reward challenge, counted down in FixedUpdate; at zero or
        /// below the failed image is shown.
        /// </summary>
        private float challengeTimer;
        /// <summary>
        /// Latch so that the success/failure image swap runs only once after the timer runs out.
        /// </summary>
        private bool ischallengeFaild;

        //铜确任务面板
        public Animation rolePanelAni;
        //指南针数量
        public Text compass_text;
        //火炮次数
        public Text cannon_text;
        //鲨鱼
        public SkeletonGraphic sharkSpine;

        /// <summary>
        /// Attacks allowed per round; a reset restores attackLeftCount to this value. NumToStr also
        /// uses it as its zero-padding threshold.
        /// </summary>
        private const int maxAttchCount = 10;
        /// <summary>
        /// Subscriptions follow enable/disable so that events raised while the object is inactive
        /// or destroyed are not delivered to it.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("corsair_hunting_attack", OnEventHuntingAttack);
            EventCenter.Listen("item_info_chg", OnEventItemChange);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("corsair_hunting_attack", OnEventHuntingAttack);
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
        }

        /// <summary>
        /// Refreshes the item 3559 count whenever any item change is broadcast.
        /// </summary>
        void OnEventItemChange(params object[] arr)
        {
            //指南针初始化
            compass_text.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
        }

        void Start()
        {
            Init();
            InitRewardPanel();
        }

        void Init()
        {
            // The top bar is filled after a 0.1 s delay, while the bottom bar is set at once to
            // the same ratio, so both start equal and no drain animation plays on open.
            base.gameObject.RunAction(GAction.Sequence(
            GAction.DelayTime(0.1f),
            GAction.CallFunc(() =>
            {
                 DealBloodSlider();
            })));

            bloodSliderBottomImage.fillAmount = (float)data.leftBlood / data.totalBlood;
            //指南针初始化
            compass_text.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
        }

        void InitRewardPanel()
        {
            //双倍时间倒计时初始化
            challengeTimer = data.huntingLeftSeconds;

            // Example: with hitTimes 3 the counter shows 7.
            attackLeftCount = maxAttchCount - data.hitTimes;
            attackCounterText.text = attackLeftCount.ToString();
            // Reads pirateRewardItems[0] and [1], so that list must hold at least two entries
            // before Start runs.
            reward_item_image1.sprite = data.GetRewardIcon(data.pirateRewardItems[0]);
            reward_item_text1.text = Utils.GetGainNumberString(data.pirateRewardItems[0].itemCount);
            reward_item_image2.sprite = data.GetRewardIcon(data.pirateRewardItems[1]);
            reward_item_text2.text = Utils.GetGainNumberString(data.pirateRewardItems[1].itemCount);
        }

        //点击射击事件
        void OnEventHuntingAttack(params object[] arr)
        {
            // Spends one attack and one item 3559 at once, before any animation, so the counter
            // reflects the shot immediately.
            DealCounter();
            //海盗文本提示
            effectAni.Play("Play");
            //攻击标题
            huntResultTitleAni.Play();

            //文本提示状态
            prompting_images[data.attackType].gameObject.SetActive(true);
            //火炎特效
            cannonSpine.AnimationState.SetAnimation(0, "launch", false);
            cannonSpine.AnimationState.AddAnimation(0, "Stand", true, 0);
            cannonEffectGo.SetActive(true);
            // Captured now, before the delayed steps run, so the kill branch and the reward Invoke
            // both use the blood value at the time the event arrives.
            bool isDie = data.leftBlood <= 0;

            // Timeline: at 1 s the damage text and sound, at 1.1 s the shark reaction and top
            // blood bar update, at 2 s cleanup and the possible round reset.
            base.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1),
                GAction.CallFunc(()=>
                {
                    PlayAttackTextEffect();
                    Audio.PlayEffect("corsair_dazhong");
                }),
                GAction.DelayTime(0.1f),
                GAction.CallFunc(()=>
                {
                    if (isDie)
                    {
                        sharkSpine.AnimationState.SetAnimation(0, "shoushang_2", false);
                        // On a kill the shark spins 760 degrees while shrinking to zero scale over
                        // 2 s.
                        sharkSpine.gameObject.RunAction(GAction.Spawn(
                            GAction.RotateBy(2,760),
                            GAction.ScaleTo(2,0,0,1)
                        ));
                    }
                    else
                    {
                        sharkSpine.AnimationState.SetAnimation(0, "shoushang_1", false);
                        sharkSpine.AnimationState.AddAnimation(0, "da_shayu", true, 0);
                    }
                    DealBloodSlider();
                }),
                GAction.DelayTime(0.9f),
                GAction.CallFunc(() =>
                {
                    for (int i = 0; i < prompting_images.Length; i++)
                    {
                        prompting_images[i].gameObject.SetActive(false);
                    }
                    cannonEffectGo.SetActive(false);
                    // The attacks ran out without a kill: counter and blood are restored locally,
                    // the failed message opens, and the bottom bar jumps to full so it does not
                    // drain from the old value.
                    if (attackLeftCount == 0 && data.leftBlood > 0)
                    {
                        attackLeftCount = maxAttchCount;
                        data.leftBlood = data.totalBlood;
                        attackCounterText.text = attackLeftCount.ToString();
                        DealBloodSlider();
                        OnClickMessageFaildPanel();
                        bloodSliderBottomImage.fillAmount = 1;
                    }
                })));

            //挑战成功
            if (isDie)
            {
                // The 4.5 s delay lets the 2 s attack timeline and the shark death spin finish
                // before the reward prefab appears.
                Invoke("DeadDie",4.5f );
            }
        }

        /// <summary>
        /// The reward panel's first Button destroys this game object, ending the mini-game screen.
        /// </summary>
        void DeadDie()
        {
            //打死弹出奖励界面
            var corsairReward = Asset.LoadPrefab<CorsairReward>(transform, "ui_activity_corsair", "corsair_reward");
            corsairReward.InitItem(data.rewardItems);
            corsairReward.GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);
            });
        }

        //不同类型攻击特效
        void PlayAttackTextEffect()
        {
            if (!data.isDouble)
            {
                attackBloodAni.Play("corsair_huntinggame_attack_blood");
            }
            else
            {
                attackBloodAni.Play("corsair_huntinggame_attack_blood_double");
            }
            // Example: hitValue 350 shows "-350"; the same text is used for both normal and double
            // hits.
            attackBloodText.text = "-" + data.hitValue.ToString();
        }

        //血条及数字统一初始化
        void DealBloodSlider()
        {
            bloodText.text = data.leftBlood + "/" + data.totalBlood;
            // Cast to float avoids integer division; example: 250 of 1000 gives fill 0.25.
            bloodSliderTopImage.fillAmount = (float)data.leftBlood / data.totalBlood;
        }
        //攻击减少
        void DealCounter()
        {
            attackLeftCount--;
            attackCounterText.text = attackLeftCount.ToString();
            HandlerPlayerProperty.inst.SubtractItem(3559, 1);
            //指南针初始化
            compass_text.text = HandlerPlayerProperty.inst.GetItemCount(3559).ToString();
            
        }

        //点击指针
        public void PointDown()
        {
            //判断剩余射击次数是否大于0
            if (HandlerPlayerProperty.inst.GetItemCount(3559) <= 0)
            {
                OnClickMessageItemPanel();
                return;
            }

            if (!canAttack)
            {
                return;
            }
            
            isRotate = true;
            centerRoot.SetActive(true);

            //射击的时候直接调转到350度
            needleTran.localEulerAngles =new Vector3(0,0,350);
        }

        //此时应该停下指针
        public void PointUp()
        {
            if (!canAttack)
            {
                return;
            }
            if (HandlerPlayerProperty.inst.GetItemCount(3559) <= 0)
            {
                return;
            }
            isRotate = false;
            // The grade is computed from wherever the needle stands when it is released, and it is
            // sent to the server before input is locked.
            OnRotateEnd();
            attackBtn.gameObject.SetActive(false);
            canAttack = false;

            //变成普通的指针
            base.gameObject.RunAction(GAction.Sequence(
                GAction.CallFunc(() =>
                {
                    centerAni.Play("corsair_huntinggame_center_disappare");
                }),
                GAction.DelayTime(2),
                GAction.CallFunc(() =>
                {
                    needlePrefactEffect.gameObject.SetActive(false);

                    // The attack button comes back only if the shark still had blood 2 s after
                    // release; after a kill it stays hidden.
                    if (data.leftBlood > 0)
                    {
                        attackBtn.gameObject.SetActive(true);
                        canAttack = true;
                    }
                })));
            Audio.PlayEffect("corsair_kaipao");
        }


        void Update()
        {
        }
        private void FixedUpdate()
        {
            if (isRotate)
            {
                CalcNeedleAngle();
            }
            // Because these run in FixedUpdate, the needle, timer and bar advance per physics
            // step; Time.deltaTime there returns the fixed step.
            SetSecondText();
            DealBloodSliderBottom();
        }
        void DealBloodSliderBottom()
        {
            // The bottom bar trails the top one by 0.0035 per step, so a drop from 0.6 to 0.5
            // takes about 29 steps, showing the damage just dealt.
            if (bloodSliderBottomImage.fillAmount> bloodSliderTopImage.fillAmount)
            {
                bloodSliderBottomImage.fillAmount -= 0.0035f;
            }
        }
        //角度计算方式
        private void CalcNeedleAngle()
        {
            // The needle swings between 190 and 350 degrees at needleSpeed (6) degrees per step;
            // reaching either limit reverses the direction, and the step can overshoot a limit by
            // up to 6 degrees.
            if (needleTran.localEulerAngles.z >= 350)
            {
                needleMoveLeft = false;
            }
            if (needleTran.localEulerAngles.z <= 190)
            {
                needleMoveLeft = true;
            }

            int dir = needleMoveLeft ? 1 : -1;
            needleTran.localEulerAngles += new Vector3(0, 0, needleSpeed * dir);

        }


        //旋转结束后触发
        private void OnRotateEnd()
        {
            var angle = needleTran.localEulerAngles.z;
            var index = GetResultIndex(angle);
            NetSender.CorsairHuntingAttack(index);
            // Grade 3 is the narrow 230–244 degree band and is the only one that shows
            // needlePrefactEffect; it is hidden again 2 s after release.
            if (index == 3)
            {
                needlePrefactEffect.SetActive(true);
            }
        }

        //角度-结果
        private int GetResultIndex(float angle)
        {
            //失
            if (angle >= 320)
            {
                return 0;
            }
            //中
            if (angle < 320 && angle >= 280)
            {
                return 1;
            }
            //良
            if (angle < 280 && angle >= 244)
            {
                return 2;
            }
            //赞
            if (angle < 244 && angle >= 230)
            {
                return 3;
            }
            //良
            if (angle < 230)
            {
                return 2;
            }
            return 0;
        }
        void SetSecondText()
        {
            //挑战失败
            if (challengeTimer <= 0)
            {
                if (!ischallengeFaild)
                {
                    ischallengeFaild = true;
                    double_challenge_img.SetActive(false);
                    double_challenge_faild_img.SetActive(true);
                }
                return;
            }

            //双倍挑战倒计时
            challengeTimer -= Time.deltaTime;
            // Truncated to whole seconds; at zero or below the text stops updating and the failed
            // image replaces the challenge image.
            challengeTimerText.text = GetSecondTimeString((int)challengeTimer);
        }
        private string GetSecondTimeString(int timer)
        {
            // Example: 3725 s gives s=5, m=62, h=1, then m=2, shown as "01:02:05".
            int s = timer % 60;
            int m = timer / 60;
            int h = m / 60;
            //先进行时分秒的分割
            m %= 60;

            return NumToStr(h) + ":" + NumToStr(m) + ":" + NumToStr(s);
        }

        private string NumToStr(int num)
        {
            // Pads values below maxAttchCount (10) to two digits, e.g. 7 becomes "07".
            if (num < maxAttchCount)
            {
                return "0" + num;
            }
            else
            {
                return num.ToString();
            }
        }

        //面板的出现和消失
        public void OnClickPanelAppare(GameObject go)
        {
            go.SetActive(true);
            Audio.PlayEffect("window_show");
        }

        public void OnClickPanelDisappare(Animation ani)
        {
            // The panel plays its close animation and is removed 1 s later, giving the animation
            // time to play.
            ani.Play("corcair_huntinggame_panel_disappare");
            ani.gameObject.RunAction(GAction.Sequence(
             GAction.DelayTime(1),
             GAction.RemoveSelf()));
            Audio.PlayEffect("window_hide");
        }

        public void OnClickGameDisappare(Animation ani)
        {
            Audio.PlayEffect("window_hide");
            // Destroys this object's parent, so the whole container closes, not just this
            // component.
            Destroy(transform.parent.gameObject);
        }

        public void OnClickRolePanel()
        {
            var rulePanel = Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_rule_hunting");
            rulePanel.GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                Audio.PlayEffect("window_hide");
                Destroy(rulePanel);
            });
            Audio.PlayEffect("window_show");
        }

        public void OnClickMessageFaildPanel()
        {
            var messagePanel = Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_message_faild");
            // Expects at least two Buttons in the prefab; both simply close the message.
            var btns = messagePanel.GetComponentsInChildren<Button>();
            btns[0].onClick.AddListener(() =>
            {
                Audio.PlayEffect("window_hide");
                Destroy(messagePanel);
            });

            btns[1].onClick.AddListener(() =>
            {
                Audio.PlayEffect("window_hide");
                Destroy(messagePanel);
            });
            Audio.PlayEffect("window_show");
        }

        public void OnClickMessageItemPanel()
        {
            var messagePanel = Asset.LoadPrefab(transform, "ui_activity_corsair", "corsair_message_lessitem");
            var btns = messagePanel.GetComponentsInChildren<Button>();
           
            btns[0].onClick.AddListener(() =>
            {
                Audio.PlayEffect("window_hide");
                Destroy(messagePanel);
            });

            // The second button closes the whole game container, not just the message.
            btns[1].onClick.AddListener(() =>
            {
                Audio.PlayEffect("window_hide");
                Destroy(gameObject.transform.parent.gameObject);
            });
            Audio.PlayEffect("window_show");
        }
    }
}
