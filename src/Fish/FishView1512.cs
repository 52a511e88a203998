/*
 * Wealth boss view that mirrors a shared level and value from Handler.inst. Init copies the
 * current level and value and picks the stand animation, panel sprite and body effect for that
 * level. After that, the god_of_wealth_up event updates the value text each time. Only when the
 * level rises does it swap the stand pose, sprite and body effect and play a smoke burst. Bullet
 * hits sometimes play a short hurt animation, which OnHitEffectEnd undoes by restoring the stand
 * pose of the stored level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 招财神兽（财神猪）
    /// </summary>
    public class FishView1512 : FishView
    {
        /// <summary>
        /// 招财神兽（财神猪） 等级
        /// </summary>
        public int level;
        
        /// <summary>
        /// 招财神兽（财神猪） 财富值
        /// </summary>
        public int value = 300;
        
        /// <summary>
        /// 招财神兽（财神猪） 财富值升级阈值
        /// </summary>
        public int maxValue = 5000;
        
        /// <summary>
        /// 不同层级元宝
        /// </summary>
        public GameObject yuanbaoGo;
        
        /// <summary>
        /// 不同层级如意
        /// </summary>
        public GameObject yuruyiGo;
        
        /// <summary>
        /// 不同层级财神到
        /// </summary>
        public GameObject caishendaoGo;
        
        /// <summary>
        /// 烟雾
        /// </summary>
        public GameObject somkeEffect;

        /// <summary>
        /// 不同层级持续时间特效
        /// </summary>
        public GameObject[] bodyEffects;

        /// <summary>
        /// 财神猪被打中时的特效
        /// </summary>
        public GameObject hurtEffect;

        /// <summary>
        /// 财神猪死亡表演生成死亡粒子、死亡特效的爆炸点
        /// </summary>
        public GameObject dieRootGo;
        public Animator caishendaoAnimator;

        public SpriteRenderer panelRenderer;
        /// <summary>
        /// Panel sprites are indexed by level minus one, so level 1 uses sprites[0].
        /// </summary>
        public Sprite[] sprites;

        public TextMesh panelText;

        /// <summary>
        /// Smoke plays when the object starts, and again on each level rise from the event handler.
        /// </summary>
        void Start()
        {
            PlaySmokeEffect();
        }

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            // goldOfWealthLevel must be 1 to 4 here. ShowStandAction ignores other values, while
            // SetBodyEffect and the sprite lookup index with level minus one, so level 0 would
            // index -1 and throw.
            ShowStandAction(Handler.inst.goldOfWealthLevel);
            SetPanelText(Handler.inst.goldOfWealthValue);
            SetBodyEffect(Handler.inst.goldOfWealthLevel);

            panelRenderer.sprite = sprites[Handler.inst.goldOfWealthLevel - 1];

            // Stored so the event handler can tell a real level rise from a repeat of the current
            // level.
            level = Handler.inst.goldOfWealthLevel;
            value = Handler.inst.goldOfWealthValue;
        }

        /// <summary>
        /// Subscribes only while enabled; OnDisable removes the same handler, so a disabled or
        /// destroyed boss stops reacting.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("god_of_wealth_up", OnEvtFishUpgrade);
        }
        
        void OnDisable()
        {
            EventCenter.Ignore("god_of_wealth_up", OnEvtFishUpgrade);
        }
        
        /// <summary>
        /// 招财神兽（财神猪）财富值及等级更新
        /// </summary>
        /// <param name="arr"></param>
        private void OnEvtFishUpgrade(params object[] arr)
        {
            // The event payload order is level, value, maxValue, each boxed as int. Any other type
            // in these slots makes the cast throw InvalidCastException.
            int level = (int) arr[0];
            int value = (int) arr[1];
            int maxValue = (int) arr[2];
            
            this.value = value;
            this.maxValue = maxValue;

            // The value text updates on every event, even when the level does not change.
            SetPanelText(value);

            // Only a strictly higher level changes the visuals. For example, a current level of 2
            // with an event level of 2 just refreshes the text, and a lower level is ignored too.
            if (level > this.level)
            {
                this.level = level;

                ShowStandAction(this.level);
                panelRenderer.sprite = sprites[this.level - 1];
                PlaySmokeEffect();
                SetBodyEffect(this.level);
            }
            
        }

        /// <summary>
        /// Each level turns on a different mix of the three prop objects and crossfades the bone
        /// animator to its stand state. Level 4 also drives caishendaoAnimator. Values outside 1 to
        /// 4 change nothing.
        /// </summary>
        void ShowStandAction(int level)
        {
            if (level == 1)
            {
                Debug.LogWarning("level == 1");
                yuanbaoGo.gameObject.SetActive(true);
                yuruyiGo.gameObject.SetActive(false);
                caishendaoGo.gameObject.SetActive(false);

                animatorBone.CrossFade("Stand", 0.2f);
            }
            else if (level == 2)
            {
                Debug.LogWarning("level == 2");
                yuanbaoGo.gameObject.SetActive(true);
                yuruyiGo.gameObject.SetActive(false);
                caishendaoGo.gameObject.SetActive(false);

                animatorBone.CrossFade("Stand2", 0.2f);
            }
            else if (level == 3)
            {
                Debug.LogWarning("level == 3");
                yuanbaoGo.gameObject.SetActive(false);
                yuruyiGo.gameObject.SetActive(true);
                caishendaoGo.gameObject.SetActive(false);

                animatorBone.CrossFade("Stand3", 0.2f);
            }
            else if (level == 4)
            {
                Debug.LogWarning("level == 4");
                yuanbaoGo.gameObject.SetActive(true);
                yuruyiGo.gameObject.SetActive(false);
                caishendaoGo.gameObject.SetActive(true);

                animatorBone.CrossFade("Stand4", 0.2f);
                caishendaoAnimator.CrossFade("Stand4", 0.2f);
            }
        }

        void SetPanelText(int value)
        {
            panelText.text = value.ToString();
        }
        
        /// <summary>
        /// 不同层级切换时的烟雾效果
        /// </summary>
        void PlaySmokeEffect()
        {
            // Spawns the smoke prefab under this transform, scales it to 1.7 times its prefab
            // scale and destroys it after two seconds.
            var go = Asset.LoadPrefab(transform, "effect", "caishen_zhedang");
            go.transform.localScale *= 1.7f;
            Destroy(go, 2);
        }

        /// <summary>
        /// 需要显示的层级 则显示不需要的隐藏
        /// </summary>
        /// <param name="_level"></param>
        void SetBodyEffect(int _level)
        {
            // Turns off the first four body effects, so bodyEffects needs at least four entries.
            // It then turns on only the one for the level; for example, level 3 leaves just
            // bodyEffects[2] active.
            for (int i = 0; i < 4; i++)
            {
                bodyEffects[i].SetActive(false);
            }

            bodyEffects[_level - 1].SetActive(true);
        }

        void PlaySpecialAni()
        {
            
        }

        /// <summary>
        /// 被打出特殊表现
        /// </summary>
        public override void OnBulletHit()
        {
            base.OnBulletHit();

            // About a 1 percent chance per hit. It is skipped when Binsi is already the current
            // state, so a running hurt animation is not restarted.
            if (Random.Range(0f, 1f) < 0.01f)
            {
                if (!animatorBone.GetCurrentAnimatorStateInfo(0).IsName("Binsi"))
                {
                    animatorBone.CrossFade("Binsi", 0.2f);

                    // Invoke looks the method up by name, so OnHitEffectEnd must keep that exact
                    // name and stay public on this component.
                    Invoke("OnHitEffectEnd", 1.05f);

                    hurtEffect.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Returns to the stand pose for the level stored when it runs, so a level rise during the
        /// hurt animation is shown here.
        /// </summary>
        public void OnHitEffectEnd()
        {
            ShowStandAction(level);

            hurtEffect.SetActive(false);
        }

        /// <summary>
        /// 鱼死亡
        /// </summary>
        /// <param name="reason">死亡类型，1路径死、2技能死、3子弹死</param>
        /// <param name="seatId">如果死于子弹，多少座位的打死的</param>
        /// <param name="items">掉落物品</param>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            // Path death fades the whole object to zero over two seconds. Skill death does nothing
            // here. Bullet death plays the kill audio for the seat that scored it.
            switch (reason)
            {
                case 1:
                    //路径死亡
                    this.gameObject.RunAction(GAction.BlendTo(2f, 0));
                    break;

                case 2:
                    //技能死亡
                    break;

                case 3:
                    //特殊效果展示
                    DieAudioEffect(seatId);
                    break;
            }
        }

        void Bigger(GameObject go, float size)
        {
        }
    }
}
