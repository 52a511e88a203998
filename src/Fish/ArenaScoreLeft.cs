/*
 * Arena HUD for the local player's score, remaining bullets and two daily score goals. Start seeds
 * the shared Arena.leftBullet and Arena.arenaScore from the local player and colours the bullet
 * bar. It also loads goal thresholds and reward counts from competition config 9101. While
 * enabled, handlers keep those statics and the labels in step: sync events overwrite values, each
 * own shot takes one bullet, arena_show_title adds a task bonus, and arena_end zeroes bullets.
 * Every score change re-runs the two reward panels. These move the goal markers up their track
 * and, when a goal is reached, mark it done and play a diamond or chip effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 竞技比赛积分与剩余子弹
    /// </summary>
    public class ArenaScoreLeft : MonoBehaviour
    {
        public Animator ani;
        public Text textScore;
        public Text textBullet;
        public Image bulletBg;

        public GameObject reward1;
        public GameObject reward2;
        public Text rewardScore1;
        public Text rewardNum1;
        public Text rewardScore2;
        public Text rewardNum2;

        /// <summary>
        /// Goal thresholds and reward amounts copied from config in Start; the reward panels
        /// compare Arena.arenaScore against them.
        /// </summary>
        public int score1;
        public int score2;
        public int rewards1;
        public int rewards2;
        /// <summary>
        /// True means the goal is finished or not offered: its marker stays hidden and its reward
        /// will not play again. False means still pending.
        /// </summary>
        public bool stage1;
        public bool stage2;
        
        /// <summary>
        /// The bar is full at 2000 bullets; fillAmount = leftBullet / 2000, so 1000 left gives 0.5.
        /// </summary>
        private float totalBullet = (float) 2000;

        public Image clubImg;

        public int clubHeight;
        public ArenaTrophy trophy;
        public Text scoreTips;

        void Start()
        {
            // These statics are shared with Arena; all later handlers read and write them, not the
            // player object.
            Arena.leftBullet = Game.players.me.leftBullet;
            Arena.arenaScore = Game.players.me.score;
            
            textBullet.text = Game.players.me.leftBullet.ToString();
            textScore.text = Game.players.me.score.ToString();

            bulletBg.fillAmount = (float) Arena.leftBullet / totalBullet;

            // Colour bands: above 0.6 green, above 0.4 up to 0.6 yellow, otherwise red. For
            // example, 1200/2000 = 0.6 is yellow, because the test is strictly greater.
            if (bulletBg.fillAmount > 0.6f)
            {
                bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_green");
            }
            else if (bulletBg.fillAmount > 0.4f)
            {
                bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_yellow");
            }
            else
            {
                bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_red");
            }
            
            Config.ConfigCompetition item = Config.GetCompetition(9101);
            rewardScore1.text = item.dailygoal_1.ToString();
            rewardScore2.text = item.dailygoal_2.ToString();
            
            score1 = item.dailygoal_1;
            score2 = item.dailygoal_2;
            rewards1 = item.reward_1_number;
            rewards2 = item.reward_2_number;
            rewardNum1.text = "x" + Utils.GetGainNumberString(item.reward_1_number);
            rewardNum2.text = "x" + Utils.GetGainNumberString(item.reward_2_number);

            // A goal stays pending only when its threshold value appears in the player's dailyTask
            // list. A null or empty list, or an absent value, marks it done from the start.
            if (Game.players.me.dailyTask != null && Game.players.me.dailyTask.Count > 0)
            {
               
                    if (Game.players.me.dailyTask.IndexOf(item.dailygoal_1) == -1)
                    {
                        stage1 = true;
                    }

                    if (Game.players.me.dailyTask.IndexOf(item.dailygoal_2) == -1)
                    {
                        stage2 = true;
                    }
                
            }
            else
            {
                stage1 = true;
                stage2 = true;
            }
            
            // Panel 1 runs before panel 2, because panel 2 reads stage1 and the reward1 position
            // that panel 1 just set.
            InitRewardPanel1();
            InitRewardPanel2();
        }

        void OnEnable()
        {
            EventCenter.Listen("arena_sync_score", OnEventSyncScore);
            EventCenter.Listen("arena_sync_bullet", OnEventSyncBullet);

            EventCenter.Listen("player_fire", OnEventPlayerFire);
            EventCenter.Listen("arena_show_title", OnMatchTask);
            EventCenter.Listen("arena_end", OnEvtArenaEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_sync_score", OnEventSyncScore);
            EventCenter.Ignore("arena_sync_bullet", OnEventSyncBullet);

            EventCenter.Ignore("player_fire", OnEventPlayerFire);
            EventCenter.Ignore("arena_show_title", OnMatchTask);
            EventCenter.Ignore("arena_end", OnEvtArenaEnd);
        }

        void OnEvtArenaEnd(params object[] args)
        {
            // Only the count, text and fill change here; the bar keeps its last colour sprite.
            Arena.leftBullet = 0;
            textBullet.text = Arena.leftBullet.ToString();
            bulletBg.fillAmount = (float)Arena.leftBullet / totalBullet;
        }

        void TrophyFlash()
        {
            trophy.ShowTrophyAnimation(1);
        }

        void AddTips(int score)
        {
            scoreTips.text = "+" + score;
            // The tip is reset to the same start point each time, so back-to-back tips do not
            // drift upward.
            scoreTips.transform.localPosition = new Vector2(75, -127);
            // Sequence: collapse to scale 0, show, pop to 0.8 in 0.2s, then grow to 1 while rising
            // 50 units over 0.6s, then hide.
            scoreTips.gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0f, 0f, 0f, 1f),
                    GAction.Show(),
                    GAction.ScaleTo(0.2f, 0.8f, 0.8f, 1f),
                    GAction.Spawn(
                        GAction.ScaleTo(0.6f, 1f, 1f, 1f),
                        GAction.MoveBy(0.6f, new Vector2(0f, 50f))),
                    GAction.Hide()
                )
            );
        }

        void OnEventSyncScore(params object[] args)
        {
            int seatId = (int) args[0];
            int score = (int) args[1];
            if (seatId == Game.seatId)
            {
                // While the flag is set, Arena.arenaTaskScore is taken off the synced score before
                // display; for example, 1500 synced with 200 task score shows 1300. OnMatchTask
                // clears the flag.
                if (Arena.inst.isArenaTaskRewardEnd)
                {
                    score = score - Arena.arenaTaskScore;
                }
                    
                TrophyFlash();

                // 分数增加的动画
                BounceNode(textScore.gameObject);
                // The adjusted value becomes the shared arena score, which the reward panels then
                // read.
                Arena.arenaScore = score;
                textScore.text = Arena.arenaScore.ToString();
                InitRewardPanel1();
                InitRewardPanel2();
            }
        }

        void OnEventSyncBullet(params object[] args)
        {
            int seatId = (int) args[0];
            int bullet = (int) args[1];
            if (seatId == Game.seatId)
            {
                Arena.leftBullet = bullet;
                textBullet.text = Arena.leftBullet.ToString();
                bulletBg.fillAmount = (float) Arena.leftBullet / totalBullet;
                if (bulletBg.fillAmount > 0.6f)
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_green");
                }
                else if (bulletBg.fillAmount > 0.4f)
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_yellow");
                }
                else
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_red");
                }
            }
        }

        void OnEventPlayerFire(params object[] args)
        {
            // args[0] must be a boxed long user id. Only the local user's shots count, and only
            // while bullets remain, so the count never goes below zero here.
            if ((long)args[0] == Me.userId && Arena.leftBullet > 0)
            {
                Arena.leftBullet--;
                textBullet.text = Arena.leftBullet.ToString();
                bulletBg.fillAmount = (float) Arena.leftBullet / totalBullet;
                if (bulletBg.fillAmount > 0.6f)
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_green");
                }
                else if (bulletBg.fillAmount > 0.4f)
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_yellow");
                }
                else
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_red");
                }
            }
        }

        void OnEventPlayerFiiled(params object[] args)
        {
            // Adds one bullet for the local user with no upper limit; fill and colour follow the
            // same bands as above.
            if ((long)args[0] == Me.userId)
            {
                Arena.leftBullet++;
                textBullet.text = Arena.leftBullet.ToString();
                bulletBg.fillAmount = (float) Arena.leftBullet / totalBullet;
                if (bulletBg.fillAmount > 0.6f)
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_green");
                }
                else if (bulletBg.fillAmount > 0.4f)
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_yellow");
                }
                else
                {
                    bulletBg.sprite = Asset.LoadSprite("atlas_arena", "arena_img_red");
                }
            }
        }

        void BounceNode(GameObject node)
        {
            // Quick pulse: 0.05s up to 1.1 with ExpoInOut easing, then 0.05s back to 1.
            node.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.05f, 1.1f, 1.1f, 1f).Ease(EaseType.ExpoInOut),
                GAction.ScaleTo(0.05f, 1f, 1f, 1f)));
        }

        void OnMatchTask(params object[] args)
        {
            // An event with no arguments only plays the title animation elsewhere; this handler
            // ignores it.
            if (args.Length == 0)
            {
                return;
            }

            int addValue = (int) args[0];
            
            // Clearing the flag stops the next score sync from subtracting the task score.
            Arena.inst.isArenaTaskRewardEnd = false;
            
            BounceNode(textScore.gameObject);
            TrophyFlash();
            // The bonus in args[0] is added to the local score directly, without waiting for a
            // server sync.
            Arena.arenaScore += addValue;
            textScore.text = Arena.arenaScore.ToString();
            
            InitRewardPanel1();
            InitRewardPanel2();
        }

        /// <summary>
        /// Places goal-1's marker along a 330-unit track in proportion to progress. For example,
        /// with score1 1000 and score 250, y = -330 × 0.25 = -82.5. At score 0, the marker is shown
        /// where it already sits.
        /// </summary>
        void InitRewardPanel1()
        {
            if (stage1)
            {
                reward1.gameObject.SetActive(false);
            }
            else
            {
                if (Arena.arenaScore == 0)
                {
                    reward1.gameObject.SetActive(true);
                }
                else if (Arena.arenaScore < score1)
                {
                    float percent = (float) Arena.arenaScore / score1;
                    reward1.gameObject.SetActive(true);
                    Vector3 pos = reward1.transform.localPosition;
                    reward1.transform.localPosition = new Vector2(pos.x, -330f * percent);
                }
                else if (Arena.arenaScore >= score1)
                {
                    // Setting stage1 first means the diamond reward plays once, even though this
                    // panel is re-run on every score change.
                    stage1 = true;
                    reward1.gameObject.SetActive(false);
                    ShowTrophyReward(rewards1, "diamond");
                }
            }
        }
        
        void InitRewardPanel2()
        {
            // Panel 2 stays hidden below 1000 points whatever score2 is, and also stays hidden
            // once goal 2 is done.
            if (stage2 || Arena.arenaScore < 1000)
            {
                reward2.gameObject.SetActive(false);
            }
            else
            {
                if (!stage1)
                {
                    // While goal 1 is pending, marker 2 is shown stacked 100 units above marker 1
                    // instead of following its own progress.
                    reward2.gameObject.SetActive(true);
                    reward2.transform.localPosition = new Vector2(reward2.transform.localPosition.x,
                        reward1.transform.localPosition.y + 100f);
                }
                else
                {
                    if (Arena.arenaScore < score2)
                    {
                        // After goal 1, marker 2 moves by score / score2 along the same 330-unit
                        // track.
                        float percent = (float) Arena.arenaScore / score2;
                        reward2.gameObject.SetActive(true);
                        Vector3 pos = reward2.transform.localPosition;
                        reward2.transform.localPosition = new Vector2(pos.x, -330f * percent);
                    }
                    else if (Arena.arenaScore >= score2)
                    {
                        stage2 = true;
                        // Reaching goal 2 hides both markers and pays the chip reward once.
                        reward1.gameObject.SetActive(false);
                        reward2.gameObject.SetActive(false);
                        ShowTrophyReward(rewards2, "chip");
                    }
                }
            }
        }

        /// <summary>
        /// "chip" plays the gold effect at the origin for the local seat. Any other type spawns a
        /// diamond fly from the origin to the local cannon's fire position. That fly is tied to a
        /// diamond property event registered with a 2-second value and the reward count.
        /// </summary>
        void ShowTrophyReward(int rewardCount, string type)
        {
            if (type == "chip")
            {
                GameEffect.inst.GoldPie(Game.seatId, new Vector2(0,0), rewardCount, true, false, 0);
            }
            else
            {
                GameEffectDiamondFly diamond =
                    Asset.LoadPrefab<GameEffectDiamondFly>(transform, "effect", "diamond_fly");
                diamond.ptFrom = new Vector2(0, 0);
                diamond.ptTo = Position.GetFirePositionUI(Position.GetRelativeSeat(Game.seatId));
                diamond.seatId = Game.seatId;
                diamond.count = rewardCount;
                int evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(
                    2f,
                    rewardCount,
                    PropertyType.DIAMOND);
                // The diamond effect holds the registered event id so the two can be matched.
                diamond.evtId = evtId;
                
                Audio.PlayEffect("drop_diamond");
            }
        }
    }
}
