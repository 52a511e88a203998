/*
 * Starts fake coin-fly effects by passing a seat, a fish resource id and a UI position to
 * GameEffect.inst. The positions come from one of three sources: fishes found within a radius of
 * the origin, a random point in a box around a center, or a jittered grid over the screen. The
 * NoNumber variants skip positions off the screen and call GoldFlyFakeNoNumber instead. A fish
 * resource id of zero is replaced with a random one from FakeFishInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class GameEffectFakeCoin : MonoBehaviour
    {
        private static GameEffectFakeCoin inst;

        public static GameEffectFakeCoin Inst()
        {
            if (inst == null)
            {
                inst = new GameEffectFakeCoin();
            }
            return inst;
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        //
        // isRecovery 回收协议, isRoundGain 控制飘数字
        //
        public void PlayFishPos(int seatId, float radius, float interval = 2f, bool isRecovery = false, bool isRoundGain = true)
        {
            // Single mode queries GameViewSingleMode and the other path queries GameView. Both
            // take fishes evenly within radius of Vector2.zero and play one coin per fish at its
            // UI position.
            if (Game.isSingleMode)
            {
                var arr = GameViewSingleMode.inst.GetFishesInRangeEvenly(Vector2.zero, radius, interval);
                for (int i = 0; i < arr.Count; i++)
            {
                    var fishInfo = GameViewSingleMode.inst.GetFishByFishId(arr[i]);
                    var fishResId = fishInfo.fishResId;
                    var pos = GameViewSingleMode.inst.GetFishPosUI(arr[i]);
                    PlayCoinEffect(seatId, fishResId, pos, isRecovery, isRoundGain);
            }
            }
            else
            {
                var arr = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, radius, interval);
                for (int i = 0; i < arr.Count; i++)
                {
                    var fishInfo = GameView.inst.GetFishByFishId(arr[i]);
                    var fishResId = fishInfo.fishResId;
                    var pos = GameView.inst.GetFishPosUI(arr[i]);
                    PlayCoinEffect(seatId, fishResId, pos, isRecovery, isRoundGain);
                }
            }
        }

        //randomPos 中心点
        //radiusX 水平半径
        //radiusY 垂直半径
        public void PlayRandomPosSingle(int seatId, Vector2 randomPos, float radiusX, float radiusY, bool isRecovery, bool isRoundGain = true)
        {
            // The float overload of Random.Range includes both ends, so the point lies anywhere in
            // a 2*radiusX by 2*radiusY box around randomPos.
            var randomPosX= Random.Range(randomPos.x - radiusX, randomPos.x + radiusX);
            var randomPosY = Random.Range(randomPos.y - radiusY, randomPos.y + radiusY);
            var newPos = new Vector2(randomPosX,randomPosY);
            Debug.Log("pos:" + newPos);
            // The int overload excludes 1114, so the fish id runs from 1101 to 1113.
            int fishResIdCs = Random.Range(1101, 1114);
            PlayCoinEffect(seatId, fishResIdCs, newPos, isRecovery, isRoundGain);
        }
        //圆环坐标
        public void PlayRandomPosRingSingle(int seatId, Vector2 randomPos, float radius, bool isRecovery, bool isRoundGain = true)
        {
            // The point is drawn from the square of half-width radius around randomPos.
            var randomPosX= Random.Range(randomPos.x - radius, randomPos.x + radius);
            var randomPosY = Random.Range(randomPos.y - radius, randomPos.y + radius);
            var newPos = new Vector2(randomPosX,randomPosY);
            int fishResIdCs = Random.Range(1101, 1114);
            PlayCoinEffect(seatId, fishResIdCs, newPos, isRecovery, isRoundGain);
        }
        
        //average 均匀
        //row 横坐标等分
        //cow 竖坐标等分
        //random 随机因子
        public void PlayAveragePos(int seatId, int row, int cow, float random, bool isRecovery,bool isRoundGain = true)
        {
            var arr = new List<Vector2>();
            // Screen.width / row is integer division, so a 1920 wide screen with row 7 gives a
            // spacing of 274. A row or cow of zero throws DivideByZeroException.
            var screenX = Screen.width / row;
            var screenY = Screen.height / cow;
            
            // The loops cover (row + 1) by (cow + 1) points centered on the origin. With row 2 and
            // a width of 1920, x starts at -960, 0 and 960 before jitter.
            for (int i = 0; i < row + 1; i++)
            {
                var middleX = screenX * (i - 0.5f * row); 
                for (int j = 0; j < cow + 1; j++)
                {
                    var middleY = screenY * (j - 0.5f * cow); 
                    // middleX gets new jitter on every inner pass, so its offsets add up down a
                    // column, while each middleY starts again from its grid value.
                    middleX += Random.Range(-random, random);
                    middleY += Random.Range(-random, random);
                    var pos = new Vector2(middleX, middleY);
                    // Passing 0 makes PlayCoinEffect choose a random fish id.
                    PlayCoinEffect(seatId, 0, pos, isRecovery,isRoundGain);
                }
            }
        }

        public void PlayFishPosNoNumber(int seatId, float radius, float interval, bool isRecovery, bool isRoundGain = true)
        {
            // This variant always queries GameView, with no single-mode branch.
            var arr = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, radius, interval);
            for (int i = 0; i < arr.Count; i++)
            {
                var fishInfo = GameView.inst.GetFishByFishId(arr[i]);
                var fishResId = fishInfo.fishResId;
                var pos = GameView.inst.GetFishPosUI(arr[i]);
                // Positions outside a screen-sized box centered on the origin are skipped, so only
                // on-screen fishes get coins.
                if (pos.x > Screen.width / 2f || pos.x < -Screen.width / 2f || pos.y > Screen.height / 2f || pos.y < -Screen.height / 2f)
                    continue;
                PlayCoinEffectNoNumber(seatId, fishResId, pos, isRecovery, isRoundGain);
            }
        }

        public void PlayAveragePosNoNumber(int seatId, int row, int cow, float random, bool isRecovery, bool isRoundGain = true)
        {
            var arr = new List<Vector2>();
            var screenX = Screen.width / row;
            var screenY = Screen.height / cow;
            for (int i = 0; i < row + 1; i++)
            {
                var middleX = screenX * (i - 0.5f * row);
                for (int j = 0; j < cow + 1; j++)
                {
                    var middleY = screenY * (j - 0.5f * cow);
                    middleX += Random.Range(-random, random);
                    middleY += Random.Range(-random, random);
                    var pos = new Vector2(middleX, middleY);
                    // This is the same on-screen filter, applied after the jitter.
                    if (middleX > Screen.width / 2f || middleX < -Screen.width / 2f || middleY > Screen.height / 2f || middleY < -Screen.height / 2f)
                        continue;
                    PlayCoinEffectNoNumber(seatId, 0, pos, isRecovery, isRoundGain);
                }
            }
        }

        private void PlayCoinEffect(int seatId, int fishResId, Vector2 pos, bool isRecovery, bool isRoundGain)
        {
            // Zero means no fish was given, and any nonzero id passes through unchanged.
            if (fishResId == 0)
            {
                fishResId = FakeFishInfo();
            }
            GameEffect.inst.GoldFlyFake(seatId, fishResId, pos, isRecovery, isRoundGain);
            
        }

        private void PlayCoinEffectNoNumber(int seatId, int fishResId, Vector2 pos, bool isRecovery, bool isRoundGain)
        {
            if (fishResId == 0)
            {
                fishResId = FakeFishInfo();
            }
            GameEffect.inst.GoldFlyFakeNoNumber(seatId, fishResId, pos, isRecovery, isRoundGain);
        }

        private int FakeFishInfo() {
            // Three id ranges are tried in turn. 1101..1119 is drawn and kept if below 1114, a 13
            // in 19 chance. Otherwise 1201..1209 is drawn and kept if below 1206, 5 in 9.
            // Otherwise the result is 1302..1306. Overall that is about 68%, 18% and 14%.
            var random1 = Random.Range (1101, 1120);
            if (random1 < 1114) {
                return random1;//fish_a
            }
            var random2 = Random.Range (1201, 1210);
            if (random2 < 1206) {
                return random2;//fish_b
            }   
            var random3 = Random.Range (1302, 1307);
            return random3;                    //fish_c
        }
    }
}
