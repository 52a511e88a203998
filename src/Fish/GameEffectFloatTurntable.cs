/*
 * Runs a pop-up turntable whose counter climbs a ladder of reward values and settles on the last
 * one the payout reaches. Start builds the ladder from scoresConfig and gold, and Init places the
 * panel. Update and SetStep then work as a small state machine, sharing count, timer, rolling and
 * flags with the tween callbacks. Each step plays a number flash, a blur and a particle burst. The
 * final step also scales the turntable away and destroys the object six seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish{
    public class GameEffectFloatTurntable : MonoBehaviour {
        //参数初始化
        public Vector2 ptFrom;
        public Vector2 ptTo;
        public int weaponMultiple = 1;
        public int    fishType;
        public int    seatId;
        public int    gold;
        public int    fishId;
        public GameObject   fishGo;
        public int[] scoresConfig;

        //生成时动效参数
        public int[] scores ;//初始化数值数组，不变
        public GameObject turntable ;// 大转盘GameObject
        public Text text ;// 大转盘能量槽数字
        public Text textBlur;//能量槽数字瞬间变大模糊效果
        public Image imageBlur1;//部分边框图片瞬间变大去掉
        public Image imageBlur2;
        private int count = 0 ;//计数
        private int multiple = 0 ;//循环次数
        private int cur_num;//当前显示数值
        private float alpha;// Lerp函数中的权重
        private float timer;// 计时时间
        private bool rolling = true ;// 数字恢复时的滚动
        private bool changeOver = false;
        private bool[] flags;//bool值初始化

        // Use this for initialization
        //初始化权重数组
        void Start () {
            scores = new int[scoresConfig.Length];
            weaponMultiple = Game.players.me.curWeapon.multiple;
            // The payout is divided by 0.9 and by the weapon multiple so it can be compared with
            // the unscaled thresholds. For example, gold 450 with multiple 5 gives 500 / 5 = 100.
            int scoreTotal = ((int)(gold/0.9f)) / weaponMultiple;
            // multiple counts the thresholds that were reached. The first threshold above
            // scoreTotal is still stored, so the roll has a next value. Entries after it stay
            // zero. With config {50, 100, 200, 400}, scoreTotal 100 and multiple 5, multiple
            // becomes 2 and scores becomes {250, 500, 1000, 0}.
            for(int i=0; i<scores.Length ;i++){
                if(scoreTotal>=scoresConfig[i]){
                    this.multiple++;
                    scores[i] = weaponMultiple*scoresConfig[i];
                }else{
                    scores[i] = weaponMultiple*scoresConfig[i];
                    break;
                }
            }
            // Only flags[0] is ever read: it stops the opening count-up from running again after
            // the first step.
            flags = new bool[multiple+1];
            for(int i=0;i<multiple+1;i++){
                flags[i] = true;
            }
            Init();
            DisplayParticle01();
        }
        
        void Init() {
            // Relative seats above 2 move the panel 150 units down; all other seats move it 150
            // up.
            var d = Position.GetRelativeSeat(this.seatId) > 2 ? -1 : 1;
            this.ptTo.y += d * 150;
            transform.localPosition = this.ptTo;
        }


        // Update is called once per frame
        void Update () 
        {
            if (changeOver) 
            {
                return;
            }
            // Opening count-up from 0. alpha is timer / 1.5, but this phase ends at 1.2 s, so the
            // text reaches about 80% of scores[0] before the first flash snaps it to the full
            // value.
            if(timer<1.2f && flags[0])
            {
                alpha = timer / 1.5f;
                cur_num = (int)(Mathf.Lerp(0, scores[0], alpha));
                text.text = cur_num.ToString();
                timer += Time.deltaTime;
                return;
            }
            SetStep();
            if (rolling) 
            {
                if(scores.Length<=(count+1))
                {
                    return;
                }
                // Rolls from the previous ladder value to the current one over one second. timer
                // only advances while rolling, so the pause during a flash is not counted.
                alpha = timer / 1.0f;
                cur_num = (int)(Mathf.Lerp(scores[count-1], scores[count], alpha));
                text.text = cur_num.ToString();
                timer += Time.deltaTime;
            }
        }

        //每一阶段的播放
        private void SetStep()
        {
            // The final step runs as soon as count reaches multiple - 1, without waiting for the
            // timer. With multiple 3, the effect flashes scores[0], rolls to and flashes
            // scores[1], then finishes on scores[2]. With multiple 0 or 1, it finishes right after
            // the opening, on scores[0].
            if (count >= multiple - 1) 
            {
                NumberFlash();
                TextBlur();
                ImageBlur();
                DisappareFlash();
                DisplayParticle01();
                Destroy(gameObject,6f);
                // Stops Update, so the final effects are not restarted on every frame.
                changeOver = true;
                return;
            }
            if(timer>1f) 
            {
                NumberFlash();
                TextBlur();
                ImageBlur();
                DisplayParticle01();
                //索引lerp函数，滚动停止，所有计时清零
                rolling = false;
                flags[count] = false;
                timer = 0;
                count ++;
            }
        }
        //亮灯变大闪光动作
        void NumberFlash() 
        {
            // Snaps the text to the exact step value. The label then jumps to 1.7 scale at once
            // and eases back to 1 over 0.7 s before rolling is turned back on.
            text.text  = scores[count].ToString();
            text.gameObject.RunAction(
                GAction.Sequence
                (
                     GAction.ScaleTo(0f, 1.7f, 1.7f),
                     GAction.ScaleTo(0.7f, 1f, 1f),
                     GAction.CallFunc(delegate() 
                     {
                         rolling = true;
                     })
                )
            );
        }
        void DisappareFlash()
        {
            // After a 1.2 s wait the gold effect spawns. The turntable then swells to 1.2 and
            // collapses to zero before removing itself.
            turntable.RunAction(
                GAction.Sequence
                (
                    GAction.DelayTime(1.2f),
                    GAction.CallFunc(delegate() 
                    {
                        DisplayGoldEffect03();
                    }),
                    GAction.ScaleTo(0.08f, 1.2f, 1.2f),
                    GAction.ScaleTo(0.15f, 0, 0),
                    GAction.RemoveSelf()
                )
            );
        }
        void TextBlur()
        {
            // The blur copy grows to 1.8 while fading out over 0.4 s. Its scale and alpha then
            // snap back so the next flash starts from the same state, and it is hidden.
            textBlur.text = scores[count].ToString();
            textBlur.gameObject.RunAction
            (
                GAction.Spawn
                (
                    GAction.Sequence
                    (
                        GAction.ScaleTo(0.4f,1.8f,1.8f),
                        GAction.ScaleTo(0f,1.7f,1.7f)
                    ),
                    GAction.Sequence
                    (
                        GAction.Show(),
                        GAction.FadeTo(0.4f, 0),
                        GAction.FadeTo(0, 1),
                        GAction.CallFunc(delegate() 
                        {
                            textBlur.gameObject.SetActive(false);
                        })
                    )
                )
            );
        }
        void ImageBlur()
        {
        }
        void _ImageBlur(GameObject go)
        {
            // Unity's bool check on objects also skips destroyed objects.
            if(!go)
            {
                return;
            }
            go.gameObject.RunAction
            (
                GAction.Spawn
                (
                    GAction.Sequence
                    (
                        GAction.ScaleTo(0.5f,1.4f,1.4f),
                        GAction.ScaleTo(0,1f,1f)
                    ),
                    GAction.Sequence
                    (
                        GAction.Show(),
                        GAction.FadeTo(0.5f, 0),
                        GAction.FadeTo(0, 1),
                        GAction.CallFunc(delegate() 
                        {
                            go.gameObject.SetActive(false);
                        })
                    )
                )
            );
        }
        void DisplayParticle01()
        {
            // Each call spawns a new particle prefab under this transform: once at start and once
            // per step.
            Asset.LoadPrefab(transform, "effect", "ui_dazhuanpan_lizi01");
        }
        void DisplayGoldEffect03()
        {
            Asset.LoadPrefab(this.transform, "effect", "e_jinbi_03");
        }
    }
}
