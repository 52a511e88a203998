/*
 * Drives one screen of a ball-drop game. A tap on a plan button sends a network request, and the
 * "evt_ballinko_start" event later delivers the path. FixedUpdate then replays the decoded track
 * frame by frame, spawning hit effects on collision frames. At the end it plays the landing
 * bucket's effect and sound and rolls the chip counter. Two flags coordinate this: isMoving blocks
 * new taps from request until the result sequence ends (or until a 5-second timeout if playback
 * never starts), and isUpdate gates playback. Start fills bucket visuals and labels from
 * Ballinko.inst, and OnEnable/OnDisable subscribe and unsubscribe the start event.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoNormal : MonoBehaviour
    {
        // 记录数据
        private BallTrack ballTrack;
        private byte[] dataPos;

        // 持续时间
        private float durationTime = 0;
        // 当前帧
        private int frame = 0;
        // 固定的Timestep
        public float fixedTime = 0.02f;

        // 碰撞事件
        private Dictionary<int, CollisionEvent> eventDic;

        // 每个索引对应的类型
        private List<int> bucketIdx = new List<int>() { 0, 2, 1, 2, 1, 2, 1, 2, 1, 2, 0 };

        // 命中白色小球的特效
        // ui_danzhu_hit

        // 每个类型对应的果实获取的特效
        // ui_danzhu_select_high
        // ui_danzhu_select_mid
        // ui_danzhu_select_low
        private string bucketEffPre = "ui_danzhu_select_";

        // 每个类型对应的获取的音效
        // activity_ballinkoheat_reward_high
        // activity_ballinkoheat_reward_mid
        // activity_ballinkoheat_reward_low
        private string bucketMusicPre = "activity_ballinkoheat_reward_";

        // 奖励图像的后缀
        // high mid low
        private Dictionary<int, string> bucketSuffix = new Dictionary<int, string>() { { 0, "high" }, { 1, "mid" }, { 2, "low" } };

        // 奖励图像的Image后缀
        // "red_yellow"
        // "red"
        // "red_purple"
        private Dictionary<int, string> bucketImgSuffix = new Dictionary<int, string>() { { 0, "red_yellow" }, { 1, "red" }, { 2, "red_purple" } };

        // 标识是否是在运动
        private bool isMoving = false;
        // 控制是否刷新
        private bool isUpdate = false;

        // 当变化前的数据
        private long lastChipNum = 0;

        // 小球本身
        public GameObject ball;
        // 方案按钮
        public BallinkoButton[] ballinkoButtons;
        // 白色小球的父节点
        public Transform[] lines;
        // 白色小球list
        public List<Transform> ballTransforms;
        // 奖励格子
        public GameObject[] buckets;
        // 当前筹码数量
        public Text textGold;
        // 当前小球数量
        public Text textBall;

        // 奖励格子的数值
        public TextMeshProUGUI[] bucketTexts;

        // Start is called before the first frame update
        public void Start()
        {
            // 游戏开始,创建运动的轨迹
            ballTrack = new BallTrack();
            // 赋值小球
            ballTransforms = new List<Transform>();
            // Collects every child of each line transform in order, so a CollisionEvent.BallIndex
            // addresses pegs numbered line by line; OnEvtBallinkoStart rebuilds the same list.
            for (int i = 0; i < lines.Length; i++)
            {
                Transform tf = lines[i];
                for (int j = 0; j < tf.childCount; j++)
                {
                    ballTransforms.Add(tf.GetChild(j));
                }
            }
            // 图片Text赋值
            for (int i = 0; i < bucketTexts.Length; i++)
            {
                // Labels are read from Ballinko.inst.buckets by the same index, so that array must
                // have at least as many entries as bucketTexts.
                bucketTexts[i].text = AbbrWanADDN(Ballinko.inst.buckets[i]);
            }
            // 加载资源
            for (int i = 0; i < bucketIdx.Count; i++)
            {
                // bucketIdx maps each of the 11 slots to a tier key used by both suffix tables;
                // for example slots 0 and 10 get key 0, giving prefab "ui_bottom_common_high" and
                // sprite "ballinko_heat_red_yellow". The buckets array needs at least 11 entries.
                var type = bucketIdx[i];
                Asset.LoadPrefab(buckets[i].transform, "ui_ballinko_heat", "ui_bottom_common_" + bucketSuffix[type]);
                buckets[i].GetComponent<Image>().sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_" + bucketImgSuffix[type]);
            }
            textBall.text = string.Format("{0}", Ballinko.inst.ballNum);
            textGold.text = AbbrWan(Ballinko.inst.chipNum);
            // 赋值
            lastChipNum = Ballinko.inst.chipNum;
            Audio.PlayEffect("activity_free_coin_effect");
            Audio.PlayEffect("activity_ballinkoheatt_inter");
        }

        #region Ball逻辑
        // 获得中文的计数
        public string AbbrWan(long n)
        {
            // Values below 10000 print unchanged; larger ones are divided by 10000 and inserted
            // into the "string_XXXwan" config format, with each "|" turned into a line break, so
            // 25000 passes f = 2.5 to that format.
            if (n < 10000)
            {
                return n.ToString();
            }
            else
            {
                float f = ((float)n / (float)10000);
                return string.Format(Config.Str("string_XXXwan"), f).Replace("|", "\n");
            }
        }
        /// <summary>
        /// Same body as AbbrWan; used for the bucket labels.
        /// </summary>
        public string AbbrWanADDN(long n)
        {
            if (n < 10000)
            {
                return n.ToString();
            }
            else
            {
                float f = ((float)n / (float)10000);
                return string.Format(Config.Str("string_XXXwan"), f).Replace("|", "\n");
            }
        }

        public void OnBtnTab(int idx)
        {
            Audio.PlayEffect("common_click");
            // While a drop is in flight, further taps only play the click sound.
            if (isMoving)
            {
                return;
            }
            // 发起一次请求
            isMoving = true;
            // 清空现有的数据
            frame = 0;
            // 保证某些情况下停止的预期性，超时5s则会进行重置
            Invoke("DelayForReset", 5f);
            // 赋值
            lastChipNum = Ballinko.inst.chipNum;
            // The result arrives later through the "evt_ballinko_start" event; lastChipNum was
            // captured just before so the roll starts from the pre-request count.
            NetSender.SendBallInkoHeat(idx);
        }

        /// <summary>
        /// Timeout handler: if playback has not begun, it re-enables taps; once isUpdate is set it
        /// leaves isMoving alone.
        /// </summary>
        private void DelayForReset()
        {
            if (isUpdate)
            {
                // 已经开始运动
                return;
            }
            if (isMoving)
            {
                isMoving = false;
            }
        }

        /// <summary>
        /// Once isUpdate is on, each physics step advances one track frame; frame indexes both
        /// TrackPositions and eventDic.
        /// </summary>
        private void FixedUpdate()
        {
            if (isUpdate)
            {
                // 累计持续时间
                durationTime += Time.deltaTime;
                if (frame == 0)
                {
                    // The first frame snaps the ball to the recorded start position.
                    ball.transform.localPosition = (Vector2)ballTrack.TrackPositions[frame];
                }
                // Later frames use the midpoint of the current and previous positions, e.g. (0,10)
                // and (0,20) give (0,15).
                if (frame > 0 && frame < ballTrack.TrackPositions.Count)
                {
                    // 执行插值
                    Vector2 pos = Vector2.Lerp(ballTrack.TrackPositions[frame], ballTrack.TrackPositions[frame - 1], 0.5f);
                    ball.transform.localPosition = (Vector2)pos;
                }
                // eventDic holds at most one event per frame, so each frame triggers at most one
                // bounce sound and hit effect.
                if (eventDic.ContainsKey(frame))
                {
                    // 播放音效
                    Audio.PlayEffect("activity_ballinkoheat_bounce_se");
                    OnEvtHitWhiteBall(eventDic[frame]);
                }

                // Once frame passes the last position, the end bucket's tier sound plays;
                // OnEvtBallMoveEnd clears isUpdate so this branch runs once.
                if (frame >= ballTrack.TrackPositions.Count)
                {
                    // 播放奖励音效
                    Audio.PlayEffect(bucketMusicPre + bucketSuffix[bucketIdx[Ballinko.inst.endBucket]]);
                    OnEvtBallMoveEnd();
                }
                frame++;
            }
        }

        // 小球碰撞白色小球的事件
        private void OnEvtHitWhiteBall(CollisionEvent info)
        {
            // The hit effect is parented to the peg addressed by BallIndex and destroyed after 3
            // seconds.
            var obj = Asset.LoadPrefab(ballTransforms[info.BallIndex], "ui_ballinko_heat", "ui_danzhu_hit");
            GameObject.Destroy(obj, 3);
        }

        // 小球移动完成的事件
        private void OnEvtBallMoveEnd()
        {
            isUpdate = false;

            // Steps run in order: reset buttons, bucket effect, the ScaleTo step, then the chip
            // roll, followed by a one-second wait before deciding the next state.
            gameObject.RunAction(GAction.Sequence(
                GAction.CallFunc(SetButtonDefault),
                GAction.CallFunc(ShowWinEffect),
                GAction.ScaleTo(1f, 1f, 1f, 1f),
                GAction.CallFunc(ShowNumRoll),
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    // With no balls left, ShowReward releases isMoving and raises the reward
                    // event; otherwise taps are simply enabled again.
                    if (Ballinko.inst.ballNum == 0)
                    {
                        ShowReward();
                    }
                    else
                    {
                        isMoving = false;
                    }
                })));
            // The ball stays hidden until the next result shows it.
            ball.RunAction(GAction.Hide());
        }

        // 收起半透明的
        private void SetButtonDefault()
        {
            for (int i = 0; i < ballinkoButtons.Length; i++)
            {
                ballinkoButtons[i].SetDefault();
            }
        }

        // 获得果实的特效
        private void ShowWinEffect()
        {
            // Uses the same tier suffix as the reward sound, so effect and sound always match the
            // landing bucket.
            var obj = Asset.LoadPrefab(buckets[Ballinko.inst.endBucket].transform, "ui_ballinko_heat", bucketEffPre + bucketSuffix[bucketIdx[Ballinko.inst.endBucket]]);
            GameObject.Destroy(obj, 3);
        }

        // 金币数的跳动
        private void ShowNumRoll()
        {
            // Rolls from the chip count captured at tap time to the current count in 20 steps
            // after a 0.2 s delay.
            RollNumber(0.2f, textGold, lastChipNum, Ballinko.inst.chipNum, 20);
        }

        // 数字滚动滚动播放
        private void RollNumber(float delay, Text fnt, long from, long dest, uint times)
        {
            // Integer step with the remainder dropped. For example, 100 to 355 with 20 steps gives
            // offset 12, intermediate values 112 through 328, and a final entry of exactly 355.
            long offset = (dest - from) / times;
            List<long> numArr = new List<long>();
            // Adds times-1 intermediate values, and the final dest makes exactly times entries,
            // matching the Repeat count so count stays in range.
            for (int i = 0; i < times - 1; i++)
            {
                from += offset;
                numArr.Add(from);
            }
            numArr.Add(dest);
            // Captured by the closure below and advanced once per repeat.
            int count = 0;

            fnt.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("activity_ballinkoheat_coin_countdown");
                }),
                GAction.Repeat(GAction.Sequence(
                    GAction.DelayTime(1f / 15f),
                    GAction.CallFunc(() =>
                    {
                        // One value every 1/15 s, so 20 steps take about 1.33 s; this uses
                        // Utils.AbbrWan rather than this class's method.
                        fnt.text = Utils.AbbrWan(numArr[count]);
                        count++;
                    }))
            , times)));
        }

        // 显示抽奖界面
        private void ShowReward()
        {
            // Released before the event so the reward view opens with taps enabled.
            isMoving = false;
            EventCenter.Trigger("evt_ballinko_show_reward");
        }
        #endregion

        #region net
        // 得到数据
        private void OnEvtBallinkoStart(params object[] arr)
        {
            // arr[0] must be a MsgBallinkoReward, or the cast throws.
            MsgBallinkoReward msg = (MsgBallinkoReward)arr[0];
            // 确保方案查看是正确的
            for (int i = 0; i < ballinkoButtons.Length; i++)
            {
                // The button at beginBucket flashes; every other button shows its number.
                if (i == Ballinko.inst.beginBucket)
                {
                    // 播放闪光效果
                    ballinkoButtons[i].PlayEffectSelect();
                }
                else
                {
                    // 显示数字
                    ballinkoButtons[i].PlayEffectShowNum();
                }
            }
            // 解析路径
            ballTrack.Parse(msg.path);
            // 赋值小球
            ballTransforms = new List<Transform>();
            for (int i = 0; i < lines.Length; i++)
            {
                Transform tf = lines[i];
                for (int j = 0; j < tf.childCount; j++)
                {
                    ballTransforms.Add(tf.GetChild(j));
                }
            }
            // 特殊标记
            eventDic = new Dictionary<int, CollisionEvent>();
            // If two events share a frame, the later one replaces the earlier.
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

            // Set again here so taps stay blocked during playback even if the timeout already
            // cleared the flag.
            isMoving = true;
            durationTime = 0;
            // After 0.1 s and a ScaleTo, the ball is shown and isUpdate starts playback; frame was
            // reset in OnBtnTab, not here.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.1f),
                GAction.ScaleTo(1.2f, 1.1f, 1.1f, 1.1f),
                GAction.CallFunc(() =>
                {
                    ball.RunAction(GAction.Show());
                    isUpdate = true;
                })
                ));

            // The ball count label updates when the result arrives, before playback finishes.
            textBall.text = string.Format("{0}", Ballinko.inst.ballNum);
        }
        #endregion

        private void OnEnable()
        {
            // The start event is handled only while the component is enabled.
            EventCenter.Listen("evt_ballinko_start", OnEvtBallinkoStart);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_ballinko_start", OnEvtBallinkoStart);
            // Stops the coin effect sound started in Start.
            Audio.StopEffect("activity_free_coin_effect");
        }

        public void OnBtnClose()
        {
            // Destroying the object also runs OnDisable, which removes the listener.
            Destroy(gameObject);
        }
    }
}
