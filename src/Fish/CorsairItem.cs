/*
 * Plays the reward-drop effect for the corsair event. It spawns itemCount icons at the hit fish's
 * position, grows them, and flies them in a staggered order to a target next to a given transform.
 * After a fixed delay it raises event_add_property with the stored event id. Init starts the
 * effect when the fish view exists and its resource id is outside the excluded range. A "boss_end"
 * event for the same fish restarts it from the world origin.
 */
using Fish;
using UnityEngine;

namespace Fish
{
    public class CorsairItem : MonoBehaviour
    {
        //图标的飞行时间
        const float intervalTime = 0.2f;
        private int fishId = 0;
        public GameObject itemGo;
        Vector2 destPos;
        Vector2 fishPos;
        float flyTime = 0;
        int evtId;
        /// <summary>
        /// Defaults to 6 until Init copies data.itemCount; Init returns early when the fish is
        /// missing, which leaves it at 6.
        /// </summary>
        int itemCount = 6;
        GameCorsairData data = GameCorsairData.inst;
        void OnEnable()
        {
            EventCenter.Listen("boss_end", OnEventBossEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("boss_end", OnEventBossEnd);
        }

        void OnEventBossEnd(params object[] arr)
        {
            // Only the fish captured in Init responds; the replay reuses the flyTime computed
            // there.
            if ((int)arr[0] != fishId)
                return;
            fishPos = Vector3.zero;
            InitEffect();
            Invoke("OnEffectFinished", 0.7f + intervalTime * itemCount + flyTime);
        }

        public void Init(int _evtId, Transform tran)
        {
            fishId = data.fishId;
            FishView fish = GameView.inst.GetFishByFishId(data.fishId);

            if (fish == null)
            {
                return;
            }
            // Target is 30 units left of the given transform's local position; flyTime divides the
            // distance by 600, e.g. 300 units gives 0.5 s.
            destPos = tran.localPosition + new Vector3(-30, 0, 0);
            fishPos = fish.transform.position;
            flyTime = Vector2.Distance(fishPos, destPos) / 600;
            itemCount = data.itemCount;
            evtId = _evtId;
            //没看广告无图标显示
            if (fish.fishResId > 1500 && fish.fishResId < 1600)
            {
                return;
            }
            InitEffect();
            // Example: 6 items and a 0.5 s flight call OnEffectFinished at 0.7 + 1.2 + 0.5 = 2.4
            // s.
            Invoke("OnEffectFinished", 0.7f + intervalTime * itemCount + flyTime);
        }

        void OnEffectFinished()
        {
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
            if (Me.isShowCorsirPanel)
            {
                CorsairUI.ShowStartPanel();
            }
        }

        //生成几个道具
        void InitEffect()
        {
            for (int i = 0; i < itemCount; i++)
            {
                InitItem(i);
            }
        }

        //单个道具播放
        void InitItem(int i)
        {
            // Each icon starts at zero scale, grows to 1.1 over 0.7 s, settles to 1, then waits
            // i*0.2 s, so the icons leave one after another.
            var go = GameObject.Instantiate(itemGo, transform);
            go.transform.localScale = Vector3.zero;
            go.transform.position = fishPos;

            go.RunAction(GAction.Sequence(
            GAction.DelayTime(0.5f),
            GAction.Show(),
            //渐变出现过程
            GAction.ScaleTo(0.7f, 1.1f, 1.1f, 1f),
            GAction.ScaleTo(intervalTime, 1, 1, 1),
            GAction.DelayTime(i * intervalTime),
            GAction.Spawn(
            //飞行，飞行后消失
            GAction.MoveTo(flyTime, destPos),
            GAction.ScaleTo(flyTime, 0.7f, 0.7f, 1)),
            GAction.CallFunc(() =>
            {
                CorsairUI.corsairdrop();
            }),
            GAction.RemoveSelf()
            ));

            // A separate action plays the drop sound for each icon at 0.5 s, as the icon first
            // appears.
            go.RunAction(GAction.Sequence(
             GAction.DelayTime(0.5f),
              GAction.CallFunc(() =>
              {
                  Audio.PlayEffect("drop_item");
              })
              ));
        }

        //获得起始位置
        Vector2 GetIconPos()
        {
            return Vector2.zero;
        }

    }
}
