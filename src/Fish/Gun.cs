/*
 * BulletInfo carries one shot from caching to firing: seat, bullet id, fury flag, weapon values
 * copied at cache time, target fish and UI point.
 */
using UnityEngine;

namespace Fish {
    public class BulletInfo
    {
        public int seatId;
        /// <summary>
        /// 0 until BulletQueue.Fetch assigns an id.
        /// </summary>
        public int bulletId;
        public bool isFury;
        public int weaponId;
        public int multiple;
        public int costGold;
        /// <summary>
        /// In seconds; Fetch converts it to ticks by multiplying by 1000.
        /// </summary>
        public float interval;
        public int fishId;
        public Vector2 ptUI;
        public BulletInfo(int seatId, int bulletId, bool isFury, int weaponId, int multiple, int costGold, float interval, int fishId, Vector2 ptUI)
        {
            this.seatId = seatId;
            this.bulletId = bulletId;
            this.isFury = isFury;
            this.weaponId = weaponId;
            this.multiple = multiple;
            this.costGold = costGold;
            this.interval = interval;
            this.fishId = fishId;
            this.ptUI = ptUI;
        }
    }
}
