/*
 * Fish view that starts its exit animation a fixed time before its path ends. Init takes the time
 * left on the path after the elapsed server time and subtracts the exit clip length. Update then
 * counts local time up to that mark and crossfades to the exit state once. Die fades the object
 * out over two seconds on path death and plays the kill audio for the seat on bullet death.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 鱼： 鱼娃 娃娃鱼
    /// </summary>
    public class FishView1510 : FishView
    {
        /// <summary>
        /// Set once the exit animation starts, which stops all further Update checks.
        /// </summary>
        private bool isExit;
        private float waveTime;  //鱼在画面中的总时长
        private float exitTime;  //执行退出动画的时间timer，在执行动画过渡后重新计时
        private float timer;
        private float exitAnimationTime = 5.67f;
        private string exitAnimationName = "exit";
        private string enterAnimationName = "enter";
        
        /// <summary>
        /// 鱼的喷火特效
        /// </summary>
        public GameObject fireEffectBone;
        
        /// <summary>
        /// 鱼被打中出现的昏迷特效
        /// </summary>
        public GameObject hurtEffectGo;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var pastTime = (float)Utils.GetServerTimeElapse(frozenTime);

            var path = Path.Get(pathId);
            waveTime = path.times[path.times.Count - 1];

            // Example: a 30 s path with the fish entered 10 s ago gives 30 - 10 - 5.67 = 14.33 s
            // of local time before the exit starts. A negative result makes Update trigger the
            // exit on its first frame.
            exitTime = (float)(waveTime - (pastTime - enterTime) - exitAnimationTime);
        }

        void Update()
        {
            if (isExit)
                return;
            timer += Time.deltaTime;

            if (timer < exitTime)
                return;

            PlayExitAni();
        }

        void PlayExitAni()
        {
            isExit = true;

            animatorBone.CrossFade(exitAnimationName, 0.1f);
        }

        /// <summary>
        /// 鱼死亡
        /// </summary>
        /// <param name="reason">死亡类型，1路径死、2技能死、3子弹死</param>
        /// <param name="seatId">如果死于子弹，多少座位的打死的</param>
        /// <param name="items">掉落物品</param>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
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
    }
}
