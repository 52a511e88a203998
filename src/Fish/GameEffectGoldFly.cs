/*
 * Lays out a small grid of coins above a caught fish, bobs them, then flies them to ptTo while a
 * gold amount label pops beside them. Init must be called after the public fields are set, since
 * OnEnable does nothing. GetGoldFlyCount sets the coin count and GetGoldFishBasicScore sets the
 * label. The object is destroyed after a lifetime that includes the longest flight.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish{
    public class GameEffectGoldFly : MonoBehaviour{

        private const float COIN_SIZE = 56;

        public GameObject coin;
        public Text gold_text;

        public Vector2   ptFrom;
        public Vector2   ptTo;

        public int fishType;
        public int fishValue;
        public int seatId;
        public int gold;
        public int basicScoreConfig;

        public int  weaponId = 0;

        public float goldDelayTime = 1;

        public bool isRecovery = false;

        public int evtId;

        void OnEnable() {
        }

        //fromPos 世界坐标系
        public void Init() {
            int coin_count = GetGoldFlyCount(fishValue);
            // Above 5 coins they form two lines of ceil(n/2). For 7 coins, row is 4 and col is 2,
            // so dstX = ptFrom.x - 84 and dstY = ptFrom.y + 28.
            int row = coin_count > 5 ? Mathf.CeilToInt(coin_count * 0.5f) : coin_count;
            int col = coin_count > 5 ? 2 : 1;
            float dstX = ptFrom.x - (COIN_SIZE * (row - 1) * 0.5f);
            float dstY = ptFrom.y + COIN_SIZE / (coin_count > 6 ? 2f : 1f);

            // Keeps the grid inside the horizontal UI bounds.
            dstX = Mathf.Clamp(dstX, COIN_SIZE - Position.halfUIWidth, Position.halfUIWidth - (COIN_SIZE * row));
            dstY = Mathf.Clamp(dstY, COIN_SIZE - Position.halfUIHeight, Position.halfUIWidth + (68 + 100));
            var speed = 0f;
            // Without recovery, the coins head for the boss score panel whatever ptTo held.
            if(!isRecovery)
            {
                this.ptTo = Position.GetBossScorePanelPositionUI();
            }
            for (var i = 0; i < coin_count; i++)
            {
                GameObject go = Copy(i);
                go.SetActive(false);

                int y_index = Mathf.FloorToInt(i / (float)row);//当前行数
                int x_index = i % row;//当前位置

                // With an odd count the second line has one coin fewer, so it shifts half a coin
                // (28) right to stay centred. For 7 coins, coins 4–6 sit under the gaps between
                // coins 0–3.
                float y_delay = coin_count % 2 == 0 || y_index == 0 ? 0 : 28;//偶数判断是否需要移动到行中央
                // The second line starts row/30 s later: 4/30 s for 7 coins.
                float delayTime = (y_index == 0) ? 0 : ((row) / 30f);//后续金币间延时的时间

                float x1 = dstX + x_index * COIN_SIZE + y_delay;
                float y1 = dstY - y_index * COIN_SIZE + 20;
                go.transform.localPosition = new Vector3(x1, y1, 0);

                // Distance divided by 600 is the flight duration, so 1200 units take 2 s. speed
                // keeps the largest value for the destroy timer.
                float moveSpeed = Vector2.Distance(ptFrom, ptTo) / 600;//每次移动中的速度
                if (speed < moveSpeed)
                {
                    speed = moveSpeed;
                }

                go.RunAction(
                    GAction.Sequence(
                    GAction.DelayTime(delayTime + ((5 + x_index * 2f) / 30f)),

                    GAction.Show(),
                    GAction.Sequence(
                        GAction.MoveTo((1f / 6f), new Vector2(x1, y1 - 60)),
                        GAction.MoveTo((4f / 15f), new Vector2(x1, y1 + 5)).Ease(EaseType.SineInOut),
                        GAction.MoveTo((4f / 15f), new Vector2(x1, y1 - 40)).Ease(EaseType.SineInOut),
                        GAction.MoveTo((4f / 15f), new Vector2(x1, y1 - 20)),

                        GAction.DelayTime(1f/15f-delayTime),

                        GAction.MoveTo(moveSpeed, ptTo).Ease(EaseType.QuadIn),
                    
                    GAction.CallFunc(delegate () {
                        // Only the local player's coins play the arrival sound.
                        if (seatId == Game.seatId)
                        {
                            Audio.PlayEffect("gold_fly");
                        }
                    })
                    ),
                    
                    GAction.CallFunc(delegate () {
                        go.SetActive(false);
                    })
                    )
                );
            }

            if (gold > 0)
            {
                // The label sits above the grid, half a coin higher for each line.
                gold_text.transform.localPosition = new Vector2(ptFrom.x, dstY + COIN_SIZE * col * 0.5f);
                var fnt = "fnt_turntable";
                // The grey font is used only for a recovered effect on another player's seat.
                if (seatId != Game.seatId) {
                    fnt = "fnt_turntable_grey";
                }
                if (!isRecovery) {
                    fnt = "fnt_turntable";
                }

                gold_text.font = Asset.LoadFnt(fnt, "fnt");
                gold_text.text = Utils.GetGainNumberString(GetGoldFishBasicScore());
                var scale = 1f;
                // Fish types above 1 get the overshoot animation at 1.2 scale.
                if (fishType > 1)
                {
                    scale *= 1.2f;
                    GoldTextFlashHigh(scale);
                }
                else
                {
                    scale *= 1f;
                    GoldTextFlashLow(scale);
                }
                if (!isRecovery) {
                    scale *= 1.1f;
                }
            }
            // The lifetime covers the label animation, the longest coin flight and goldDelayTime.
            GameObject.Destroy(this.gameObject, 3.5f + speed + this.goldDelayTime);
        }

        private void RecycleGo()
        {
            // Returns the object to the goldfly pool instead of destroying it.
            ObjectPool.GetInstance().RecyclePrefab("goldfly",this.gameObject);
        }

        private void GoldTextFlashHigh(float multiple)
        {
            // Starts hidden at zero scale and waits 0.3 s. It pops to 1.5× and settles at 1×,
            // holds for 1 s, then swells to 1.2× and shrinks away.
            gold_text.gameObject.SetActive(false);
            gold_text.gameObject.RunAction
            (
                GAction.Sequence
                (
                    GAction.ScaleTo(0, 0, 0, 1),
                    GAction.DelayTime(0.3f),
                    GAction.Show(),
                    GAction.ScaleTo(1f / 6f, 1.5f * multiple, 1.5f * multiple).Ease(EaseType.QuadOut),
                    GAction.DelayTime(1f / 30f),
                    GAction.ScaleTo(0.1f, 1f * multiple, 1f * multiple),
                    GAction.DelayTime(1f),
                    GAction.ScaleTo(0.1f, 1.2f * multiple, 1.2f * multiple),
                    GAction.ScaleTo(0.2f, 0, 0)
                )
            );
        }

        private void GoldTextFlashLow(float multiple)
        {
            // Same timing as the high flash, without the 1.5× overshoot.
            gold_text.gameObject.SetActive(false);
            gold_text.gameObject.RunAction
            (
                GAction.Sequence
                (
                    GAction.ScaleTo(0, 0, 0, 1),
                    GAction.DelayTime(0.3f),
                    GAction.Show(),
                    GAction.ScaleTo(0.2f, 1 * multiple, 1 * multiple).Ease(EaseType.QuadOut),
                    GAction.DelayTime(1f),
                    GAction.ScaleTo(0.1f, 1.2f * multiple, 1.2f * multiple),
                    GAction.ScaleTo(0.2f, 0, 0)
                )
            );
        }

        private GameObject Copy(int index) {
            GameObject copy = coin;
            // Index 0 reuses the coin template. Clones go to sibling index 0, behind existing
            // children.
            if (index > 0) {
                copy = Instantiate(coin, transform);
                copy.transform.SetSiblingIndex(0);
            }
            return copy;
        }
        private int GetGoldFishBasicScore() {
    
            // Config 0 shows the raw gold. Otherwise the score is weapon multiple × config × 0.9,
            // rounded: 10 × 25 × 0.9 = 225.
            if (this.basicScoreConfig == 0)
            {  
                return this.gold;
            }
            var count = 1;
            // weaponId 0 falls back to the player's current weapon.
            if (weaponId == 0)
            {
                count = Config.GetWeapon(Me.weaponId).multiple;
            }
            else {
                count = Config.GetWeapon(weaponId).multiple;
            }
            return Mathf.RoundToInt(count * this.basicScoreConfig * 0.9f);
        }
        private int GetGoldFlyCount(float fishValue) {
            // Thresholds are strict: 12 gives 4 coins and 13 gives 5. Zero or negative values give
            // 1.
            if (fishValue > 250) {
                return 10;
            }
            else if (fishValue > 150) {
                return 8;
            }
            else if (fishValue > 50) {
                return 7;
            }
            else if (fishValue > 20) {
                return 6;
            }
            else if (fishValue > 12)
            {
                return 5;
            }
            else if (fishValue > 9) {
                return 4;
            }
            else if (fishValue > 6) {
                return 3;
            }
            else if (fishValue > 3) {
                return 2;
            }
            else {
                return 1;
            }
        }
    }
}
