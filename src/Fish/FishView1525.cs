/*
 * Boss view that shows a wealth value taken from Handler.inst on Init and refreshed by the
 * boss_shenniu_update event while enabled. Update resets the panel's world rotation to identity
 * each frame, so the text stays upright however the fish turns along its path.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 神牛鱼（神牛）
    /// </summary>
    public class FishView1525 : FishView
    {
        /// <summary>
        /// 财富值
        /// </summary>
        public int value = 300;
        
        /// <summary>
        /// 财富值升级阈值
        /// </summary>
        public int maxValue = 5000;
        
        /// <summary>
        /// 神牛 财富值文本
        /// </summary>
        public TextMesh panelText;
        
        /// <summary>
        /// 神牛 财富值的板子  需要旋转到平时朝向屏幕
        /// </summary>
        public GameObject panel;

        void OnEnable()
        {
            EventCenter.Listen("boss_shenniu_update", OnEvtFishUpgrade);
        }
        
        void OnDisable()
        {
            EventCenter.Ignore("boss_shenniu_update", OnEvtFishUpgrade);
        }
        /// <summary>
        /// 神牛财富值更新
        /// </summary>
        /// <param name="arr"></param>
        private void OnEvtFishUpgrade(params object[] arr)
        {
            // The payload order is value then maxValue, both boxed ints. maxValue is stored but
            // not shown on the panel.
            int value = (int) arr[0];
            int maxValue = (int) arr[1];

            this.value = value;
            this.maxValue = maxValue;

            SetPanelText(value);
        }
        
        private int animIndex;
        private float serverTimeElapse;
        private float fishEnterTime;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            // Only the value is copied from the handler; maxValue keeps its inspector default
            // until the first event arrives.
            value = Handler.inst.shenniuValue;

            SetPanelText(value);
        }
        
        void Update()
        {
            if (panel)
            {
                panel.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }
        
        void SetPanelText(int value)
        {
            panelText.text = value.ToString();
        }
    }
}
