/*
 * Drives a boss panel's round-gain display with two separate per-frame jobs. StartRolling waits
 * 1.2 seconds, then shows the panel and lets DealScoreText lerp the label from the previous total
 * to the new gain over rollingTime. At the end it pops the label and stores that total as the
 * start of the next roll. In parallel, event handlers put single gold amounts into a queue, each
 * after a 1.2 second delay. DealAscendText takes one entry every 0.1 seconds and shows it as a
 * rising "+n" clone of flashTextGo under root. Listeners exist only while the object is enabled,
 * so events sent while it is disabled are not received.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class GameEffectBossPanelRoundGain : MonoBehaviour 
    {
        private float floatNumberTime = 1.5f;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public long gain = 0;
        private long preGain = 0;
        private float scoreTimer = 0f;
        private bool isRolling = false;

        public TextMesh text;
        public GameObject backgroundPanel;
        public GameObject flashTextGo;
        public Transform root;
        public int bossId;

        private Queue<int> ascendNumbers = new Queue<int>();
        private float ascendTimer = 0;

        void OnEnable()
        {
            EventCenter.Listen ("inner_skill_explode_fish", OnCatchFish);
            EventCenter.Listen ("fake_gold", OnFakeGold);
            EventCenter.Listen ("boss_awake", OnEventBossAwake);
        }

        void OnDisable()
        {
            EventCenter.Ignore ("inner_skill_explode_fish", OnCatchFish);
            EventCenter.Ignore ("fake_gold", OnFakeGold);
            EventCenter.Ignore ("boss_awake", OnEventBossAwake);
        }

        private void Start () {}

        private void OnCatchFish(params object[] arr)
        {
            // The boss id is read from index 8 and the gold from index 4 of the event arguments,
            // and amounts for any other boss are ignored. Both casts need boxed ints at those
            // positions.
            int bid = (int)arr[8];  
            if (bid != bossId) {
                return;
            }
            int gold = (int)arr [4];
            EnqueueNumber (gold);
        }

        private void OnFakeGold(params object[] arr)
        {
            int gold = (int)arr[0];
            EnqueueNumber (gold);
        }

        private void OnEventBossAwake (params object[] arr) {
            int bossId = (int)arr[0];
        }

        /// <summary>
        /// Each amount waits 1.2 seconds before it enters the queue, the same delay StartRolling
        /// waits before showing the panel.
        /// </summary>
        private void EnqueueNumber(int gold)
        {
            gameObject.RunAction (GAction.Sequence(
                GAction.DelayTime (1.2f),
                GAction.CallFunc(()=>{
                    ascendNumbers.Enqueue (gold);
                })
            )); 
        }

        private void FishTextFlash(int gain) {
            GameObject clone = GameObject.Instantiate (flashTextGo, root);
            TextMesh txt = clone.GetComponent<TextMesh> ();
            txt.text = "+" + gain;
            // A clone starts at scale zero, pops to 1.2 and then 0.8 while rising 32 units. Its
            // fade-out starts 0.5 seconds in and runs in parallel with that.
            clone.transform.localScale = new Vector2 (0, 0);
            clone.transform.SetAsLastSibling ();
            clone.RunAction (
                GAction.Spawn(
                    GAction.Sequence(
                        GAction.Show(),
                        GAction.ScaleTo(0.15f,1.2f,1.2f, 1f),
                        GAction.Spawn(
                            GAction.ScaleTo(0.1f,0.8f,0.8f,1f),
                            GAction.MoveBy(0.6f,new Vector2(0f, 32f))
                        ),
                        GAction.RemoveSelf()
                    ),
                    GAction.Sequence(
                        GAction.DelayTime(0.5f),
                        GAction.BlendTo(0.25f, 0f)
                    )
                )
            );
        }

        private void DealAscendText() {
            if (ascendNumbers.Count == 0) {
                return;
            }
            // The timer runs only while entries are waiting and resets after each dequeue. A burst
            // of amounts is therefore shown at most one per frame, at least 0.1 seconds apart.
            ascendTimer += Time.deltaTime;
            if (ascendTimer > 0.1f) {
                ascendTimer = 0;
                int cur_num = ascendNumbers.Dequeue ();
                FishTextFlash (cur_num);
            }
        }

        private void DealScoreText()
        {
            if(!isRolling)
                return;

            // The end check comes before the increment, so the frame after scoreTimer reaches
            // floatNumberTime writes the exact gain. preGain then takes that value, so the next
            // StartRolling counts up from this total.
            if(scoreTimer >= floatNumberTime)
            {
                text.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();
                isRolling = false;
                preGain = gain;
                scoreTimer = 0f;
                return;
            } 

            scoreTimer += Time.deltaTime;
            var alpha = scoreTimer / floatNumberTime;
            // The values in between go through a float lerp, and only the final frame shows gain
            // exactly.
            int value = (int)Mathf.Lerp(preGain,gain,alpha);

            text.text = Utils.GetGainNumberString(value);
        }

        private void Update()
        {
            DealScoreText();
            DealAscendText ();
        }

        /// <summary>
        /// 开始飘字
        /// </summary>
        /// <param name="gain">Gain.</param>
        /// <param name="rollingTime">Rolling time.</param>
        public void StartRolling(long gain, float rollingTime)
        {
            // gain is set at once, but rolling starts only after 1.2 seconds. A call made during a
            // roll changes the target partway through, while preGain stays as the starting point.
            this.gain = gain;
            floatNumberTime = rollingTime;
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(1.2f),
                    GAction.CallFunc(()=>{
                        backgroundPanel.SetActive (true);
                        text.gameObject.SetActive (true);
                        isRolling = true;
                    })
                )
            );
        }

        public void _NumberTextRollingEnd()
        {
            text.gameObject.RunAction (
                GAction.Sequence(
                    GAction.ScaleBy(0, 2, 2 ,1),
                    GAction.ScaleBy(1f, 0.5f, 0.5f, 1)
                )
            );
        }
    }
}
