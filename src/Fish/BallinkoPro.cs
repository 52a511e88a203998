/*
 * Drives a ball-drop board. A tab press sends a request through NetSender, and a start event
 * carrying a recorded path replays the ball one frame per FixedUpdate, firing peg effects from a
 * table of events keyed by frame. Hits on three reward pegs move counters toward maxima read from
 * Ballinko.inst. When the third counter reaches its maximum, a multi-ball phase replays every path
 * in Ballinko.inst.ballCPath at once. isMoving blocks new requests, isUpdate gates playback, and
 * isUpdateBigPrize chooses single or multi-ball playback, while the gold label rolls from
 * lastChipNum to the new total after each run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class BallinkoPro : MonoBehaviour
    {
        /// <summary>
        /// Track for the single-ball run, parsed again from each start event's path.
        /// </summary>
        private BallTrack ballTrack;
        private byte[] dataPos;
        /// <summary>
        /// Playback frame counter, advanced once per FixedUpdate while isUpdate is set; OnBtnTab
        /// resets it to 0 before a single run, and ShowBigPrizeTrasition resets it before the
        /// multi-ball phase.
        /// </summary>
        private int frame;
        /// <summary>
        /// Collision events of the single-ball track keyed by frame; when two events share a frame,
        /// only the later one in TrackEvents is kept.
        /// </summary>
        private Dictionary<int, CollisionEvent> eventDic;
        //大奖
        private List<Dictionary<int, CollisionEvent>> evtBigPrize = new List<Dictionary<int, CollisionEvent>>();
        /// <summary>
        /// Index-aligned with balls and evtBigPrize: entry i of each list describes the same
        /// multi-ball path, and ParseBigPrizeData clears and refills all three together.
        /// </summary>
        private List<BallTrack> ballTracks = new List<BallTrack>();
        private List<GameObject> balls = new List<GameObject>();
        /// <summary>
        /// Number of multi-ball paths that have finished; the phase ends when it reaches
        /// evtBigPrize.Count.
        /// </summary>
        private int ballCount;

        /// <summary>
        /// Maps each of the 11 bucket positions to a tier key of bucketSuffix, with 0 at both ends
        /// and 2 and 1 alternating inside; bucket 3 gives 1, so "mid", and its effect name is
        /// "ui_danzhu_select_mid".
        /// </summary>
        private List<int> bucketIdx = new List<int> { 0, 2, 1, 2, 1, 2, 1, 2, 1, 2, 0 };
        /// <summary>
        /// These prefixes are joined with a bucketSuffix value to name the bucket effect prefab and
        /// the landing sound.
        /// </summary>
        private string bucketEffPre = "ui_danzhu_select_";
        private string bucketMusicPre = "activity_ballinkoheat_reward_";
        private Dictionary<int, string> bucketSuffix = new Dictionary<int, string>()
        {
            { 0,"high"},
            { 1,"mid"},
            { 2,"low"}
        };
        private Dictionary<int, string> bucketImgSuffix = new Dictionary<int, string>()
        {
            { 0,"yellow"},
            { 1,"blue"},
            { 2,"white"}
        };

        /// <summary>
        /// Ball shown in single-ball runs; ParseBigPrizeData clones it once for each multi-ball
        /// path.
        /// </summary>
        public GameObject ball;
        public BallinkoButton[] ballinkoButtons;
        /// <summary>
        /// Parents whose children are the pegs, flattened in parent-then-child order into
        /// ballTransforms; a CollisionEvent.BallIndex indexes into that flattened list.
        /// </summary>
        public Transform[] lines;
        public List<Transform> ballTransforms;
        public GameObject[] buckets;
        public Text textGold;
        public Text textBall;

        /// <summary>
        /// Entry i shows Ballinko.inst.bucketsPro[i], so bucketsPro needs at least as many entries.
        /// </summary>
        public TextMeshProUGUI[] bucketTexts;
        public Image reward1;
        public Image reward2;
        public Text labReward1;
        public Text labReward2;
        public Image ball1Lock;
        public Image ball2Lock;

        public BallinkoProCenter center;
        public BallinkoBall3 ballinkoBall3;
        public BallinkoBall2 ballinkoBall2;
        public BallinkoBall1 ballinkoBall1;

        /// <summary>
        /// Current hit counts on the three reward pegs, loaded in InitView, raised per collision
        /// and compared with maxBall1 to maxBall3.
        /// </summary>
        private int ball1Hit = 0;
        private int ball2Hit = 0;
        private int ball3Hit = 0;

        /// <summary>
        /// Hit targets for the three reward pegs; InitView overwrites these defaults.
        /// </summary>
        private float maxBall1 = 4;
        private float maxBall2 = 4;
        private float maxBall3 = 8;

        /// <summary>
        /// True from a tab press until the end sequence of the run releases it; while set, OnBtnTab
        /// ignores presses.
        /// </summary>
        private bool isMoving = false;
        private bool isUpdate = false;
        private bool isUpdateBigPrize = false;

        /// <summary>
        /// Gold value currently shown, used as the start of each RollNumber animation.
        /// </summary>
        private long lastChipNum = 0;
        /// <summary>
        /// Set when the third peg reaches its maximum during a single run; OnEvtBallMoveEnd reads
        /// it to enter the multi-ball phase.
        /// </summary>
        private bool isBigPrize = false;

        public GameObject arrow;

        /// <summary>
        /// Paired with OnDisable so the handlers are removed while the object is disabled.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("evt_ballinko_start", OnEvtBallinkoStart);
            EventCenter.Listen("evt_ballinko_buy_result", OnEvtBallinkoBuySuccess);
        }

        /// <summary>
        /// Refreshes the ball count after a purchase result.
        /// </summary>
        private void OnEvtBallinkoBuySuccess(params object[] arr)
        {
            textBall.text = $"{Ballinko.inst.ballNumPro}";
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_ballinko_start", OnEvtBallinkoStart);
            EventCenter.Ignore("evt_ballinko_buy_result", OnEvtBallinkoBuySuccess);
        }

        /// <summary>
        /// Builds the peg list before any hit event needs it and sets the reconnect flag that
        /// OnEvtBallinkoStart may clear.
        /// </summary>
        public void Awake()
        {
            ballTrack = new BallTrack();
            Ballinko.inst.isSocketReconnect = true;
            ballTransforms = new List<Transform>();
            for (int i = 0; i < lines.Length; i++)
            {
                Transform t = lines[i];
                for (int j = 0; j < t.childCount; j++)
                {
                    ballTransforms.Add(t.GetChild(j));
                }
            }
            Audio.PlayEffect("activity_free_coin_effect");
            Audio.PlayEffect("activity_ballinkoheatt_inter");
        }

        /// <summary>
        /// Copies maxima, hit counts, bucket values, rewards, ball count and gold from
        /// Ballinko.inst into the view, so that state must be filled before the call.
        /// ShowBallEffect runs 4 seconds later.
        /// </summary>
        public void InitView()
        {
            maxBall1 = Ballinko.inst.ballAMaxHit;
            maxBall2 = Ballinko.inst.ballBMaxHit;
            maxBall3 = Ballinko.inst.ballCMaxHit;

            ball1Hit = Ballinko.inst.ballAHit;
            ball2Hit = Ballinko.inst.ballBHit;
            ball3Hit = Ballinko.inst.ballCHit;

            for (int i = 0; i < bucketTexts.Length; i++)
            {
                bucketTexts[i].text = AbbrWanADDN(Ballinko.inst.bucketsPro[i]);
            }
            ballinkoBall1.ShowPro(ball1Hit);
            ballinkoBall2.ShowPro(ball2Hit);
            ballinkoBall3.ShowPro(ball3Hit);

            SetReward(reward1, Ballinko.inst.rewardA, labReward1);
            SetReward(reward2, Ballinko.inst.rewardB, labReward2);

            textBall.text = $"{Ballinko.inst.ballNumPro}";

            textGold.text = AbbrWan(Ballinko.inst.chipNumPro);

            // Baseline for the first gold roll.
            lastChipNum = Ballinko.inst.chipNumPro;

            ball1Lock.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            ball2Lock.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

            Invoke("ShowBallEffect", 4f);
        }

        /// <summary>
        /// For each reward peg, on its own animator layer (0, 1, 2), plays the full animation with
        /// sound if its count already reaches the maximum, otherwise the _stop state without sound.
        /// It also shows the arrow again.
        /// </summary>
        private void ShowBallEffect()
        {
            arrow.SetActive(true);
            ballinkoBall1.ShowPro(ball1Hit);
            ballinkoBall2.ShowPro(ball2Hit);
            ballinkoBall3.ShowPro(ball3Hit);

            if (ball1Hit >= Ballinko.inst.ballAMaxHit)
            {
                center.PlayBallEffect("a_ballinko_heat_sp01");
            }
            else
            {
                center.PlayBallEffect("a_ballinko_heat_sp01_stop", 0, false);
            }

            if (ball2Hit >= Ballinko.inst.ballBMaxHit)
            {
                center.PlayBallEffect("a_ballinko_heat_sp02", 1);
            }
            else
            {
                center.PlayBallEffect("a_ballinko_heat_sp02_stop", 1, false);
            }

            if (ball3Hit >= Ballinko.inst.ballCMaxHit)
            {
                center.PlayBallEffect("a_ballinko_heat_sp03_1", 2);
            }
            else
            {
                center.PlayBallEffect("a_ballinko_heat_sp03_stop", 2, false);
            }
        }

        /// <summary>
        /// Below 1,000,000 it returns the full number; below 100,000,000 it divides by 10,000 and
        /// appends the Config.Str("万") text; above that it divides by 100,000,000 with the "亿"
        /// text. It keeps up to two decimals with trailing zeros dropped, so 1,234,500 gives 123.45
        /// and 2,000,000 gives 200, each followed by the unit text.
        /// </summary>
        public string AbbrWan(long n)
        {
            if (n < 1000000)
            {
                return n.ToString();
            }
            if (n < 100000000)
            {
                return (n / 10000f).ToString("0.##") + Config.Str("万");
            }
            return (n / 100000000f).ToString("0.##") + Config.Str("亿");
        }

        /// <summary>
        /// Same thresholds as AbbrWan, but the middle range is rounded to a whole number: 1,234,500
        /// gives 123 plus the unit text.
        /// </summary>
        public string AbbrWanInt(long n)
        {
            if (n < 1000000)
            {
                return n.ToString();
            }
            if (n < 100000000)
            {
                return (n / 10000f).ToString("0") + Config.Str("万");
            }
            return (n / 100000000f).ToString("0.##") + Config.Str("亿");
        }

        /// <summary>
        /// Same thresholds with a fixed number of decimals: decLength 2 gives one decimal place,
        /// and any other value gives two.
        /// </summary>
        public string AbbrWanStatic(long n, int decLength)
        {
            if (n < 1000000)
            {
                return n.ToString();
            }
            if (n < 100000000)
            {
                if (decLength == 2)
                {
                    return (n / 10000f).ToString("0.0") + Config.Str("万");
                }
                else
                {
                    return (n / 10000f).ToString("0.00") + Config.Str("万");
                }
            }
            if (decLength == 2)
            {
                return (n / 100000000f).ToString("0.0") + Config.Str("亿");
            }
            else
            {
                return (n / 100000000f).ToString("0.00") + Config.Str("亿");
            }
        }

        /// <summary>
        /// Below 10,000 it returns the full number; otherwise it gives the value in units of
        /// 10,000, floored to two decimals, through the "string_XXXwan" template, with '|' turned
        /// into a line break. For example, 123,456 becomes 12.3456, then 1234.56 after multiplying
        /// by 100, floored to 1234, so 12.34.
        /// </summary>
        public string AbbrWanADDN(long n)
        {
            if (n < 10000)
            {
                return n.ToString();
            }
            float m = Mathf.Floor(n / 10000f * 100) / 100;
            return string.Format(Config.Str("string_XXXwan"), m).Replace("|", "\n");
        }

        /// <summary>
        /// The click sound plays even when the press is ignored. DelayForReset is scheduled as a
        /// 5-second timeout in case no start event arrives, and it is then left to release
        /// isMoving.
        /// </summary>
        public void OnBtnTab(int idx)
        {
            Audio.PlayEffect("common_click");
            if (isMoving)
            {
                return;
            }
            isMoving = true;
            frame = 0;
            arrow.SetActive(false);
            Invoke("DelayForReset", 5f);
            NetSender.SendBallInkoHeatPro(idx);
        }

        /// <summary>
        /// arr[0] must be a MsgBallinkoProReward. The method cancels the timeout, highlights the
        /// start button, parses the path, rebuilds the peg list and builds eventDic. After a short
        /// delay and a scale action it shows the ball and sets isUpdate, so FixedUpdate replays
        /// from the frame 0 set by OnBtnTab.
        /// </summary>
        private void OnEvtBallinkoStart(params object[] arr)
        {
            MsgBallinkoProReward rsp = (MsgBallinkoProReward)arr[0];
            CancelInvoke("DelayForReset");
            // Clears the reconnect flag set in Awake when gameTypePro is 1 and no balls remain.
            if (Ballinko.inst.gameTypePro == 1 && Ballinko.inst.ballNumPro == 0)
            {
                Ballinko.inst.isSocketReconnect = false;
            }

            for (int i = 0; i < ballinkoButtons.Length; i++)
            {
                if (i == Ballinko.inst.beginBucketPro)
                {
                    ballinkoButtons[i].PlayEffectSelect();
                }
                else
                {
                    ballinkoButtons[i].PlayEffectShowNum();
                }
            }
            ballTrack.Parse(rsp.path);
            ballTransforms = new List<Transform>();
            for (int i = 0; i < lines.Length; i++)
            {
                Transform t = lines[i];
                for (int j = 0; j < t.childCount; j++)
                {
                    ballTransforms.Add(t.GetChild(j));
                }
            }
            // Rebuilt per run so events from an earlier path never fire.
            eventDic = new Dictionary<int, CollisionEvent>();
            for (int i = 0; i < ballTrack.TrackEvents.Count; i++)
            {
                if (eventDic.ContainsKey(ballTrack.TrackEvents[i].Frame))
                {
                    eventDic[ballTrack.TrackEvents[i].Frame] = ballTrack.TrackEvents[i];
                }
                else
                {
                    eventDic.Add(ballTrack.TrackEvents[i].Frame, ballTrack.TrackEvents[i]);
                }
            }

            isMoving = true;
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.1f),
                GAction.ScaleTo(1.2f, 1.1f, 1.1f, 1.1f),
                GAction.CallFunc(() =>
                {
                    ball.RunAction(GAction.Show());
                    isUpdate = true;
                })
            ));
            textBall.text = $"{Ballinko.inst.ballNumPro}";
        }

        /// <summary>
        /// Replays a path loaded from the "ball_path" asset instead of a start event. Unlike
        /// OnEvtBallinkoStart, it does not reset frame or rebuild ballTransforms, so it relies on
        /// both as they already stand.
        /// </summary>
        private void AutoPlayBallPath()
        {
            for (int i = 0; i < ballinkoButtons.Length; i++)
            {
                if (i == Ballinko.inst.beginBucketPro)
                {
                    ballinkoButtons[i].PlayEffectSelect();
                }
                else
                {
                    ballinkoButtons[i].PlayEffectShowNum();
                }
            }
            var bytes = Asset.LoadByte("ball_path");
            ballTrack.Parse(bytes);
            eventDic = new Dictionary<int, CollisionEvent>();
            for (int i = 0; i < ballTrack.TrackEvents.Count; i++)
            {
                if (eventDic.ContainsKey(ballTrack.TrackEvents[i].Frame))
                {
                    eventDic[ballTrack.TrackEvents[i].Frame] = ballTrack.TrackEvents[i];
                }
                else
                {
                    eventDic.Add(ballTrack.TrackEvents[i].Frame, ballTrack.TrackEvents[i]);
                }
            }

            isMoving = true;
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.1f),
                GAction.ScaleTo(1.2f, 1.1f, 1.1f, 1.1f),
                GAction.CallFunc(() =>
                {
                    ball.RunAction(GAction.Show());
                    isUpdate = true;
                })
            ));
            textBall.text = $"{Ballinko.inst.ballNumPro}";
        }

        /// <summary>
        /// Timeout from OnBtnTab: if playback never started, it clears isMoving so another tab
        /// press is accepted.
        /// </summary>
        private void DelayForReset()
        {
            if (!isUpdate)
            {
                if (isMoving)
                {
                    isMoving = false;
                }
            }
        }

        /// <summary>
        /// One path frame per physics step, so playback speed follows the fixed timestep. frame is
        /// incremented after the call, so each path function sees 0 first.
        /// </summary>
        private void FixedUpdate()
        {
            if (isUpdate)
            {
                if (isUpdateBigPrize)
                {
                    MultipleBallPath(frame);
                }
                else
                {
                    SingleBallPath(frame);
                }
                frame++;
            }
        }

        /// <summary>
        /// Frame 0 snaps the ball to the first point. Each later frame places it halfway between
        /// the current and previous recorded points; with points (0,0) and (0,-10), frame 1 puts
        /// the ball at (0,-5). Events at the frame then fire, and once frame reaches the point
        /// count the run ends.
        /// </summary>
        private void SingleBallPath(int frame)
        {
            if (frame == 0)
            {
                ball.transform.localPosition = (Vector2)ballTrack.TrackPositions[frame];
            }
            if (frame > 0 && frame < ballTrack.TrackPositions.Count)
            {
                Vector2 pos = Vector2.Lerp(ballTrack.TrackPositions[frame], ballTrack.TrackPositions[frame - 1], 0.5f);
                ball.transform.localPosition = (Vector2)pos;
            }
            if (eventDic.ContainsKey(frame))
            {
                OnEvtHitWhiteBall(eventDic[frame]);
            }
            if (frame >= ballTrack.TrackPositions.Count)
            {
                // The sound tier comes from the landing bucket: endBucketPro 0 maps to tier 0,
                // which gives "activity_ballinkoheat_reward_high".
                Audio.PlayEffect(bucketMusicPre + bucketSuffix[bucketIdx[Ballinko.inst.endBucketPro]]);
                // This clears isUpdate at once, so the end branch runs only once.
                OnEvtBallMoveEnd();
            }
        }

        /// <summary>
        /// Moves every multi-ball clone on the same frame using the same halfway interpolation as
        /// SingleBallPath. Each clone fires its own event table and is deactivated when its own
        /// path ends. The last clone to finish calls MulBallAllMoveEnd and stops playback; the
        /// earlier ones call MulBalMoveEnd.
        /// </summary>
        private void MultipleBallPath(int frame)
        {
            for (int i = 0; i < evtBigPrize.Count; i++)
            {
                BallTrack bt = ballTracks[i];
                if (frame == 0)
                {
                    // The clones may start inactive, so each one is activated on its first drawn
                    // frame.
                    if (!balls[i].activeSelf)
                    {
                        balls[i].SetActive(true);
                    }
                    balls[i].transform.localPosition = (Vector2)bt.TrackPositions[frame];
                }

                if (frame > 0 && frame < bt.TrackPositions.Count)
                {
                    if (!balls[i].activeSelf)
                    {
                        balls[i].SetActive(true);
                    }
                    Vector2 pos = Vector2.Lerp(bt.TrackPositions[frame], bt.TrackPositions[frame - 1], 0.5f);

                    balls[i].transform.localPosition = (Vector2)pos;
                }

                if (evtBigPrize[i].ContainsKey(frame))
                {
                    OnEvtHitWhiteBall(evtBigPrize[i][frame]);
                }

                // Checked with == so each ball finishes exactly once while frame keeps rising for
                // the longer paths.
                if (frame == bt.TrackPositions.Count) //移动结束
                {
                    Audio.PlayEffect(bucketMusicPre + bucketSuffix[bucketIdx[Ballinko.inst.endBucketPro]]);
                    ballCount++;
                    balls[i].SetActive(false);
                    if (ballCount >= evtBigPrize.Count)
                    {
                        MulBallAllMoveEnd(i);
                        isUpdateBigPrize = false;
                        isUpdate = false;
                    }
                    else
                    {
                        MulBalMoveEnd(i);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the actions running on this object, then scales it up. It plays the finish
        /// animation on layer 2, builds the multi-ball data and schedules DelayForLock 3 seconds
        /// later. After that it scales back, highlights the start buttons and hides the single
        /// ball. One second later it starts multi-ball playback from frame 0 and clears isBigPrize.
        /// </summary>
        private void ShowBigPrizeTrasition()
        {
            gameObject.StopAllActions();
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.1f),
                GAction.ScaleTo(1f, 1.5f, 1.5f, 1.5f),
                GAction.CallFunc(() =>
                {
                    center.PlayBallEffect("a_ballinko_heat_sp03_finish", 2);
                    ParseBigPrizeData();
                    Invoke("DelayForLock", 3f);
                }),
                GAction.DelayTime(2f),
                GAction.ScaleTo(1f, 1.1f, 1.1f, 1.1f),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(ShowBigPrize),
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    isUpdate = true;
                    isUpdateBigPrize = true;
                    frame = 0;
                    ballCount = 0;
                    isBigPrize = false;
                })));
        }

        /// <summary>
        /// For each byte path in ballCPath it parses a track, clones ball under this transform and
        /// builds a frame-keyed event table, keeping later duplicates as in eventDic. When
        /// ballCPath is null, it resets the phase state, hides the ball and throws.
        /// </summary>
        private void ParseBigPrizeData()
        {
            evtBigPrize.Clear();
            ballTracks.Clear();
            balls.Clear();
            if (Ballinko.inst.ballCPath == null)
            {
                isUpdateBigPrize = false;
                frame = 0;
                ballCount = 0;
                isBigPrize = false;
                ball.RunAction(GAction.Hide());
                throw new Exception("Ballinko.inst.ballCPath is Null!");
            }
            for (int i = 0; i < Ballinko.inst.ballCPath.Count; i++)
            {
                byte[] path = Ballinko.inst.ballCPath[i];
                BallTrack bt = new BallTrack();
                ballTracks.Add(bt);
                bt.Parse(path);
                var ballCopy = Instantiate(ball, transform);
                balls.Add(ballCopy);

                Dictionary<int, CollisionEvent> eDic = new Dictionary<int, CollisionEvent>();
                for (int j = 0; j < bt.TrackEvents.Count; j++)
                {
                    if (eDic.ContainsKey(bt.TrackEvents[j].Frame))
                    {
                        eDic[bt.TrackEvents[j].Frame] = bt.TrackEvents[j];
                    }
                    else
                    {
                        eDic.Add(bt.TrackEvents[j].Frame, bt.TrackEvents[j]);
                    }
                }
                evtBigPrize.Add(eDic);
            }
        }

        /// <summary>
        /// Each entry of ballCStart must be a valid index into ballinkoButtons.
        /// </summary>
        private void ShowBigPrize()
        {
            for (int i = 0; i < Ballinko.inst.ballCStart.Count; i++)
            {
                int idx = Ballinko.inst.ballCStart[i];
                ballinkoButtons[idx].PlayEffectSelect();
            }
            ball.RunAction(GAction.Hide());
        }

        /// <summary>
        /// A white peg spawns a hit effect on ballTransforms[BallIndex], which is destroyed after 3
        /// seconds. A reward peg raises its counter: below the maximum it updates the display, at
        /// exactly the maximum it also plays the full animation, and above it only the sound and
        /// the counter change. Each count is written back to Ballinko.inst.lastAHit, lastBHit or
        /// lastCHit.
        /// </summary>
        private void OnEvtHitWhiteBall(CollisionEvent info)
        {
            switch (info.BallType)
            {
                case EFixedBallType.White:
                    Audio.PlayEffect("activity_ballinkoheat_bounce_se");
                    GameObject o = Asset.LoadPrefab(ballTransforms[info.BallIndex], "ui_ballinko_heat", "ui_danzhu_hit");
                    GameObject.Destroy(o, 3f);
                    break;
                case EFixedBallType.RewardA:
                    Audio.PlayEffect("activity_ballinkoheat_bounce_se");
                    ball1Hit++;
                    if (ball1Hit < maxBall1)
                    {
                        ballinkoBall1.ShowPro(ball1Hit);
                        Audio.PlayEffect("activity_ballinkoheat_bounce_side");
                    }
                    if (ball1Hit == maxBall1)
                    {
                        ballinkoBall1.ShowPro(ball1Hit);
                        Audio.PlayEffect("activity_ballinkoheat_bounce_side");
                        center.PlayBallEffect("a_ballinko_heat_sp01");
                    }
                    Ballinko.inst.lastAHit = ball1Hit;
                    break;
                case EFixedBallType.RewardB:
                    Audio.PlayEffect("activity_ballinkoheat_bounce_se");
                    ball2Hit++;
                    if (ball2Hit < maxBall2)
                    {
                        ballinkoBall2.ShowPro(ball2Hit);
                        Audio.PlayEffect("activity_ballinkoheat_bounce_side");
                    }
                    if (ball2Hit == maxBall2)
                    {
                        center.PlayBallEffect("a_ballinko_heat_sp02", 1);
                        ballinkoBall2.ShowPro(ball2Hit);
                        Audio.PlayEffect("activity_ballinkoheat_bounce_side");
                    }
                    Ballinko.inst.lastBHit = ball2Hit;
                    break;
                case EFixedBallType.RewardC:
                    Audio.PlayEffect("activity_ballinkoheat_bounce_middle");
                    ball3Hit++;
                    if (ball3Hit < maxBall3)
                    {
                        ballinkoBall3.ShowPro(ball3Hit);
                        center.PlayBallEffect("a_ballinko_heat_sp03", 2);
                    }
                    // With maxBall3 at 8, the hit that takes ball3Hit from 7 to 8 sets isBigPrize;
                    // a ninth hit only updates lastCHit.
                    if (ball3Hit == maxBall3)
                    {
                        isBigPrize = true;
                        ballinkoBall3.ShowPro(ball3Hit);
                        center.PlayBallEffect("a_ballinko_heat_sp03", 2);
                    }
                    Ballinko.inst.lastCHit = ball3Hit;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs 3 seconds after the multi-ball data is built and plays the layer-2 state that
        /// ShowBallEffect uses for a full third counter.
        /// </summary>
        private void DelayForLock()
        {
            center.PlayBallEffect("a_ballinko_heat_sp03_1", 2);
        }

        /// <summary>
        /// Stops playback, hides the ball, resets the buttons and shows the bucket effect, then
        /// rolls the gold from lastChipNum up by rewardChipPro. One second later lastChipNum takes
        /// the same sum, and the run either enters the big prize transition with isMoving still
        /// set, shows the reward screen when no balls remain, or frees the board for another press.
        /// </summary>
        private void OnEvtBallMoveEnd()
        {
            isUpdate = false;
            ball.RunAction(GAction.Hide());
            gameObject.RunAction(GAction.Sequence(
                GAction.CallFunc(SetButtonDefault),
                GAction.CallFunc(ShowWinEffect),
                GAction.ScaleTo(1f, 1f, 1f, 1f),
                GAction.CallFunc(() =>
                {
                    RollNumber(0.2f, textGold, lastChipNum, lastChipNum + Ballinko.inst.rewardChipPro, 20);
                }),
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    lastChipNum += Ballinko.inst.rewardChipPro;
                    //切换到大奖
                    if (isBigPrize)
                    {
                        ShowBigPrizeTrasition();
                        return;
                    }
                    if (Ballinko.inst.ballNumPro == 0)
                    {
                        ShowReward();
                    }
                    else
                    {
                        isMoving = false;
                        arrow.SetActive(true);
                    }
                })));
        }

        /// <summary>
        /// Spawns the tier effect on the bucket at ballCEnd[idx]; ballCEnd is indexed in step with
        /// ballCPath.
        /// </summary>
        private void MulBalMoveEnd(int idx)
        {
            balls[idx].RunAction(GAction.Sequence(
            GAction.CallFunc(() =>
            {
                GameObject o = Asset.LoadPrefab(buckets[Ballinko.inst.ballCEnd[idx]].transform, "ui_ballinko_heat", bucketEffPre + bucketSuffix[bucketIdx[Ballinko.inst.ballCEnd[idx]]]);
                GameObject.Destroy(o, 3f);
            })));
        }

        /// <summary>
        /// Both branches reset the buttons, show the effect for the last ball's bucket and roll the
        /// gold to the full chipNumPro total rather than adding a reward, then sync lastChipNum.
        /// With no balls left, the reward event fires one second later, before the board is freed.
        /// </summary>
        private void MulBallAllMoveEnd(int idx)
        {
            if (Ballinko.inst.ballNumPro == 0)
            {
                isUpdate = false;
                gameObject.RunAction(GAction.Sequence(
                    GAction.CallFunc(SetButtonDefault),
                    GAction.CallFunc(() =>
                    {
                        GameObject o = Asset.LoadPrefab(buckets[Ballinko.inst.ballCEnd[idx]].transform, "ui_ballinko_heat", bucketEffPre + bucketSuffix[bucketIdx[Ballinko.inst.ballCEnd[idx]]]);
                        GameObject.Destroy(o, 3f);
                    }),
                    GAction.ScaleTo(1f, 1f, 1f, 1f),
                    GAction.DelayTime(0.5f),
                    GAction.CallFunc(() =>
                    {
                        RollNumber(0.2f, textGold, lastChipNum, Ballinko.inst.chipNumPro, 20);
                        lastChipNum = Ballinko.inst.chipNumPro;
                    }),
                    GAction.DelayTime(1f),
                    GAction.CallFunc(() =>
                    {
                        EventCenter.Trigger("evt_ballinko_show_reward");
                        isMoving = false;
                        arrow.SetActive(true);
                    })));
            }
            else
            {
                isUpdate = false;
                gameObject.RunAction(GAction.Sequence(
                    GAction.CallFunc(SetButtonDefault),
                    GAction.CallFunc(() =>
                    {
                        GameObject o = Asset.LoadPrefab(buckets[Ballinko.inst.ballCEnd[idx]].transform, "ui_ballinko_heat", bucketEffPre + bucketSuffix[bucketIdx[Ballinko.inst.ballCEnd[idx]]]);
                        GameObject.Destroy(o, 3f);
                    }),
                    GAction.ScaleTo(1f, 1f, 1f, 1f),
                    GAction.DelayTime(0.5f),
                    GAction.CallFunc(() =>
                    {
                        RollNumber(0.2f, textGold, lastChipNum, Ballinko.inst.chipNumPro, 20);
                        lastChipNum = Ballinko.inst.chipNumPro;
                        isMoving = false;
                        arrow.SetActive(true);
                    })));
            }
        }

        private void SetButtonDefault()
        {
            for (int i = 0; i < ballinkoButtons.Length; i++)
            {
                ballinkoButtons[i].SetDefault();
            }
        }

        /// <summary>
        /// Spawns the tier effect under the endBucketPro bucket, with the effect name taken from
        /// the tier of Ballinko.inst.endBucket; it is removed after 3 seconds.
        /// </summary>
        private void ShowWinEffect()
        {
            GameObject o = Asset.LoadPrefab(buckets[Ballinko.inst.endBucketPro].transform, "ui_ballinko_heat", bucketEffPre + bucketSuffix[bucketIdx[Ballinko.inst.endBucket]]);
            GameObject.Destroy(o, 3f);
        }

        /// <summary>
        /// Rolls to chipNumPro without updating lastChipNum.
        /// </summary>
        private void ShowNumRoll()
        {
            RollNumber(0.2f, textGold, lastChipNum, Ballinko.inst.chipNumPro, 20);
        }

        /// <summary>
        /// The format is chosen from the final value: if AbbrWan(dest) has a decimal point,
        /// intermediate steps use AbbrWanStatic with that decimal count, otherwise AbbrWanInt. For
        /// a roll from 0 to 1,000 with times 20, diff is 50 by integer division and numArr holds 50
        /// to 950 plus 1,000. The 19 repeats show 50 to 950 over 19/15 seconds after the 0.2-second
        /// delay, and the last callback writes AbbrWan(dest).
        /// </summary>
        private void RollNumber(float delay, Text fnt, long from, long dest, uint times)
        {
            string str = AbbrWan(dest);
            int decLength = 0;
            bool isFixedLength = str.Contains(".");
            if (isFixedLength)
            {
                decLength = str.Split(new char[] { '.' })[1].Length;
            }
            long diff = (dest - from) / times;

            List<long> numArr = new List<long>();
            for (long i = 0; i < times - 1; i++)
            {
                from += diff;
                numArr.Add(from);
            }

            numArr.Add(dest);
            int index = 0;
            // A new roll replaces any unfinished one on the same label.
            fnt.gameObject.StopAllActions();
            fnt.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("activity_ballinkoheat_coin_countdown");
                }),
                GAction.Repeat(
                    GAction.Sequence(
                        GAction.DelayTime((1f / 15f)),
                        GAction.CallFunc(() =>
                        {
                            if (isFixedLength)
                            {
                                if (index < numArr.Count)
                                    fnt.text = AbbrWanStatic(numArr[index], decLength);
                            }
                            else
                            {
                                if (index < numArr.Count)
                                    fnt.text = AbbrWanInt(numArr[index]);
                            }
                            index++;
                        })), times - 1),
                GAction.CallFunc(() =>
                {
                    fnt.text = AbbrWan(dest);
                })));
        }

        /// <summary>
        /// Frees the board and signals that the reward screen should open.
        /// </summary>
        private void ShowReward()
        {
            isMoving = false;
            arrow.SetActive(true);
            EventCenter.Trigger("evt_ballinko_show_reward");
        }

        /// <summary>
        /// Destroys this view's GameObject.
        /// </summary>
        private void OnEvtBallinkoEnd(params object[] arr)
        {
            GameObject.Destroy(gameObject);
        }

        public void OnBtnClose()
        {
            GameObject.Destroy(gameObject);
        }

        /// <summary>
        /// The label always gets the count. Item 101 uses the gold icon, 102 the diamond icon, and
        /// other items use the Config icon if the item exists; otherwise the sprite stays as it
        /// was.
        /// </summary>
        private void SetReward(Image image, MsgCommonItem reward, Text lab)
        {
            lab.text = reward.itemCount.ToString();
            if (reward.itemId == 101)
            {
                image.sprite = Asset.LoadSprite("atlas_icon", "icon_gold4");
            }
            else if (reward.itemId == 102)
            {
                image.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
            }
            else if (Config.GetItem(reward.itemId) != null)
            {
                image.sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(reward.itemId));
            }
        }
    }
}
