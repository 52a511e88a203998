/*
 * Shows a wheel-style reward popup near a seat, revealing a fish's gold prize either directly or
 * by rolling the number up through one or two higher score tiers. Start places the popup, works
 * out the tier count `multiple` from `gold` and the weapon's multiplier, and then picks the
 * single, double or triple sequence. In the multi-tier sequences, timed callbacks set `isRolling`,
 * and Update then interpolates the shown number between adjacent `scores` entries. Each path
 * raises the add-property event with `evtId` and then removes the object. If the owning seat's
 * player leaves, the popup is destroyed early.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectTurntable : MonoBehaviour
    {
        public Vector2 pt;
        public int fishType;
        public int seatId;
        public int gold;
        public int fishId;
        public int fishResId;
        public int evtId;
        public Text numberText;
        public Text nameText;
        public Animator ani;
        public int[] scoresConfig;
        public int[] scores;

        /// <summary>
        /// Update reads and clears this flag; the timed callbacks in DoubleGain and TripleGain set
        /// it to start each roll.
        /// </summary>
        bool isRolling = false;
        /// <summary>
        /// Index of the current roll: it interpolates from scores[step] to scores[step + 1].
        /// </summary>
        int step = 0;
        float timer = 0;
        /// <summary>
        /// Seconds per roll; it is shorter than the 3.5s and 4s gaps that follow each roll, so a
        /// roll ends before the next action.
        /// </summary>
        float floatNumberTime = 1.85f;
        uint multiple = 0;
        public int weaponId;
        public int weaponMultiple = 1;
        /// <summary>
        /// Rounding unit for rolled numbers; InitEffect sets it.
        /// </summary>
        int tailLenth = 1;

        void OnEnable()
        {
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        void OnDisable()
        {
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        void OnEventPlayerLeave(params object[] arr)
        {
            // Index 1 of the event arguments carries the seat id of the player who left.
            int seatId = (int)arr[1];
            if (seatId != this.seatId)
            {
                return;
            }
            Destroy(gameObject);
        }

        void Start()
        {
            // InitData must run before the branch below, because it computes `multiple`. A
            // `multiple` of 0 or above 2 falls to TripleGain.
            InitEffect();
            InitData();
            InitNameText();
            if (multiple == 1)
            {
                SingleeGain();
            }
            else if (multiple == 2)
            {
                DoubleGain();
            }
            else
            {
                TripleGain();
            }
        }

        void InitEffect()
        {
            int region = Position.GetRelativeSeat(this.seatId);
            // Relative seats 1 and 2 push the popup 150 units up; the others push it 150 units
            // down.
            int i = region <= 2 ? 1 : -1;
            pt.y += i*150;
            transform.localPosition = pt;
            int len = gold.ToString().Length;
            if (len > 6)
            {
                // For gold 12,345,678 (8 digits), tailLenth = 10^4 = 10000, so rolled values show
                // as multiples of 10000.
                tailLenth = (int)Mathf.Pow(10, len - 4);
            }
            else
            {
                tailLenth = 1;
            }
        }

        void InitNameText()
        {
            string name = Config.Str(Config.GetFish(fishResId).fishName);
            if (fishResId == 1601)
            {
                name = Config.Str("string_shenshoujiangli");
            }
            nameText.text = name;
        }

        void InitData()
        {
            //初始化
            scores = new int[scoresConfig.Length];

            //武器的真实倍数
            if (weaponId == 0)
            {
                weaponMultiple = Config.GetWeapon(Me.weaponId).multiple;
            }
            else
            {
                weaponMultiple = Config.GetWeapon(weaponId).multiple;
            }

            // Undoes the 0.9 payout factor and the weapon multiplier to get a base rate. Example:
            // gold 1350 with weapon multiple 10 gives about 1500 / 10 = 150. With config
            // {50,100,200}, that yields scores {500,1000,2000} and multiple 2.
            int goldRate = (int)((float)gold / 0.9f) / weaponMultiple;
            for (uint i = 0; i < scores.Length; i++)
            {
                if (multiple >= scores.Length)
                {
                    break;
                }
                scores[i] = weaponMultiple * scoresConfig[i];
                if (goldRate >= scoresConfig[i])
                {
                    // `multiple` counts how many config thresholds the base rate reaches.
                    multiple += 1;
                }
            }
        }

        void SingleeGain()
        {
            numberText.text = Utils.GetGainNumberString(gold);
            ani.Play("ui_turntable_anim");
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3),
                GAction.CallFunc(() =>
                {
                    // Grants the reward after the 3s display. The popup then pops and vanishes.
                    EventCenter.Trigger(PropertyEvents.event_add_property, evtId);

                    _GoDisappare();
                })
            ));
        }

        void DoubleGain()
        {
            // Starts from the lowest tier at 90%, matching the 0.9 factor Update applies while
            // rolling.
            int showGold = scores[0] * 9 / 10;

            numberText.text = Utils.GetGainNumberString(showGold);
            PlayAnimation();
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2.5f),//2.5
                GAction.CallFunc(() =>
                {
                    isRolling = true;
                    GameEffect.inst.ScreenShake_1();
                }),
                GAction.DelayTime(4f),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                }),
                GAction.RemoveSelf()
            ));
        }

        void TripleGain()
        {
            int showGold = scores[0] * 9 / 10;
            numberText.text = Utils.GetGainNumberString(showGold);
            PlayAnimation();
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2.5f),//2.5
                GAction.CallFunc(() =>
                {
                    isRolling = true;
                    GameEffect.inst.ScreenShake_1();
                }),
                GAction.DelayTime(3.5f),
                GAction.CallFunc(() =>
                {
                    // Second roll, from scores[1] to scores[2]; step was already advanced by
                    // Update after the first roll.
                    isRolling = true;
                    GameEffect.inst.ScreenShake_1();
                }),
                GAction.DelayTime(4f),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                }),
                GAction.RemoveSelf()
            ));
        }

        void _GoDisappare()
        {
            this.gameObject.RunAction(GAction.Sequence(
                    GAction.Show(),
                    GAction.ScaleTo(0.2f, 1.2f, 1.2f, 1f),
                    GAction.ScaleTo(0.2f, 0f, 0f, 1f),
                    GAction.RemoveSelf()
            ));
        }

        void Update()
        {
            // A single tier never rolls.
            if (multiple <= 1)
            {
                return;
            }
            if (!isRolling)
            {
                return;
            }
            // Once the roll time passes, this frame only resets state and advances to the next
            // tier pair.
            if (timer > floatNumberTime)
            {
                isRolling = false;
                timer = 0;
                step += 1;
                return;
            }
            timer += Time.deltaTime;
            float delta = timer / floatNumberTime;
            // No tier pair remains for this step, so the popup is destroyed.
            if (step + 2 > scores.Length)
            {
                Destroy(this.gameObject);
            }
            else
            {
                int target = (int)Mathf.Lerp(scores[step] * 0.9f, scores[step + 1] * 0.9f, delta);
                // Integer division drops the low digits, e.g. 1,234,567 becomes 1,230,000 when
                // tailLenth is 10000.
                target = (target / tailLenth) * tailLenth;
                numberText.text = Utils.GetGainNumberString(target);
            }
        }

        void PlayAnimation()
        {
            string aniName;
            // Any count other than 2 or 3 uses the plain animation.
            switch (multiple)
            {
                case 1:
                    aniName = "ui_turntable_anim";
                    break;
                case 2:
                    aniName = "ui_turntable_double_anim";
                    break;
                case 3:
                    aniName = "ui_turntable_triple_anim";
                    break;
                default:
                    aniName = "ui_turntable_anim";
                    break;
            }
            ani.Play(aniName);
        }
    }
}
